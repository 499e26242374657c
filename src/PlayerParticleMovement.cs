using UnityEngine;

public class PlayerParticleMovement : MonoBehaviour
{
    //accessible by other scripts
    static public float forwardSpeed;

    //needed for the Update function
    [SerializeField]
    float initialForwardSpeed;
    [SerializeField]
    float perpSpeed;
    [SerializeField]
    float mouseSensitivity;
    [SerializeField]
    float maxPerpDistance;
    [SerializeField]
    float minPerpDistance; //used only in mult particle experiments for this and the other player particle
    [SerializeField]
    float rotSpeed;
    
    Rigidbody rb;

    //movement vector when moving with the mouse, summed over the frames since the last physics step
    Vector3 inputDir;

    //if there are multiple player particle, set a minimum perpendicular distance which is not required in one particle experiments
    [SerializeField]
    bool multiplePlayerParticles;

    // Start is called before the first frame update
    //hide the cursor and lock it to the window
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        forwardSpeed = initialForwardSpeed;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        //add mouse input to inputDir
        float horiz = Input.GetAxis("Mouse X");
        float vert = Input.GetAxis("Mouse Y");
        inputDir += new Vector3(horiz, vert) * mouseSensitivity;

        //rotate player particle a bit
        transform.Rotate(transform.forward * rotSpeed * Time.deltaTime);

        //increase player speed if mouse is being held down
        if (Input.GetMouseButton(0))
        {
            forwardSpeed = Mathf.Lerp(forwardSpeed, initialForwardSpeed * 2, 0.1f);
        }
        else
        {
            forwardSpeed = Mathf.Lerp(forwardSpeed, initialForwardSpeed, 0.1f);
        }
    }

    private void FixedUpdate()
    {
        //forward speed and perpendicular speed multiplied to get a movement vector - because forward: just (0, 0, 1), perp: inputDir with z = 0
        Vector3 deltaPos = (transform.forward * forwardSpeed + inputDir * perpSpeed) * Time.fixedDeltaTime;
        inputDir = Vector3.zero;

        //predicted new position if it moves according to the deltaPos vector
        Vector3 predPos = rb.position + deltaPos;

        //forward postion because how it calculates it, is the same as the original z position since everything is added up
        Vector3 forwardPos = new Vector3(0, 0, predPos.z);

        //vector from centre is the difference between first position and forward position
        Vector3 vecFromCentre = predPos - forwardPos;

        //if multiple player particles and vecFromCentre magnitude is less than the minimum magnitude, set it to that magnitude
        if (multiplePlayerParticles && vecFromCentre.magnitude < minPerpDistance)
        {
            vecFromCentre = vecFromCentre.normalized * minPerpDistance;
        }

        //clamp magnitude of vecFromCentre between 0 and the maximim perpendicular distance
        vecFromCentre = Vector3.ClampMagnitude(vecFromCentre, maxPerpDistance);

        //final position is the forward position + vecFromCentre
        predPos = forwardPos + vecFromCentre;

        rb.MovePosition(predPos);
    }
}
