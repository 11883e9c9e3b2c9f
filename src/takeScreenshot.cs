/*
 * Saves a numbered screenshot every frame: FX0.png, FX1.png and onward.
 */
using UnityEngine;

public class takeScreenshot : MonoBehaviour {
    int i;

    void Start () {
		
	}
	
	void Update () {
        Application.CaptureScreenshot("FX"+i+".png");
        i++;
	}
}
