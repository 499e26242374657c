using UnityEngine;

public class CameraLook : MonoBehaviour
{
    [SerializeField]
    Transform playerParticle;

    //speed at which the camera rotates towards where it is looking towards
    [SerializeField]
    float lookSpeed;

    //how strongly it looks at the player from 0 to 1
    [SerializeField]
    float lookStrength;

    //screen shake variables
    bool shake;
    [SerializeField]
    float shakeFactor;
    [SerializeField]
    float shakeTime;
    float shakeTimer;

    //camera component
    Camera cam;
    float initialFov;
    [SerializeField]
    bool multiplePlayerParticles;

    private void Start()
    {
        cam = this.GetComponent<Camera>();
        initialFov = cam.fieldOfView;
    }

    // Update is called once per frame
    void Update()
    {
        //current fov value that is used later on
        float startFov = cam.fieldOfView;

        //while the player is still active and not rotating around the end particle, track it
        if (playerParticle.gameObject.activeSelf && !GetComponent<CameraMovement>().RotatingAround)
        {
            //if there is one player particle, track it in the x and y 
            if (!multiplePlayerParticles)
            {
                //vector3 of the direction of the player and the camera
                Vector3 targetDir = (playerParticle.position - new Vector3(0, 0, playerParticle.position.z)) * lookStrength + new Vector3(0, 0, playerParticle.position.z) - transform.position;
                //vector3 that is the camera rotated towards the targetDir
                Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, lookSpeed * Time.deltaTime, 0.0f);
                transform.rotation = Quaternion.LookRotation(newDir);
            }

            //if it should shake, shake it
            if (shake)
            {
                HandleShake();
            }

            //if holding down the mouse then increase the fov
            if (Input.GetMouseButton(0))
            {
                cam.fieldOfView = Mathf.Lerp(startFov, initialFov * 1.15f, 0.1f);
            }
            else
            {
                cam.fieldOfView = Mathf.Lerp(startFov, initialFov, 0.1f);
            }
        }
        //if it doesn't track the player, reset the fov
        else
        {
            cam.fieldOfView = Mathf.Lerp(startFov, initialFov, 0.1f);
        }
    }

    //set it so that it shakes and how long for
    public void StartShake()
    {
        shake = true;
        shakeTimer = shakeTime;
    }

    void HandleShake()
    {
        if (shakeTimer > 0)
        {
            //Shake through a random vector over time
            Vector3 randomVector = Random.insideUnitCircle;
            transform.position += randomVector * shakeFactor;
            shakeTimer -= Time.deltaTime;
        }
        else
        {
            shakeTimer = 0.0f;
            shake = false;
        }
    }
}
