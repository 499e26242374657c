using UnityEngine;

public class CameraMovement : MonoBehaviour
{

    [SerializeField]
    Transform playerParticle;

    //distance from the player the camera is in the z direction
    [SerializeField]
    float zOffset;

    //multiplied by the player position to get lerped
    [SerializeField]
    float distanceFactor;

    //speed at which the camera revolves around the end particle
    [SerializeField]
    float rotSpeed;

    bool rotatingAround;

    //if the camera is rotating around the end particle
    public bool RotatingAround { get { return rotatingAround; } }

    //the ending particle that should be rotated around
    Transform rotateAroundTransform;

    //if multiple player particles are on each experiment, position the camera based on the player particles position in the z direction
    //rather than the x and y too
    [SerializeField]
    bool multiplePlayerParticles;

    // Update is called once per frame
    void Update()
    {
        //if rotatingAround, rotate around the ending particle, else follow the player particle
        if (rotatingAround)
        {
            RotateAround();
        }
        else
        {
            FollowPlayer();
        }
    }

    void FollowPlayer()
    {
        Vector3 followPos = new Vector3();

        //if there is one player particle, track the player in the x and y 
        if (!multiplePlayerParticles)
        {
            //followPos = playerParticle position but z = 0
            followPos = (playerParticle.position - new Vector3(0, 0, playerParticle.position.z)) * distanceFactor;
        }

        //set the camera to the playerParticle's z position - zOffset
        followPos.z = playerParticle.position.z - zOffset;

        //set the position to a lerped position
        transform.position = Vector3.Lerp(transform.position, followPos, 0.15f);
    }

    void RotateAround()
    {
        //rotate around the ending particle at speed rotSpeed
        transform.LookAt(rotateAroundTransform);
        transform.Translate(Vector3.right * rotSpeed * Time.deltaTime);

        //translate the camera forwards so that it gets closer to the ending particle (will probably always be in this case)
        if (Vector3.Distance(transform.position, rotateAroundTransform.position) > 50)
        {
            transform.Translate(Vector3.forward * rotSpeed * 2 * Time.deltaTime);
        }
    }

    //set the camera to rotate around transform t
    public void SetRotateAround(Transform t)
    {
        rotateAroundTransform = t;
        rotatingAround = true;
    }
}
