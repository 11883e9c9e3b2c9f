/*
 * Places four child markers at the camera's visible edges once at start, and stores the top edge's
 * world height in the static maxY for other scripts to read.
 */
using UnityEngine;

public class Bondaries : MonoBehaviour {

    Camera mainCam;
    public static float maxY;
    public Transform bottomBar;
    Canvas canvas;
	// Use this for initialization
	void Start () {
        maxY = -1;
        mainCam = Camera.main;
        Vector3 left = mainCam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0));
        Vector3 right = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, 0));
        Vector3 top = mainCam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, 0));
        // bottomBar's position is passed in as screen pixels, so the bottom marker follows
        // wherever that bar sits on screen.
        Vector3 bottom = mainCam.ScreenToWorldPoint(bottomBar.position);
        maxY = top.y;
        
        // Children must be ordered left, right, top, bottom, and there must be at least four.
        transform.GetChild(0).position = left;
        transform.GetChild(1).position = right;
        transform.GetChild(2).position = top;
        transform.GetChild(3).position = bottom;
    }
	
	// Update is called once per frame
	void Update () {
       
    }
}
