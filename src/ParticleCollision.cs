using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
    //if particle collides with one of these tags, start the virtual animation and destroy itself
    private void OnCollisionEnter(Collision collision)
    {
        string tag = collision.gameObject.tag;

        if (tag == "Barrier" || tag == "Detector" || tag == "EndParticle")
        {
            GetComponent<ParticleAnimation>().VirtualParticlesAnimation();
            Destroy(this.gameObject);
        }
    }
}
