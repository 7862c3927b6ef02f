/*
 * This component places four objects at the screen corners as seen by "Main Camera": index 0
 * top-right, 1 bottom-right, 2 top-left and 3 bottom-left. Pixel (0,0) is bottom-left. The
 * placement happens once in Start, so later camera or screen changes don't move the objects.
 */
using UnityEngine;

    [System.Serializable]
public class ScreenCorners : MonoBehaviour
{
    public GameObject[] Corners;
    GameObject _01_Main_Camera; public float d01_Hight = 30;

    public virtual void Start()
    {
        _01_Main_Camera = GameObject.Find("Main Camera");
        // ScreenToWorldPoint reads z as distance from the camera, so each corner lies d01_Hight
        // (30 by default) beyond the near plane.
        Corners[0].transform.position = _01_Main_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(_01_Main_Camera.GetComponent<Camera>().pixelWidth, _01_Main_Camera.GetComponent<Camera>().pixelHeight, _01_Main_Camera.GetComponent<Camera>().nearClipPlane + d01_Hight));
        Corners[1].transform.position = _01_Main_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(_01_Main_Camera.GetComponent<Camera>().pixelWidth, 0, _01_Main_Camera.GetComponent<Camera>().nearClipPlane + d01_Hight));
        Corners[2].transform.position = _01_Main_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, _01_Main_Camera.GetComponent<Camera>().pixelHeight, _01_Main_Camera.GetComponent<Camera>().nearClipPlane + d01_Hight));
        Corners[3].transform.position = _01_Main_Camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, _01_Main_Camera.GetComponent<Camera>().nearClipPlane + d01_Hight));
    }
}
