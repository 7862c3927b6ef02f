/*
 * Pulses the alpha of this object's material between d01_Color.a and 0.1 below it. Start sets the
 * full colour, and then each Update moves alpha by FadeSpeed per second in the direction d01_on
 * picks.
 */
using UnityEngine;

    /// <summary>
    /// Same alpha pulse as MarkerFader, applied to this object's own renderer.
    /// </summary>
    [System.Serializable]
public class SelfFader : MonoBehaviour
{
    public Color d01_Color;
    public float FadeSpeed = 0.3f;
    /// <summary>
    /// True while alpha is falling and false while it is rising.
    /// </summary>
    bool d01_on;
    int RNU;
    public virtual void Start() => transform.GetComponent<Renderer>().material.color = d01_Color;

    public virtual void Update()
    {
        if (FadeSpeed != 0)
        {
            if (!d01_on)
            {
                var b = transform.GetComponent<Renderer>().material.color;
                b.a += Time.deltaTime * FadeSpeed;
                transform.GetComponent<Renderer>().material.color = b;

                if (!(transform.GetComponent<Renderer>().material.color.a < d01_Color.a)) d01_on = true;
            }
            // This is not an else, so a rise that reaches the target also falls in the same frame:
            // with a target of 0.8, a step of 0.03 goes to 0.83, then back to 0.8.
            if (d01_on == true)
            {
                var b = transform.GetComponent<Renderer>().material.color;
                b.a -= Time.deltaTime * FadeSpeed;
                transform.GetComponent<Renderer>().material.color = b;

                // Falls until alpha is at most d01_Color.a - 0.1, then rises again.
                if (!(transform.GetComponent<Renderer>().material.color.a > (d01_Color.a - 0.1f))) d01_on = false;
            }
        }
    }
}
