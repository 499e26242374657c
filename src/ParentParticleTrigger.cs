using UnityEngine;

public class ParentParticleTrigger : MonoBehaviour
{

    [SerializeField]
    GameObject parentParticle;

    //activate the parent particle if the player starts touching this trigger - needs trigger collider
    //and rigidbody on the attached gameObject
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            parentParticle.SetActive(true);
        }
    }
}
