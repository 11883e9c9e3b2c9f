/*
 * On trigger contact, destroys the root of a "Beam" object after one second and the root of a
 * "Finish" object at once.
 */
using UnityEngine;

public class MakeImpatFire : MonoBehaviour
{

    public GameObject impactFire;

    private ContactPoint2D[] cpoints;

    void Start()
    {
        
    }
	
	void Update ()
    {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Beam")
        {
            Destroy(other.transform.root.gameObject,1);
        }
       

    else if(other.tag == "Finish")
        {
            Destroy(other.transform.root.gameObject);
        }
    }

    


}
