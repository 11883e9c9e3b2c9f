/*
 * Shows the projectile when Space is released, and hides it again once its particle system is no
 * longer alive.
 */
using UnityEngine;

public class PlayAnimOnKeyUp : MonoBehaviour {
    public GameObject mainProjectile;
    public ParticleSystem mainParticleSystem;

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            mainProjectile.SetActive(true);
        }
        if (!mainParticleSystem.IsAlive())
        {
            mainProjectile.SetActive(false);
        }
    }
}
