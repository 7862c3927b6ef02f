/*
 * This component makes the first marker's material alpha pulse, rising to d01_Color's alpha and
 * then falling to 0.1 below it, at fadeSpeed per second. In Start it also places the second marker
 * at the bottom-left screen corner, d01_Hight beyond the near plane of "Main Camera". When
 * InstantUpdates is set, the colour is reset to d01_Color each frame after the fade step.
 */
using UnityEngine;

    [System.Serializable]
public class MarkerFader : MonoBehaviour
{
    public bool InstantUpdates;
    public GameObject[] Markers;
    public Color d01_Color;
    GameObject _01_Main_Camera; float d01_Hight = 19; public float fadeSpeed = 0.3f; bool d01_on; int RNU;

    public virtual void Start()
    {
        _01_Main_Camera = GameObject.Find("Main Camera");
        Markers[1].transform.position = _01_Main_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, _01_Main_Camera.GetComponent<Camera>().nearClipPlane + d01_Hight));
        Markers[0].GetComponent<Renderer>().material.color = d01_Color;
    }

    public virtual void Update()
    {
        if (fadeSpeed != 0)
        {
            if (!d01_on)
            {
                var b = Markers[0].GetComponent<Renderer>().material.color;
                b.a += Time.deltaTime * fadeSpeed;
                Markers[0].GetComponent<Renderer>().material.color = b;

                // d01_on is true while fading down. Because Start already sets the full alpha, the
                // first Update switches to fading down at once.
                if (!(Markers[0].GetComponent<Renderer>().material.color.a < d01_Color.a)) d01_on = true;
            }
            if (d01_on == true)
            {
                var b = Markers[0].GetComponent<Renderer>().material.color;
                b.a -= Time.deltaTime * fadeSpeed;
                Markers[0].GetComponent<Renderer>().material.color = b;

                // With fadeSpeed 0.3, a drop of 0.1 takes about a third of a second.
                if (!(Markers[0].GetComponent<Renderer>().material.color.a > (d01_Color.a - 0.1f))) d01_on = false;
            }
        }
        if (InstantUpdates == true)
        {
            if (Markers[0] != null) Markers[0].GetComponent<Renderer>().material.color = d01_Color;
        }
    }
}
