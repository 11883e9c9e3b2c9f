/*
 * Destroys its whole root object once its ParticleSystem is no longer alive.
 */
using UnityEngine;

public class destoyself : MonoBehaviour {

	void Start () {
		
	}
	
	void Update ()
    {
		if(!this.GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(this.transform.root.gameObject);
        }
	}
}
