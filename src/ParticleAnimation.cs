using UnityEngine;

public class ParticleAnimation : MonoBehaviour
{

    Renderer rend;
    TrailRenderer trail;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        trail = GetComponent<TrailRenderer>();
    }

    //animates the particle into white when it is collided with
    public virtual void CollideAnimation()
    {
        rend.material.SetColor("_OutlineColor", Color.white);
        rend.material.SetColor("_Color", Color.white);
        trail.startColor = Color.white;
    }


    //used for animating virtually when destroyed
    public void VirtualParticlesAnimation()
    {
        //start shaking the screen and spawn the animation following the paper
        GetComponent<VirtualParticleSpawner>().SpawnVirtualParticles();
        Camera.main.GetComponent<CameraLook>().StartShake();
    }
}
