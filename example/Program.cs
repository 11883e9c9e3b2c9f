// The start: does Unity's part for the game's scripts and no more. It loads the scene that the scripts expect
// (built here in code, as Unity would load it from the scene file), turns typed commands into taps and button
// presses, runs the frames, and prints what the game shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static UIScript ui;
    public static PlayAnimOnKeyUp preview;
    static readonly List<Button> buttons = new List<Button>();
    static GameObject fireButton;

    public static void Main(string[] args)
    {
        Load(args.Contains("fx"));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Do(line);
            Console.WriteLine(Status());
        }
    }

    public static void Load(bool fx = false)
    {
        Engine.Load(fx ? Effects : Game);
        Run(.5f);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Engine.frameTime)); i++) Engine.Frame();
    }

    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        float seconds = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
        switch (words[0])
        {
            case "tap": case "hold": Hold(Input.held, KeyCode.Mouse0, seconds); break;
            case "space": Hold(Input.held, KeyCode.Space, 0); break;
            case "wait": Run(seconds); break;
            case "fire":
                if (fireButton && fireButton.activeInHierarchy) Hold(CrossPlatformInputManager.held, "fire", 0);
                break;
            default:
                Button button = buttons.Find(b => b.name == words[0] && b.enabled && b.gameObject.activeInHierarchy);
                if (button)
                {
                    button.onClick.Invoke();
                    Run(.5f);
                }
                else if (buttons.Any(b => b.name == words[0])) Console.WriteLine(words[0] + " is not shown");
                else Console.WriteLine("commands: tap, hold S, wait S, fire, next, prev, buy, play, pause, resume, menu, coins, video, leaderboard, rate, more, share; with fx: space, wait S");
                break;
        }
    }

    static void Hold<T>(HashSet<T> held, T what, float seconds)
    {
        held.Add(what);
        Run(seconds);
        held.Remove(what);
        Engine.Frame();
    }

    public static string Status()
    {
        if (!ui) return "projectile=" + On(preview.mainProjectile);
        GunSwipe shop = ui.DummyGun.GetComponent<GunSwipe>();
        string status = (ui.MainMenuPanel.activeSelf ? "menu" : ui.PausePanel.activeSelf ? "pause" : ui.GameOverPanel.activeSelf ? "over" : "play")
            + " gun=" + shop.CurrentGun + " ammo=" + ui.bulletText.text + " score=" + ui.scoretext.text
            + " coins=" + (ui.MainMenuPanel.activeSelf ? ui.coinsText : ui.coinsTextGaPlay).text + " best=" + ui.bestScore.text;
        if (ui.MainMenuPanel.activeSelf)
            status += " buy=" + (shop.BuyButton.activeSelf ? shop.BuyButton.GetComponentInChildren<Text>().text : "off") + " play=" + On(shop.PlayButton)
                + " prev=" + On(shop.PrevBUtton) + " next=" + On(shop.nextButton) + " rate=" + On(ui.RateUSButton);
        CountDown countDown = ui.GameOverPanel.GetComponentInChildren<CountDown>();
        if (ui.GameOverPanel.activeSelf)
            status += " count=" + countDown.GetComponentInChildren<Text>().text + " skip=" + On(countDown.SkipButton)
                + " video=" + (buttons.Find(b => b.name == "video").enabled ? "on" : "off");
        return status;
    }

    static string On(GameObject g) => g.activeInHierarchy ? "on" : "off";

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component, new() => Make(name, parent, x, y).AddComponent<T>();

    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static Button AddButton(string name, GameObject parent, UnityAction click)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(click);
        buttons.Add(button);
        return button;
    }

    // the game scene; prefabs and Resources are kept under an inactive object, outside the scene
    static void Game()
    {
        buttons.Clear();
        GameObject prefabs = Off(Make("Prefabs", null));

        GameObject Tagged(string name, string tag, GameObject parent)
        {
            GameObject g = Make(name, parent);
            g.tag = tag;
            g.AddComponent<Collider2D>().size = new Vector2(.6f, .6f);
            return g;
        }
        GameObject Effect(string name, float seconds)
        {
            GameObject e = Make(name, prefabs);
            e.AddComponent<ParticleSystem>().duration = seconds;
            e.AddComponent<destoyself>();
            return e;
        }
        GameObject bullet = Tagged("Bullet", "Bullet", prefabs), coin = Tagged("Coin", "Coins", prefabs), lift = Make("Lift", prefabs);
        Tagged("Lift", "Lift", lift);
        GameObject smoke = Effect("Smoke", .5f), coinsFx = Effect("CoinsCollets", .5f), burst = Make("FireBurst", prefabs);
        GameObject gained = Make("BulletGained", prefabs);
        Animator clip = gained.AddComponent<Animator>();
        clip.eventName = "FINISHED";
        clip.eventTime = .5f;
        gained.AddComponent<DestoryOnFinish>();
        GameObject shell = Make("BulletShell", prefabs), beam = Effect("Beam", 3);
        Tagged("Shell", "Finish", shell).AddComponent<Rigidbody2D>();
        Tagged("Ray", "Beam", beam).AddComponent<Rigidbody2D>().gravityScale = 0;
        GameObject icon = Make("BulletIcon", prefabs);
        icon.AddComponent<Image>();
        BulletTracer tracer = icon.AddComponent<BulletTracer>();
        tracer.filled = new Sprite { name = "filled" };
        tracer.empty = new Sprite { name = "empty" };

        GameObject Gun(string name, GameObject parent, float x, bool dummy, float power, int ammo, float rate)
        {
            GameObject g = Make(name, parent, x);
            Fire fire = g.AddComponent<Fire>();
            Rigidbody2D body = g.AddComponent<Rigidbody2D>();
            g.AddComponent<Collider2D>().size = new Vector2(1, .5f);
            GameObject model = Make("Model", g);
            model.AddComponent<Animator>();
            model.AddComponent<AudioSource>();
            Make("FirePoint", g, .5f, .05f);
            fire.COM = Make("COM", g).transform;
            fire.BINSPOS = Make("BINSPOS", g, 0, .2f);
            fire.IPOS = Make("IPOS", g, .6f);
            fire.bulletShell = shell;
            fire.Smoke = smoke;
            fire.FireBurst = burst;
            fire.Beam = beam;
            fire.CoinsCollets = coinsFx;
            fire.BulletGained = gained;
            fire.GunShot = fire.Reload = fire.NoAmmo = fire.CoinCollect = new AudioClip();
            fire.DummyGun = dummy;
            fire.GunPower = power;
            fire.Maxammo = ammo;
            fire.fireRate = rate;
            if (!dummy) g.tag = "Gun";
            else
            {
                body.constraints = RigidbodyConstraints2D.FreezeAll;
                g.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 135));
            }
            return g;
        }
        GunSwipe shop = Add<GunSwipe>("Guns", null, 0, -1);
        var guns = new[] { ("Pistol", 0, 6f, 6, .25f), ("Shotgun", 100, 9f, 3, .5f), ("Rifle", 250, 5f, 12, .15f) };
        for (int i = 0; i < guns.Length; i++)
        {
            var (name, price, power, ammo, rate) = guns[i];
            Gun(name + "_" + price, shop.gameObject, 2 * i, true, power, ammo, rate);
            Resources.assets["Guns/" + name] = Gun(name, prefabs, 0, false, power, ammo, rate);
        }

        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<Rigidbody2D>().gravityScale = 0;
        cam.AddComponent<FollowGun>();
        Bondaries bounds = Add<Bondaries>("Boundaries", cam);
        foreach (string side in new[] { "left", "right", "top" })
        {
            Collider2D c = Add<Collider2D>(side, bounds.gameObject);
            c.size = side == "top" ? new Vector2(6, .5f) : new Vector2(.5f, 10);
            c.gameObject.AddComponent<MakeImpatFire>();
        }
        Collider2D bottom = Add<Collider2D>("bottom", bounds.gameObject);
        bottom.size = new Vector2(20, 1);
        bottom.gameObject.AddComponent<Destroyer>();
        GameObject playObjects = Make("GamePlayObjects", cam);
        for (int i = -1; i <= 1; i++)
        {
            Spawners spawner = Add<Spawners>("Spawner", playObjects, 1.5f * i, 6 + i * .5f);
            spawner.bullet = bullet;
            spawner.coins = coin;
            spawner.lifts = lift;
        }

        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<Canvas>();
        ui = canvas.AddComponent<UIScript>();
        bounds.bottomBar = Make("BottomBar", canvas, Screen.width / 2, 0).transform;
        ui.DummyGun = shop.gameObject;
        ui.GamePlayObjects = playObjects;
        ui.bulletTracer = icon;
        shop.uiControl = ui;
        GameObject menu = ui.MainMenuPanel = Make("MainMenu", canvas);
        shop.PlayButton = AddButton("play", menu, ui.Play).gameObject;
        shop.BuyButton = AddButton("buy", menu, shop.BuyClick).gameObject;
        Add<Text>("Price", shop.BuyButton);
        shop.nextButton = AddButton("next", menu, shop.NextGun).gameObject;
        shop.PrevBUtton = AddButton("prev", menu, shop.PrevGun).gameObject;
        ui.RateUSButton = AddButton("rate", menu, ui.RateUs).gameObject;
        AddButton("leaderboard", menu, ui.ShowLeaderBoard);
        AddButton("more", menu, ui.MoreGame);
        AddButton("share", menu, ui.share);
        fireButton = Make("fire", menu);
        ui.bestScore = Add<Text>("BestScore", menu);
        ui.coinsText = Add<Text>("Coins", menu);

        GameObject play = ui.GamePlayPanel = Off(Make("GamePlay", canvas));
        ui.coinsTextGaPlay = Add<Text>("Coins", play);
        ui.bulletText = Add<Text>("Ammo", play);
        ui.scoretext = Add<Text>("Score", play);
        ui.bulletLeftParent = Make("Bullets", play);
        ui.GFirePanel = Off(Make("FirePanel", play));
        ui.GNoAmmoPanel = Off(Make("NoAmmoPanel", play));
        AddButton("pause", play, ui.Pause);

        GameObject pause = ui.PausePanel = Off(Make("Pause", canvas));
        AddButton("resume", pause, ui.Resume);
        AddButton("menu", pause, ui.MainMenu);

        GameObject over = ui.GameOverPanel = Off(Make("GameOver", canvas));
        ui.PBestScore = Add<Text>("BestScore", over);
        CountDown countDown = Add<CountDown>("CountDown", over);
        Add<Text>("Time", countDown.gameObject);
        Add<Image>("Fill", countDown.gameObject);
        countDown.SkipButton = AddButton("menu", countDown.gameObject, ui.MainMenu).gameObject;
        AddButton("coins", over, ui.ContinueCoins);
        GameObject video = AddButton("video", over, ui.ContinueReward).gameObject;
        video.AddComponent<Image>();
        video.AddComponent<CheckVideo>();

        Add<AdCallerScript>("Ads", null);
    }

    // the effects preview: the projectile shows on the space key until its particles end; the camera films it
    static void Effects()
    {
        ui = null;
        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<takeScreenshot>();
        preview = Add<PlayAnimOnKeyUp>("Projectile", null);
        preview.mainProjectile = Off(Make("Main", preview.gameObject));
        preview.mainParticleSystem = preview.mainProjectile.AddComponent<ParticleSystem>();
        preview.mainParticleSystem.duration = 1.5f;
    }
}
