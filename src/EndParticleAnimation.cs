using UnityEngine;

public class EndParticleAnimation : MonoBehaviour
{
    Color col;
    //alternating color it lerps to
    [SerializeField]
    Color noCol;

    //how often it switches from color to color
    [SerializeField]
    float flashTime;
    float flashTimer;
    Renderer rend;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        flashTimer = flashTime;
        col = rend.material.color;
    }

    void Update()
    {
        //flash between colors
        if (flashTimer > 0)
        {
            flashTimer -= Time.deltaTime;
        }
        else
        {
            if (rend.material.color == col)
            {
                rend.material.SetColor("_Color", noCol);
                rend.material.SetColor("_OutlineColor", noCol);
            }
            else
            {
                rend.material.SetColor("_Color", col);
                rend.material.SetColor("_OutlineColor", col);
            }
            flashTimer = flashTime;
        }
    }
}
