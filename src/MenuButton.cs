using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    //the level this button starts, assigned in the MenuButtonsParent class
    [SerializeField]
    int level;

    public int Level { set { level = value; } }

    Vector3 initialScale;
    Vector3 scale;

    // Start is called before the first frame update
    void Start()
    {
        initialScale = transform.localScale;
        scale = initialScale;
        GetComponentInChildren<Text>().text = "experiment " + level;
    }

    //load the scene it is associated with
    public void LoadLevel()
    {
        Camera.main.GetComponent<Dither>().FadeOut(true, level);
    }

    void Update()
    {
        //lerps between buttons
        transform.localScale = Vector3.Lerp(transform.localScale, scale, 0.1f);
    }

    //called when hovering over the button
    public void Grow()
    {
        scale = initialScale * 1.2f;
    }

    //when unhovering
    public void Shrink()
    {
        scale = initialScale;
    }
}
