using UnityEngine;

public class ParentParticleCollision : MonoBehaviour
{

    [SerializeField]
    GameObject[] childParticles;

    [SerializeField]
    Transform player;

    //activate child particles and unparent them from this gameObject, set their position to this one but with player's
    //z position
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GetComponent<ParticleAnimation>().VirtualParticlesAnimation();

            foreach (GameObject obj in childParticles)
            {
                obj.SetActive(true);
                obj.transform.parent = null;
                Vector3 pos = obj.transform.position;
                obj.transform.position = new Vector3(pos.x, pos.y, player.position.z);
            }

            Destroy(this.gameObject);
        }
    }
}
