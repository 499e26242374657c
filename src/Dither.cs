using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Camera))]
public class Dither : MonoBehaviour
{
    private Material ditherMat;
    
    [Range(0, 1)]
    public float ditherStrength = 0.1f;

    private float dither = 0.2f;

    private bool fadeOut;
    private int currentLevel;

    void Awake()
    {
        ditherMat = new Material(Shader.Find("Hidden/DitherShader"));
        //set resolution at 1080p since retina displays had problems with the dithering
        if (Screen.width > 1920)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        currentLevel = SceneManager.GetActiveScene().buildIndex;
    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {

        ditherMat.SetFloat("_DitherStrength", dither);

        Graphics.Blit(src, dest, ditherMat);
    }


    //fades out either to the current level or by loading the next level
    //paramater level: specifies the level to be loaded if not loading the next level
    public void FadeOut(bool loadNextLevel, int level=-1)
    {
        //if already fading out return
        if (fadeOut)
        {
            return;
        }
        fadeOut = true;
        if (loadNextLevel)
        {
            if (level == -1)
            {
                if (currentLevel == SceneManager.sceneCountInBuildSettings - 1)
                {
                    currentLevel = 0;
                }
                else
                {
                    currentLevel += 1;
                }
            }
            else
            {
                currentLevel = level;
            }
            
        }
    }

    //lerp dither to dither strength, or if fading out, lerp it towards 0.2 and change scene once it passes 0.15
    void Update()
    {
        if (fadeOut)
        {
            //change scene
            if (dither > 0.15f)
            {
                SceneManager.LoadScene(currentLevel);
            }
            dither = Mathf.Lerp(dither, 0.2f, 0.01f);
        }
        else
        {
            dither = Mathf.Lerp(dither, ditherStrength, 0.05f);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            if (SceneManager.GetActiveScene().buildIndex != 0)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                return;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }
}
