using UnityEngine;
using UnityEngine.UI;

public class ChargeText : MonoBehaviour
{

    Transform particle;
    [SerializeField]
    Text txt;

    public Transform Particle { set { particle = value; } }

    // Update is called once per frame
    void Update()
    {
        //if particle parent doesn't exist or isn't active, destroy this gameObject
        if (particle == null || !particle.gameObject.activeSelf)
        {
            Destroy(this.gameObject);
        }
        else
        {
            //slightly offset it
            transform.position = particle.position + new Vector3(3, 3, 0);
        }
    }

    public void SetCharge(int charge)
    {
        //charge number of positive or negative signs based on the charge of the particle
        string signs = "";
        for (int i = 0; i < Mathf.Abs(charge); i++)
        {
            if (charge > 0)
            {
                signs += "+";
            }
            else
            {
                signs += "-";
            }
        }
        //text is the generated string
        txt.text = signs;
    }
}
