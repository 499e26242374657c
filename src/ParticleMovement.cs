/*
 * Moves the body forward at the player's shared forward speed while pulling its x and y toward a
 * fixed offset, and spins it about z.
 */
using UnityEngine;

public class ParticleMovement : MonoBehaviour
{
    private float forwardSpeed;
    [SerializeField]
    private float perpSpeed;

    [SerializeField]
    private Vector2 offset;
    [SerializeField]
    private float rotSpeed;

    private Rigidbody rb;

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
        // Takes z from the body so the pull acts only in x and y, leaving the forward motion
        // unchanged.
        Vector3 offsetV3 = new Vector3(offset.x, offset.y, rb.position.z);

        rb.velocity = transform.forward * forwardSpeed + (offsetV3 - rb.position) * perpSpeed;

        // rotSpeed is in degrees per second about the z axis.
        Quaternion rot = Quaternion.Euler(new Vector3(0f, 0f, rb.rotation.eulerAngles.z + rotSpeed * Time.fixedDeltaTime));
        rb.MoveRotation(rot);
    }
}
