/*
 * Registers itself in Fire.spawners and rolls a random pickup each time this object has risen more
 * than 4 units since the last roll.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawners : MonoBehaviour
{

    public GameObject bullet, coins, lifts;
    float prevY;
    int randonForBullet;

    void Start()
    {
        if (Fire.spawners == null)
        {
            Fire.spawners = new List<Spawners>();
        }
        Fire.spawners.Add(this);

        prevY = transform.position.y;
    }

    void Update()
    {
        if ((transform.position.y - prevY) > 4)
        {
            Instante();
            prevY = transform.position.y;
        }
    }

    public void Instante()
    {
        // a runs from 0 to 13: a bullet when it matches a 0 to 5 draw, else a lift on a 0 to 4
        // match, else coins when below a 0 to 9 draw; e.g. a 3 with a first draw of 3 gives a
        // bullet.
        int a = Random.Range(0, 14);
        GameObject go;
        if (a == Random.Range(0, 6))
        {
            go = bullet;
        }
        else if (a == Random.Range(0, 5))
        {
            go = lifts;
        }
        else if (a < Random.Range(0, 10))
        {
            go = coins;
        }
        else
        {
            go = null;
        }



        if (go != null)
        {
            Instantiate(go, transform.position - new Vector3(0, 0, -10), transform.rotation);
        }
    }
}
