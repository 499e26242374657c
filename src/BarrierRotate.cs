using UnityEngine;

public class BarrierRotate : MonoBehaviour
{
    [SerializeField]
    float rotSpeed;
    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(new Vector3(0, 0, transform.position.z), Vector3.forward, rotSpeed * Time.deltaTime);
    }
}
