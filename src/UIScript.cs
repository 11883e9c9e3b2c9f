/*
 * Drives the game's screens and flow. Update shows the pause, game-over, main-menu and gameplay
 * panels from three flags and keeps the ammo and score labels in step with Fire's statics. Play
 * invokes the static playGame event, which makes an active Fire rotate into place and then invoke
 * StartGame, whose listener here instantiates the chosen gun. After a game over, the player
 * continues by ad or for 200 coins; both set AdCallerScript.watched, and Update handles it by
 * reviving the gun, while CountDown.overNow reloads the scene into the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIScript : MonoBehaviour
{
    public Text coinsTextGaPlay;
    public GameObject GFirePanel;
    public GameObject GNoAmmoPanel;

    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject MainMenuPanel;
    public GameObject GamePlayPanel;

    public GameObject Gun;
    public GameObject GamePlayObjects;
    public GameObject DummyGun;
    public GameObject RateUSButton;

    public bool pause;
    public bool gameover;
    public bool mainmenu = true;

    public GameObject bulletLeftParent;
    public GameObject bulletTracer;

    public Text coinsText;
    public Text scoretext;

    public Text bestScore;
    public Text PBestScore;

    public Text bulletText;

    public static UnityEngine.Events.UnityEvent StartGame;
    public static UnityEngine.Events.UnityEvent playGame = null;

    /// <summary>
    /// Static, so it counts Start calls across scene reloads; the rate button shows only on the
    /// fifth, and only if not yet rated.
    /// </summary>
    static int countRate;

    UnityEngine.Events.UnityAction startGameListener;

    void Start()
    {
        countRate++;

        if (countRate == 5 && PlayerPrefs.GetInt("Rated",0) == 0)
        {
            RateUSButton.SetActive(true);
        }
        else
        {
            RateUSButton.SetActive(false);
        }


        // Play Games is activated and sign-in is attempted on each Start; the result is ignored.
        GooglePlayGames.PlayGamesPlatform.Activate();
        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {

            });


        if (playGame == null)
        {
            playGame = new UnityEngine.Events.UnityEvent();
        }
        if (StartGame == null)
        {
            StartGame = new UnityEngine.Events.UnityEvent();
        }
        // The listener is kept so OnDestroy can remove it from the static event, which outlives
        // the scene.
        StartGame.AddListener(startGameListener = () =>
        {
            StartGameNow();

        });
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        bestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
        PBestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
    }

    void Update()
    {

        PausePanel.SetActive(pause);
        GameOverPanel.SetActive(gameover);
        MainMenuPanel.SetActive(mainmenu);
        // The gameplay panel shows only when no other state flag is set, and the gun and gameplay
        // objects follow it, so pausing hides them.
        GamePlayPanel.SetActive(!mainmenu && !pause && !gameover);


        if (Gun)
        {
            Gun.SetActive(GamePlayPanel.activeInHierarchy);
        }
        GamePlayObjects.SetActive(GamePlayPanel.activeInHierarchy);
        DummyGun.SetActive(mainmenu);

        bulletText.text = "" + Fire.ammoLeft;
        scoretext.text = "" + Fire.Score;

        if (gameover && CountDown.overNow)
        {
            CountDown.overNow = false;
            MainMenu();
        }
        if(AdCallerScript.watched)
        {
            gameover = false;
            CountDown.stop = false;
            // Reviving refills ammo, reloads coins from PlayerPrefs so any paid continue is
            // counted, and puts the gun at screen center at 90 degrees; its body stays frozen from
            // GameOver until Fire.Update sees a key press.
            Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));

            Fire.ammoLeft = Gun.GetComponent<Fire>().Maxammo;
            Gun.GetComponent<Fire>().coins = PlayerPrefs.GetInt("Coins", 0);
            Gun.transform.position = screenCenter + new Vector3(0, 0, 10);
            Gun.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            // Cleared so the revive runs only once.
            AdCallerScript.watched = false;
        }
        

    }

    void OnDestroy()
    {
        StartGame.RemoveListener(startGameListener);
    }
    
    


    public void UISUPDATE()
    {
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();

        bestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
        PBestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString();


    }


    public void Pause()
    {
        AdCallerScript.showInterstitial = true;


        // The gun is frozen and time stopped; Resume restores time, and the gun unfreezes on the
        // next key press in Fire.Update.
        Gun.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Time.timeScale = 0;
        pause = true;
    }



    void StartGameNow()
    {
        // Loads the prefab Guns/<GunToLoad> from Resources at the origin, rotated to 90 degrees.
        Gun = Instantiate(Resources.Load<GameObject>("Guns/" + Fire.GunToLoad), Vector3.zero, Quaternion.Euler(new Vector3(0, 0, 90)));

       
        Fire fire = Gun.GetComponent<Fire>();

        // One tracer icon per round, named from 1 up to Maxammo; e.g. a Maxammo of 3 gives "1",
        // "2" and "3".
        for (int i = 0; i < fire.Maxammo; i++)
        {

            GameObject bullet = Instantiate(bulletTracer, bulletLeftParent.transform);
            bullet.name = "" + (i + 1);


        }

        // Scene references go to the new Fire here, since its GameOver and FollowGun both read
        // uiController.
        fire.FirePanel = GFirePanel;
        fire.coinsText = coinsTextGaPlay;
        fire.NoAmmoPanel = GNoAmmoPanel;
        fire.uiController = this;
        mainmenu = false;
        pause = false;
        gameover = false;
    }

    public void Play()
    {
        // Time must run first, because Fire's StartGame waits on scaled time.
        Time.timeScale = 1;
        playGame.Invoke();
    }

    public void MainMenu()
    {
        // spawners is cleared because the static list survives the reload that follows.
        Fire.spawners = null;
        AdCallerScript.showInterstitial = true;
        
        Application.LoadLevel(Application.loadedLevel);

       

        mainmenu = true;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        pause = false;
    }

    public void ContinueReward()
    {
        AdCallerScript.watch = true;
    }

    public void ContinueCoins()
    {
        // Costs 200 coins, and nothing happens with fewer; it stops the countdown and sets watched
        // so Update revives the gun.
        if(PlayerPrefs.GetInt("Coins",0) >= 200)
        {
            CountDown.stop = true;
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - 200);
            UISUPDATE();
            AdCallerScript.watched = true;

        }
    }

    public void ShowLeaderBoard()
    {
        
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();


    }

    public void RateUs()
    {
        // Rated keeps the button hidden on later launches.
        PlayerPrefs.SetInt("Rated", 1);
        Application.OpenURL("market://details?id=" + Application.identifier);
        RateUSButton.SetActive(false);
    }

    public void MoreGame()
    {
        Application.OpenURL("market://search?q=pub:" + Application.companyName);
    }



    public void share()
    {

        var subject = "Share App";
        var body = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        // Then show android share overlay
        var intentClass = new AndroidJavaClass("android.content.Intent");
        // Builds an Android ACTION_SEND text intent carrying the store link and opens a chooser
        // from Unity's current activity, so it works only on Android.
        var intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }
}
