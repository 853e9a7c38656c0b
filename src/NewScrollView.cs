using UnityEngine;

/// <summary>
/// Keeps a rect inside a vertical range each frame; minY is given as a positive number and applied
/// as the lower bound -minY.
/// </summary>
public class NewScrollView : MonoBehaviour {

    public int minY;
    public int maxY;
    int speed = 10;
    // Use this for initialization
    void Start () 
    {

    }

    // Update is called once per frame
    void Update () 
    {
        Vector3 v3 = this.GetComponent<RectTransform>().localPosition;
        // The lower clamp uses -minY, so minY 100 stops the content at y = -100.
        if (v3.y < -minY) 
        {
            v3.y = -minY;
        }
        if (v3.y > maxY) 
        {
            v3.y =  maxY;
        }
        this.GetComponent<RectTransform>().localPosition = v3;


    }
}
