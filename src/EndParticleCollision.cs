using UnityEngine;
using UnityEngine.SceneManagement;

public class EndParticleCollision : MonoBehaviour
{

    bool collided;
    float endTimer = 3;

    //when detecting collision, if it's the player, remove player from the scene, run virtual animations, rotate the camera around
    //and disable it's renderer
    private void OnCollisionEnter(Collision collision)
    {
            if (collision.gameObject.tag == "Player")
            {
                GetComponent<ParticleAnimation>().VirtualParticlesAnimation();
                Camera.main.GetComponent<CameraMovement>().SetRotateAround(this.transform);
                GetComponent<MeshRenderer>().enabled = false;
                collision.gameObject.SetActive(false);
                collided = true;

                if (SceneManager.GetActiveScene().buildIndex + 1 > PlayerPrefs.GetInt("HighestLevel"))
                {
                    PlayerPrefs.SetInt("HighestLevel", SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
    }

    // Update is called once per frame
    void Update()
    {
        //after a time, load the next scene
        if (collided)
        {
            if (endTimer > 0)
            {
                endTimer -= Time.deltaTime;
            }
            else
            {
                Camera.main.GetComponent<Dither>().FadeOut(true);
            }
        }
   }
}
