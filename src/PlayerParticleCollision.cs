using UnityEngine;

public class PlayerParticleCollision : MonoBehaviour
{
    bool collidedWithParticle;

    //stores the other particle
    ParticleType otherParticle;

    //time at which it will ignore collision when colliding with the parent particle - initial value of 0,4 seconds, can be changed in the inspector
    [SerializeField]
    float ignoreCollisionTime = 0.4f;

    //time that it is currently ignoring collision
    float ignoreCollisionTimer;

    //if it should be ignoring collision
    bool ignoreCollision;

    PlayerParticleAnimation anim;
    AudioSource collideSound;

    //the player particle that this one holds in the multiple player particles levels, is in those levels it will cause
    //it and the other particle to destroy itself and run a virtual animation if it collides with a barrier or antiparticle
    [SerializeField]
    PlayerParticleCollision otherPlayerParticle;

    //if player has lost for the current level - in the multiple player particles experiments, as both have this in common since it is defined as static
    static bool gameOver = false;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<PlayerParticleAnimation>();
        collideSound = GetComponent<AudioSource>();
        gameOver = false;
    }

    //if collide with a particle, remember which one it was, play effect and sound.
    //if collide with an antiparticle, run a virtual animation and destroy it
    //if collide with a barrier, GameOver
    //if collides with parent particle => will ignore collision for ignoreCollisionTime
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Particle")
        {
            otherParticle = collision.gameObject.GetComponent<ParticleType>();
            collidedWithParticle = true;
            collideSound.Play();

            //white animation
            anim.CollideAnimation();
            ParticleAnimation other = otherParticle.GetComponent<ParticleAnimation>();
            other.CollideAnimation();

            //virutal animation for the other particle
            other.VirtualParticlesAnimation();
        }
        else if (collision.gameObject.tag == "Antiparticle")
        {
            collision.gameObject.GetComponent<ParticleAnimation>().VirtualParticlesAnimation();
            Destroy(collision.gameObject);
            GameOver();
        }
        else if (collision.gameObject.tag == "Barrier")
        {
            GameOver();
        }
        else if (collision.gameObject.tag == "ParentParticle")
        {
            ignoreCollision = true;
            ignoreCollisionTimer = ignoreCollisionTime;
            collideSound.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //if collided with particle and time has resumed, swap the particle type of this particle and destroy the other particle
        if (collidedWithParticle && Time.timeScale == 1)
        {
            GetComponent<ParticleType>().SwapParticle(otherParticle);
            Destroy(otherParticle.gameObject);
            collidedWithParticle = false;
        }

        //if ignore collision, update the ignoreCollisionTimer
        if (ignoreCollision)
        {
            if (ignoreCollisionTimer > 0)
            {
                GetComponent<Collider>().enabled = false;
                ignoreCollisionTimer -= Time.deltaTime;
            }
            else
            {
                GetComponent<Collider>().enabled = true;
                ignoreCollisionTimer = 0;
                ignoreCollision = false;
            }
        }
    }

    public void GameOver()
    {
        anim.VirtualParticlesAnimation();

        //deactivate this gameObject
        this.gameObject.SetActive(false);

        //deactivate other particle if it exists (in the multiple particles levels), and play the virtual animation on it
        if (otherPlayerParticle != null)
        {
            otherPlayerParticle.GetComponent<PlayerParticleAnimation>().VirtualParticlesAnimation();
            otherPlayerParticle.gameObject.SetActive(false);
        }

        //fade out and reload the current scene
        Camera.main.GetComponent<Dither>().FadeOut(false);
    }
}
