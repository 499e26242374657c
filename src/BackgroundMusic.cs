using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    //the music object kept across scenes; the one a scene brings again is destroyed
    static BackgroundMusic music;

    // Start is called before the first frame update
    void Start()
    {
        if (music != null)
        {
            Destroy(this.gameObject);
            return;
        }
        music = this;
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Camera.main.transform.position;
    }
}
