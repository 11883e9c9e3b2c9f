using UnityEngine;

public class Destroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D d2)
    {
        if (d2.tag == "Bullet" || d2.tag == "Coins" || d2.tag == "Finish")
        {
            if (d2.transform.parent == null || d2.transform.parent.childCount > 1)
            {
                Destroy(d2.gameObject);
            }
            else
            {
                Destroy(d2.transform.parent.gameObject);
            }
        }
        if(d2.tag == "Lift")
        {
            Destroy(d2.transform.parent.gameObject);
        }
    }
}
