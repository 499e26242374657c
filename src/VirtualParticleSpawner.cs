/*
 * Spawns copies of the particle prefab at this object's position when SpawnVirtualParticles is
 * called.
 */
using UnityEngine;

public class VirtualParticleSpawner : MonoBehaviour
{
    [SerializeField]
    VirtualParticle virtualParticle;
    [SerializeField]
    float virtualParticleNumber;
    public void SpawnVirtualParticles(){
        // A fractional count rounds up, e.g. 2.5 spawns 3.
        for (int i= 0; i < virtualParticleNumber; i++){
            Instantiate(virtualParticle.gameObject, transform.position, Quaternion.identity);
        }
    }

}
