/*
 * Removes bullets, coins, finish objects and lifts that enter its trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bullet" || other.tag == "Coins" || other.tag == "Finish")
        {
            // An only child takes its parent with it, so no empty parent is left behind. An
            // unparented object, or one with siblings, is removed alone.
            if (other.transform.parent == null || other.transform.parent.childCount > 1)
            {
                Destroy(other.gameObject);
            }
            else
            {
                Destroy(other.transform.parent.gameObject);
            }
        }
        if(other.tag == "Lift")
        {
            // A lift always removes its parent, so a lift must have one.
            Destroy(other.transform.parent.gameObject);
        }
    }
}
