using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuButtonsParent : MonoBehaviour
{

    [SerializeField]
    float speed;

    //button prefab to instantiate
    [SerializeField]
    GameObject Button;

    // Start is called before the first frame update
    void Start()
    {
        //create a highest level PlayerPref if it doesn't exist yet
        if (!PlayerPrefs.HasKey("HighestLevel"))
        {
            PlayerPrefs.SetInt("HighestLevel", 1);
        }

        //create a button for each scene in the build setup
        for (int i = 1; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            //instantiate, set scene level to button level, and set button to interactable if it can be played
            MenuButton button = Instantiate(Button, transform).GetComponent<MenuButton>();
            button.transform.localPosition = new Vector3(175 * (i - 1), -140, 0);
            button.Level = i;

            if (PlayerPrefs.GetInt("HighestLevel") < i)
            {
                button.GetComponent<Button>().interactable = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //if mouse is over the screen left/right thresholds, move all the buttons in that direction
        if (Input.mousePosition.x > Screen.width - 100 && transform.localPosition.x > (SceneManager.sceneCountInBuildSettings - 1) * -125)
        {
            transform.Translate(Vector3.right * -speed * Time.deltaTime);
        }
        else if (Input.mousePosition.x < 100 && transform.localPosition.x < 0)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
    }
}
