/*
 * Chases the player transform at twice the player's forward speed while easing its scale toward 3.
 */
using UnityEngine;

public class ParentParticleMove : MonoBehaviour
{
    [SerializeField]
    private Transform player;
    private float speed;
    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        rb.velocity = (player.position - rb.position).normalized * speed;
    }

    void Update()
    {
        speed = PlayerParticleMovement.forwardSpeed * 2f;

        // Each frame closes 10% of the remaining gap, so the scale approaches 3 without
        // overshooting it.
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * 3, .1f);
    }
}
