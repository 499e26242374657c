/*
 * Gives a particle a colour and mesh from inspector arrays indexed by its enum values. The
 * player's particle also writes them to static fields. Every other particle compares itself
 * against those fields each frame: on a full match it greys out and moves to the
 * "IgnorePlayerCollision" layer, and it reverts once either value differs. SwapParticle merges
 * another particle into this one, and charged particles show their charge through a spawned
 * ChargeText.
 */
using UnityEngine;

public class ParticleType : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)Col, so entries must follow the Red, Blue, Yellow order, just as shapes
    /// follows the Shape order.
    /// </summary>
    [SerializeField]
    private Color[] colors;
    [SerializeField]
    private Mesh[] shapes;
    public enum Col { Red, Blue, Yellow };
    public enum Shape { Triangle, Square, Circle };
    [SerializeField]
    private Col color;
    [SerializeField]
    private Shape shape;

    private Renderer rend;
    private MeshFilter filt;
    private TrailRenderer trail;

    [SerializeField]
    private bool isPlayer;
    /// <summary>
    /// Written only by the particle with isPlayer set, and read by every other particle in Update.
    /// </summary>
    public static Col playerCol;
    public static Shape playerShape;

    [SerializeField]
    private bool charged;
    [SerializeField]
    private int charge;
    [SerializeField]
    private GameObject canvas;
    private ChargeText chargeText;

    public Col CurrentColor
    {
        get { return color; }
    }
    public Shape CurrentShape
    {
        get { return shape; }
    }

    public int Charge
    {
        get { return charge; }
    }

    private void Start()
    {
        rend = GetComponent<Renderer>();
        filt = GetComponent<MeshFilter>();
        trail = GetComponent<TrailRenderer>();

        SetColor();
        SetShape();

        // chargeText exists only for charged particles, and SwapParticle updates it only when
        // charged is true.
        if (charged)
        {
            chargeText = Instantiate(canvas, transform.position, Quaternion.identity).GetComponent<ChargeText>();
            chargeText.Particle = transform;
            chargeText.SetCharge(charge);
        }
    }

    public void SetColor()
    {
        Color col = colors[(int)color];
        rend.material.SetColor("_OutlineColor", col);
        trail.startColor = col;

        if (isPlayer)
        {
            playerCol = color;
        }
    }

    private void SetShape()
    {
        filt.mesh = shapes[(int)shape];

        if (isPlayer)
        {
            playerShape = shape;
        }
    }

    public void SwapParticle(ParticleType p)
    {
        int otherCol = (int)p.color, colIndex = (int)color;

        // A differing colour becomes the third one. For example, this Red (0) with the other Blue
        // (1) skips 0 and 1 and picks 2, Yellow. Equal colours stay as they are.
        if (otherCol != colIndex)
        {
            int newCol = 0;

            for (int i = 0; i < 3; i++)
            {
                if (i != otherCol && i != colIndex)
                {
                    newCol = i;
                    break;
                }
            }
            color = (Col)newCol;
        }

        // Called even when the colour is unchanged, so a player particle also refreshes playerCol.
        SetColor();

        int otherShape = (int)p.shape, shapeIndex = (int)shape;

        if (otherShape != shapeIndex)
        {
            int newShape = 0;

            for (int i = 0; i < 3; i++)
            {
                if (i != otherShape && i != shapeIndex)
                {
                    newShape = i;
                    break;
                }
            }
            shape = (Shape)newShape;
        }

        SetShape();

        // Charges add only when both particles are charged. Otherwise this particle's charge stays
        // the same.
        if (charged && p.charged)
        {
            charge += p.charge;
            chargeText.SetCharge(charge);
        }
    }

    /// <summary>
    /// Makes SetInactive and SetActive run only on a change of state, not on every frame.
    /// </summary>
    bool active = true;
    private void Update()
    {
        if (!isPlayer)
        {
            if (color == playerCol && shape == playerShape)
            {
                if (active)
                {
                    SetInactive();
                }
            }
            else
            {
                if (!active)
                {
                    SetActive();
                }
            }
        }
    }

    private void SetInactive()
    {
        Color col = new Color(.3f, .3f, .3f);
        rend.material.SetColor("_OutlineColor", col);
        trail.startColor = col;

        // While on this layer the particle no longer collides with the player.
        gameObject.layer = LayerMask.NameToLayer("IgnorePlayerCollision");
        active = false;
    }

    private void SetActive()
    {
        // Replaces the grey with the palette colour for the current Col.
        SetColor();
        gameObject.layer = LayerMask.NameToLayer("Default");

        active = true;
    }
}
