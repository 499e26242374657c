/*
 * Drives the body forward at the player's shared forward speed while pulling it toward a point
 * that circles the world origin in the x-y plane.
 */
using UnityEngine;

public class AntiparticleMovement : MonoBehaviour
{
    private Rigidbody rb;
    private float angle = 0f;

    private float forwardSpeed;
    [SerializeField]
    private float perpSpeed, orbitSpeed, radius;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        forwardSpeed = PlayerParticleMovement.forwardSpeed;
    }

    private void FixedUpdate()
    {
        // Advances the orbit angle in radians and wraps it back to zero once it passes 2π.
        angle = angle < 360f * Mathf.Deg2Rad ? angle + orbitSpeed * Time.fixedDeltaTime : 0f;
        Vector3 offset = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, rb.position.z);

        // The pull grows with the distance from the orbit point.
        rb.velocity = transform.forward * forwardSpeed + (offset - rb.position) * perpSpeed;
    }
}
