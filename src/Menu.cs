using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    //spawn virutal particles
    [SerializeField]
    VirtualParticleSpawner virtualParticleSpawner;

    float initialTime = 0.5f;
    float nextTime = 10f;
    float spawnTimer;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        spawnTimer = initialTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnTimer > 0)
        {
            spawnTimer -= Time.deltaTime;
        }
        else
        {
            virtualParticleSpawner.SpawnVirtualParticles();
            spawnTimer = nextTime;
        }
    }
}
