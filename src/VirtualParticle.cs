/*
 * Moves a particle along a random unit direction that gradually turns toward a second random
 * direction, starting after a brief delay, and optionally destroys it after decayTime seconds.
 */
using UnityEngine;

public class VirtualParticle : MonoBehaviour
{
    float delay = 0.001f;

    [SerializeField]
    bool decay = true;
    [SerializeField]
    float rotSpeed;
    [SerializeField]
    float speed;
    [SerializeField]
    float decayTime;

    Vector3 dir;
    Vector3 rotateTo;
    private void Awake() {
        dir = Random.insideUnitSphere.normalized;
        rotateTo = Random.insideUnitSphere.normalized;
        if (decay){
            Destroy(gameObject, decayTime);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (delay > 0){
            delay -= Time.deltaTime;
        }
        else{
            transform.Translate(dir * speed * Time.deltaTime);
            // A maxMagnitudeDelta of zero keeps dir unit length; once dir reaches rotateTo, the
            // particle travels straight.
            dir = Vector3.RotateTowards(dir, rotateTo, rotSpeed * Time.deltaTime, 0.0f);
        }

    }
}
