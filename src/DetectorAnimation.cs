using UnityEngine;

public class DetectorAnimation : MonoBehaviour
{

    Color col;
    //color that the number is lerped towards and away from
    [SerializeField]
    Color noCol;
    Renderer rend;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        col = rend.material.color;
    }

    // Update is called once per frame
    void Update()
    {
        //lerped color between col and noCol that lerps back and forth using pingpong
        Color newCol = Color.Lerp(col, noCol, Mathf.PingPong(Time.time * 3, 1));
        rend.material.SetColor("_Color", newCol);
    }
}
