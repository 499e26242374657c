using UnityEngine;

public class PlayerParticleAnimation : ParticleAnimation
{
    //time timescale = 0, should be set to around 0.2 seconds
    [SerializeField]
    float holdTime;

    float holdTimer;

    //when colliding with a player particle, set it to white, then stop time and set a holdTimer
    public override void CollideAnimation()
    {
        base.CollideAnimation();

        holdTimer = holdTime;
        Time.timeScale = 0.0f;
    }

    void Update()
    {
        if (holdTimer > 0)
        {
            holdTimer -= Time.unscaledDeltaTime;
        }
        else
        {
            Time.timeScale = 1.0f;
            holdTimer = 0;
        }
    }
}
