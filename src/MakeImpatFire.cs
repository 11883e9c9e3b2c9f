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

    void OnTriggerEnter2D(Collider2D lider)
    {
        if (lider.tag == "Beam")
        {
            Destroy(lider.transform.root.gameObject,1);
        }
       

    else if(lider.tag == "Finish")
        {
            Destroy(lider.transform.root.gameObject);
        }
    }

    


}
