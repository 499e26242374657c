using UnityEngine;

public class MenuCamera : MonoBehaviour
{

    [SerializeField]
    float rotSpeed;

    Vector3 target = new Vector3(0, 0, 40);

    // Update is called once per frame
    void Update()
    {
        //rotate around a target position
        transform.LookAt(target);
        transform.RotateAround(target, Vector3.up, rotSpeed * Time.deltaTime);
    }
}
