using UnityEngine;

public class QuitButton : MonoBehaviour
{
    Vector3 initialScale;
    Vector3 scale;

    // Start is called before the first frame update
    void Start()
    {
        initialScale = transform.localScale;
        scale = initialScale;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, scale, 0.1f);

        //also quit when escape is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
    }

    public void Grow()
    {
        scale = initialScale * 1.2f;
    }

    public void Shrink()
    {
        scale = initialScale;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
