/*
 * Moves this object's Rigidbody2D up to keep pace with the object tagged "Gun". A coroutine that
 * restarts itself runs every 0.1 s: while play runs and the gun is unfrozen, it pushes this object
 * upward when the gun is more than 1.5 units above it, and otherwise eases vertical speed toward
 * zero. On pause, on game over or while the gun is frozen, it stops this object dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowGun : MonoBehaviour
{

    public GameObject Gun;
    private Fire fire;
    private Rigidbody2D body;
    bool move, moveSlow;


    private void Start()
    {
        GetGun();
        body = GetComponent<Rigidbody2D>();

        StartCoroutine(moveToTarget());

    }

    private void Update()
    {
        // The gun is created later by UIScript.StartGameNow, so the lookup repeats each frame
        // until the gun exists.
        if (Gun == null)
        {
            GetGun();
            return;
        }
    }

    private void GetGun()
    {
        Gun = GameObject.FindWithTag("Gun");
        if (Gun)
        {
            fire = Gun.GetComponent<Fire>();
        }
    }

    IEnumerator moveToTarget()
    {
        yield return new WaitForSeconds(.1f);

        if (Gun)
        {
            if (!fire.uiController.gameover && !fire.uiController.pause && fire.body.constraints != RigidbodyConstraints2D.FreezeAll)
            {
                if (Gun.transform.position.y <= transform.position.y + 1.5f)
                { move = false; }
                else if (Gun.transform.position.y <= transform.position.y - 3.5f)
                {
                    moveSlow = true;
                }
                else
                {
                    move = true;
                }
                if (move)
                {
                    print("Forcing");
                    body.velocity = Vector2.zero;
                    // Velocity is reset first, so each pass applies a fresh push; e.g. a GunPower
                    // of 10 gives a force of 550.
                    body.AddForce(fire.GunPower * Vector2.up * 55, ForceMode2D.Force);
                }
                else if (moveSlow)
                {
                    print("Forcing");
                    body.velocity = Vector2.zero;
                    body.AddForce(fire.GunPower * Vector2.up * 45, ForceMode2D.Force);
                }
                else
                {
                    // E.g. a GunPower of 10 and a 0.02 s frame cut vertical speed by 1.6% per
                    // pass.
                    body.velocity = new Vector2(0, Mathf.Lerp(body.velocity.y, 0, Time.deltaTime * fire.GunPower * 0.08f));
                }
            }
            else
            {
                body.velocity = Vector3.zero;
            }
        }

        StartCoroutine(moveToTarget());
    }
}
