using UnityEngine;

public class DetectorCollision : MonoBehaviour
{

    enum Col
    {
        Red,
        Blue,
        Yellow
    };
    enum Shape
    {
        Triangle,
        Square,
        Circle
    };

    [SerializeField]
    Color[] colors;
    [SerializeField]
    Mesh[] shapes;

    //private for the editor, not accessible in code due to enums
    [SerializeField]
    Col color;
    [SerializeField]
    Shape shape;

    private void Awake()
    {
        //set color, shape and outline of the detector
        Color col = colors[(int)color];
        Renderer rend = GetComponent<Renderer>();

        rend.material.SetColor("_OutlineColor", col);
        rend.material.SetColor("_Color", col * new Color(0.2f, 0.2f, 0.2f));

        GetComponent<MeshFilter>().mesh = shapes[(int)shape];
    }

    //if particle enters it, check if it's color/shape is correct
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            ParticleType pt = collision.gameObject.GetComponent<ParticleType>();

            if ((int)color != (int)pt.CurrentColor || (int)shape != (int)pt.CurrentShape || pt.Charge != 0)
            {
                collision.gameObject.GetComponent<PlayerParticleCollision>().GameOver();
            }
        }

    }
}
