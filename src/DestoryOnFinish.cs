using UnityEngine;

public class DestoryOnFinish : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void FINISHED()
    {
        Destroy(transform.root.gameObject);
    }
}
