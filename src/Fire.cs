/*
 * Controls the player's gun. Each press fires a shot that spends ammo, spawns effects and kicks
 * the Rigidbody2D back along firePoint, so shooting is how the gun climbs. Start reads the screen
 * bounds and saved coins, freezes the body and subscribes to UIScript.playGame, and the first key
 * press unfreezes it. Update wraps the gun across the screen edges, keeps Score as the highest y
 * reached, and calls GameOver once when the gun drops below the screen. Triggers refill ammo, add
 * coins or boost the gun upward, and the statics ammoLeft, Score and GunToLoad are read by
 * UIScript and GunSwipe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Fire : MonoBehaviour
{
    public GameObject bulletShell;
    public GameObject BINSPOS;
    /// <summary>
    /// When true, this is a menu display copy: it fires only from the cross-platform fire button,
    /// is never frozen, and is never wrapped, scored or ended.
    /// </summary>
    public bool DummyGun;
    public float GunPower;
    public int Maxammo;
    public float fireRate;
    public Text coinsText;
    public GameObject Smoke;
    public GameObject FireBurst;
    public GameObject IPOS;
    public AudioClip GunShot;
    public AudioClip Reload;
    public AudioClip NoAmmo;
    public AudioClip CoinCollect;
    public GameObject CoinsCollets;
    public GameObject BulletGained;
    public GameObject Beam;

    public GameObject FirePanel;
    public GameObject NoAmmoPanel;

    public UIScript uiController;

    /// <summary>
    /// Highest upward velocity seen; Update raises it and nothing lowers it.
    /// </summary>
    [HideInInspector] public float maxVelocity;

    public Transform firePoint;

    private float xBoundLeft, xBoundRight;
    
    private AudioSource asource;

    [HideInInspector] public Rigidbody2D body;

    private Camera mainCam;
    /// <summary>
    /// Negative, so the right bound lands past the right screen edge and the left bound past the
    /// left edge.
    /// </summary>
    private float offset = -0.4077365f;
    private float maxY;

    /// <summary>
    /// Static, so every Fire instance shares one count, and UIScript shows it in the ammo label.
    /// </summary>
    public static int ammoLeft;
    public static int Score;
    /// <summary>
    /// Name prefix of the active gun; GunSwipe reads it, and UIScript loads the prefab
    /// Guns/&lt;GunToLoad&gt; from Resources.
    /// </summary>
    public static string GunToLoad;
   [HideInInspector]
    public int coins;

    /// <summary>
    /// Keeps GameOver from running more than once per fall; it is cleared when a key press
    /// unfreezes the body.
    /// </summary>
    private bool once;
    private Animator anim;

    /// <summary>
    /// Seconds since the last shot; it starts at fireRate so a shot is allowed on the first frame
    /// with input.
    /// </summary>
    private float waitFire;
    private bool isActive;
    private float waitSpawn;

    public Transform COM;

    /// <summary>
    /// Created here or by Spawners.Start, whichever runs first, and set to null by
    /// UIScript.MainMenu before the scene reloads.
    /// </summary>
    public static List<Spawners> spawners;

    private UnityEngine.Events.UnityAction playGameListener;

    private void Start()
    {

        if (spawners == null)
        {
            spawners = new List<Spawners>();
        }

        Score = 0;

        anim = GetComponentInChildren<Animator>();
        asource = GetComponentInChildren<AudioSource>();

        if (firePoint == null)
        {
            firePoint = transform.Find("FirePoint");
        }

        mainCam = Camera.main;

        // Screen corners become world x; e.g. a right edge at x 3 gives xBoundRight 3.41, and a
        // left edge at -3 gives xBoundLeft -3.41.
        Vector3 temp = mainCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));

        xBoundRight = temp.x - offset;

        temp = mainCam.ScreenToWorldPoint(new Vector3(0, 0, 0));

        xBoundLeft = temp.x + offset;

        maxY = transform.position.y;

        body = GetComponent<Rigidbody2D>();

        ammoLeft = Maxammo;


        // The center of mass is taken from COM and converted to the body's local space.
        body.centerOfMass = transform.InverseTransformPoint(COM.position);


        waitFire = fireRate;


        coins = PlayerPrefs.GetInt("Coins", 0);

        // A real gun stays frozen until the first key press in Update.
        if(!DummyGun)
        body.constraints = RigidbodyConstraints2D.FreezeAll;

        if (UIScript.playGame == null)
        {
            UIScript.playGame = new UnityEngine.Events.UnityEvent();
        }

        // The lambda is kept so OnDestroy can remove it, because playGame is static and outlives
        // this object across scene reloads.
        UIScript.playGame.AddListener(playGameListener = () =>
        {
            StartCoroutine(StartGame());
        });


    }

    private void OnDestroy()
    {
        UIScript.playGame.RemoveListener(playGameListener);
    }

     /// <summary>
     /// Every 0.01 s this turns the active gun clockwise by up to four degrees until its truncated
     /// z angle reads 90, then invokes UIScript.StartGame. E.g. from z 95, one pass brings it to
     /// 91, the next to 90, and the pass after that invokes the event. An inactive gun does
     /// nothing, and the loop stops.
     /// </summary>
     IEnumerator StartGame()
    {
        yield return new WaitForSeconds(.01f);

        // The else below belongs to the inner if, so the event is invoked only when the gun is
        // active and already at 90.
        if(isActive)
        if ((int)transform.rotation.eulerAngles.z != 90)
        {
            
            transform.Rotate(0, 0, -1);
            if ((int)transform.rotation.eulerAngles.z != 90)
                transform.Rotate(0, 0, -1);
            if ((int)transform.rotation.eulerAngles.z != 90)
                transform.Rotate(0, 0, -1);
            if ((int)transform.rotation.eulerAngles.z != 90)
                transform.Rotate(0, 0, -1);

            StartCoroutine(StartGame());


        }
        else
        {
            UIScript.StartGame.Invoke();
        }
    }

    private void Update()
    {
        

        // The first key press releases the frozen real gun and re-arms the game-over check.
        if (body.constraints == RigidbodyConstraints2D.FreezeAll && Input.anyKeyDown && !DummyGun)
        {

            once = false;
            body.constraints = RigidbodyConstraints2D.None;
        }

        if (coinsText)
        {
            coinsText.text = "" + coins;
        }
        if (!DummyGun)
        {

            // Score is the highest y reached, truncated to an int.
            if (transform.position.y > Score)
                Score = (int)transform.position.y;

            // Passing one bound moves the gun to the other bound and keeps its y and z.
            if (transform.position.x > xBoundRight)
            {

                transform.position = new Vector3(xBoundLeft, transform.position.y, transform.position.z);
            }


            else if (transform.position.x < xBoundLeft)
            {
                transform.position = new Vector3(xBoundRight, transform.position.y, transform.position.z);
            }

            // Falling below the bottom edge of the screen ends the game, once.
            if (!once && !DummyGun)
                if (transform.position.y < Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y)
                {
                    once = true;
                    GameOver();
                }
        }

        waitFire += Time.deltaTime;


        if (maxVelocity < body.velocity.y)
            maxVelocity = body.velocity.y;


        // A dummy gun counts as active only within 0.5 of x 0, so only the centered copy can fire
        // or set GunToLoad.
        isActive = Mathf.Abs(transform.position.x) < .5f || !DummyGun;

        if (isActive)
        {
            // E.g. a gun named "Pistol_50" sets GunToLoad to "Pistol", the same prefix GunSwipe
            // uses as its price key.
            string[] spliter = gameObject.name.Split('_');
            GunToLoad = spliter[0];
        }
        // A shot needs held input, an elapsed cooldown, ammo left and an active gun; a real gun
        // reads any key, and a dummy reads the fire button.
        if (((!DummyGun) ? Input.anyKey : CrossPlatformInputManager.GetButton("fire")) && waitFire > fireRate && ammoLeft > 0 && isActive)
        {
            asource.PlayOneShot(GunShot);
            anim.SetTrigger("fire");
            anim.SetBool("firing", true);
            Instantiate(Smoke, IPOS.transform.position, IPOS.transform.rotation);
            GameObject insObj = Instantiate(bulletShell, BINSPOS.transform.position, BINSPOS.transform.rotation);


            // The shell is ejected with a fixed impulse along the right axis of BINSPOS.
            insObj.GetComponentInChildren<Rigidbody2D>().AddForce(BINSPOS.transform.right * 15f, ForceMode2D.Impulse);


            GameObject fireBurst = Instantiate(FireBurst, IPOS.transform.position, IPOS.transform.rotation);
            GameObject beam = Instantiate(Beam, IPOS.transform.position, IPOS.transform.rotation);


            Destroy(fireBurst, 0.1f);

            // The beam travels opposite to the recoil direction.
            beam.GetComponentInChildren<Rigidbody2D>().AddForce(-firePoint.right * 15f, ForceMode2D.Impulse);


            ammoLeft--;
            waitFire = 0;

            // Horizontal speed is dropped and vertical speed cut to 20%, so the shot's push sets
            // most of the new motion; e.g. a vy of 5 becomes 1.
            body.velocity = new Vector3(0, body.velocity.y * 0.20f, 0);

            body.angularVelocity = 0;

            // The recoil impulse acts at the muzzle, so it can also turn the gun about its center
            // of mass.
            body.AddForceAtPosition(
                firePoint.right * GunPower, firePoint.position, ForceMode2D.Impulse);
            if (FirePanel)
            {
                FirePanel.SetActive(true);
                // The panel flashes for 0.05 s before Reset hides it.
                Invoke("Reset", 0.05f);
            }


            if (firePoint.right.y < 0)
            {
                body.velocity -= new Vector2(0, body.velocity.y);
            }
            else
            {
                if (waitSpawn > .7f)
                {
                    waitSpawn = 0;
                }
            }
        }
        else if (!DummyGun && Input.anyKey && waitFire > fireRate && ammoLeft <= 0)
        {
            // With no ammo, a real gun's press only restarts the cooldown, and it flashes the
            // empty panel with its sound when that panel is set.
            waitFire = 0;
            if (NoAmmoPanel)
            {

                NoAmmoPanel.SetActive(true);
                asource.PlayOneShot(NoAmmo);
                Invoke("Reset", 0.05f);
            }
        }
        else if (!(DummyGun ? CrossPlatformInputManager.GetButton("fire") : Input.anyKey))
        {
            // With no input held, the firing animation stops.
            anim.ResetTrigger("fire");
            anim.SetBool("firing", false);
        }


        waitSpawn += Time.deltaTime;
    }
    /// <summary>
    /// Hides both flash panels; Invoke calls it after a shot or after an empty press.
    /// </summary>
    void Reset()
    {
        if (FirePanel)
            FirePanel.SetActive(false);
        if (NoAmmoPanel)
            NoAmmoPanel.SetActive(false);
    }



    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "Bullet")
        {
            Instantiate(BulletGained, other.transform.position, Quaternion.identity);
            asource.PlayOneShot(Reload);
            // A pickup that is its parent's only child is removed together with its whole root;
            // otherwise only the pickup goes and its siblings stay.
            if (other.transform.parent == null || other.transform.parent.childCount > 1)
            {
                Destroy(other.gameObject);
            }
            else
            {
                Destroy(other.transform.root.gameObject);
            }
            // Ammo is refilled to Maxammo, not added to.
            ammoLeft = Maxammo;
        }
        if (other.tag == "Coins")
        {
            Instantiate(CoinsCollets, other.transform.position, Quaternion.identity);

            asource.PlayOneShot(CoinCollect);

            if (other.transform.parent == null || other.transform.parent.childCount > 1)
            {
                Destroy(other.gameObject);
            }
            else
            {
                Destroy(other.transform.root.gameObject);
            }
            // Coins persist only once GameOver writes them to PlayerPrefs.
            coins++;
        }


        if (other.tag == "Lift")
        {
            // A lift cancels vertical speed, then gives one upward impulse of GunPower.
            body.velocity = new Vector2(body.velocity.x, 0);
            body.AddForce(Vector3.up * GunPower, ForceMode2D.Impulse);
            Destroy(other.transform.root.gameObject);
        }



    }

    /// <summary>
    /// Asks each registered spawner to roll one spawn.
    /// </summary>
    void SpawnThings()
    {
        foreach (Spawners spawner in spawners)
        {
            spawner.Instante();
        }
    }

    /// <summary>
    /// Sets UIScript's gameover flag, stops and freezes the gun, stops the main camera's
    /// Rigidbody2D, reports Score to the leaderboard when signed in, and saves the best score and
    /// coins.
    /// </summary>
    void GameOver()
    {
        uiController.gameover = true;
        body.velocity = Vector3.zero;
        body.angularVelocity = 0;
        body.constraints = RigidbodyConstraints2D.FreezeAll;

        mainCam.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        print("GameOver");


        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(Score,
                 GPGSIds.leaderboard_best_scores,null);
        }
        if(Score > PlayerPrefs.GetInt("BestScore", 0))
        {
            PlayerPrefs.SetInt("BestScore", Score);
        }
        PlayerPrefs.SetInt("Coins", coins);
    }
}
