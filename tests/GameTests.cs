/*
 * Runs the game's scene without a screen: the constructor sends console output to a writer and
 * resets the stored preferences, best scores, time scale, ad readiness and countdown statics
 * before Program.Load builds the scene. Each test then drives play through Program.Do commands and
 * Engine.Frame steps, and checks the one-line Program.Status and the printed output. Parallel runs
 * are turned off because the console, the preferences and the engine's scene are static and shared
 * by every test.
 */
using System;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene that the start loads, then plays it with the player's commands.
public class GameTests
{
    /// <summary>
    /// Collects what the scripts print, such as shown ads, leaderboard posts and opened links, so
    /// tests can search it with Contains.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // The resets run before Program.Load, because static values would otherwise carry over
        // from the previous test and the scene reads the stored preferences while it loads.
        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.Instance.bestScores.Clear();
        Time.timeScale = 1;
        Advertisement.ready = true;
        CountDown.overNow = CountDown.stop = AdCallerScript.watched = false;
        Program.Load();
    }

    static UIScript ui => Program.ui;
    static Fire Gun => ui.Gun.GetComponent<Fire>();
    static string Status => Program.Status();
    static Transform CameraTransform => Camera.main.transform;

    /// <summary>
    /// Runs the commands in order; a command can carry its argument in the same string, as in "wait
    /// .3" or "hold 1".
    /// </summary>
    static void Do(params string[] commands) => Array.ForEach(commands, Program.Do);

    static void Over()
    {
        // Steps frames until the game-over panel shows, stopping after 1000 frames so a game that
        // never ends fails its asserts instead of hanging.
        for (int i = 0; i < 1000 && !ui.GameOverPanel.activeSelf; i++) Engine.Frame();
    }

    /// <summary>
    /// One frame lets the pickup touch the gun; callers compare the result with null, which the
    /// stub's == operator treats as true once the object is destroyed.
    /// </summary>
    static GameObject Drop(GameObject prefab)
    {
        GameObject pickup = UnityEngine.Object.Instantiate(prefab, ui.Gun.transform.position, Quaternion.identity);
        Engine.Frame();
        return pickup;
    }

    [Fact]
    public void NextAndPreviousChooseAGunThatStaysChosenAfterAReload()
    {
        // With three guns, prev is off at the first and next is off at the last; "buy=250" with
        // "play=off" marks the Rifle as not owned.
        Assert.Contains("gun=Pistol ammo=12 score=0 coins=0 best=0 buy=off play=on prev=off next=on", Status);
        Do("next", "next");
        Assert.Contains("gun=Rifle ammo=12 score=0 coins=0 best=0 buy=250 play=off prev=on next=off", Status);
        Assert.InRange(ui.DummyGun.transform.GetChild(2).position.x, -.3f, .3f);
        Do("prev");
        // Prev from the Rifle leaves index 1 chosen, and a fresh load must read it back from
        // SelectedGun and centre child 1.
        Program.Load();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedGun"));
        Assert.InRange(ui.DummyGun.transform.GetChild(1).position.x, -.3f, .3f);
    }

    [Fact]
    public void BuyingOwnsTheGunOnlyWithEnoughCoins()
    {
        // 99 coins is below the price of 100, so the purchase is refused; with 130 coins it
        // succeeds and leaves 130 - 100 = 30.
        PlayerPrefs.SetInt("Coins", 99);
        Program.Load();
        Do("next", "buy");
        Assert.Contains("coins=99 best=0 buy=100 play=off", Status);
        PlayerPrefs.SetInt("Coins", 130);
        Do("buy");
        Assert.Contains("coins=30 best=0 buy=off play=on", Status);
        Assert.Equal(1, PlayerPrefs.GetInt("Shotgun"));
    }

    [Fact]
    public void TheFireButtonShootsTheCentredGunInTheMenu()
    {
        Do("fire");
        Assert.Contains("menu gun=Pistol ammo=11", Status);
        Assert.True(GameObject.FindWithTag("Beam"));
    }

    [Fact]
    public void PlayLoadsTheChosenGunUprightWithABulletIconPerAmmo()
    {
        Do("play");
        Assert.Contains("play gun=Pistol ammo=6 score=0", Status);
        Assert.Equal(90, ui.DummyGun.transform.GetChild(0).rotation.eulerAngles.z);
        Assert.Equal("Pistol(Clone)", ui.Gun.name);
        Assert.Equal(90, ui.Gun.transform.rotation.eulerAngles.z);
        Assert.Equal(6, ui.bulletLeftParent.transform.childCount);
    }

    [Fact]
    public void EachShotTakesABulletAndPushesTheGunUp()
    {
        // The prefab's COM child is moved before play, so the cloned gun's centre of mass x must
        // come out as -0.2 to within three decimals.
        Resources.Load<GameObject>("Guns/Pistol").transform.Find("COM").localPosition = new Vector3(-.2f, 0, 0);
        Do("play");
        Assert.Equal(-.2f, Gun.body.centerOfMass.x, 3);
        // The body stays frozen until the first tap.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Gun.body.constraints);
        Do("tap");
        Assert.Equal(RigidbodyConstraints2D.None, Gun.body.constraints);
        Do("wait .3");
        Assert.Contains("ammo=5 score=1", Status);
        // After one shot the last of the six icons turns empty and the one before it stays filled.
        Assert.Equal("empty", ui.bulletLeftParent.transform.GetChild(5).GetComponent<Image>().sprite.name);
        Assert.Equal("filled", ui.bulletLeftParent.transform.GetChild(4).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheGunWrapsAroundTheScreenSides()
    {
        Do("play", "tap");
        // 3.3 lies past the right side, and one frame must move the gun to x below -3.
        ui.Gun.transform.position = new Vector3(3.3f, 1, 0);
        Engine.Frame();
        Assert.True(ui.Gun.transform.position.x < -3);
    }

    [Fact]
    public void ATapWithNoAmmoShowsTheNoAmmoPanelAndShootsNothing()
    {
        Do("play", "tap");
        Fire.ammoLeft = 0;
        Gun.FirePanel = null;
        Do("wait .7", "tap");
        Assert.True(ui.GNoAmmoPanel.activeSelf);
        // A tap without ammo adds no push, so the gun is still falling.
        Assert.True(Gun.body.velocity.y < 0);
        Assert.Contains("ammo=0", Status);
        Do("wait .1");
        Assert.False(ui.GNoAmmoPanel.activeSelf);
    }

    [Fact]
    public void PickupsRefillTheAmmoAddACoinAndLiftTheGun()
    {
        Do("play", "tap");
        Spawners spawner = ui.GamePlayObjects.GetComponentInChildren<Spawners>();
        // With 1 bullet left, the bullet pickup refills the ammo to 6 and the coin pickup adds 1
        // coin.
        Fire.ammoLeft = 1;
        Assert.True(Drop(spawner.bullet) == null);
        Assert.True(Drop(spawner.coins) == null);
        Assert.Contains("ammo=6 score=0 coins=1", Status);
        Assert.True(Drop(spawner.lifts) == null);
        // The lift sets the vertical velocity to exactly GunPower.
        Assert.Equal(Gun.GunPower, Gun.body.velocity.y);
    }

    [Fact]
    public void TheCameraFollowsUpWhilePickupsAreSpawnedAboveAndClearedBelow()
    {
        Do("play", "hold 1");
        Assert.True(CameraTransform.position.y > 0);
        Transform bounds = CameraTransform.GetChild(0);
        // The camera's first child holds the two side bounds, which must sit at the world x of the
        // screen's left and right edges.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x, bounds.GetChild(0).position.x, 3);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, bounds.GetChild(1).position.x, 3);

        GameObject beam = UnityEngine.Object.Instantiate(Gun.Beam, bounds.GetChild(0).position, Quaternion.identity);
        Do("wait 1.1");
        Assert.True(beam == null);

        // Freezing the gun lets Climb place it directly: each frame raises the camera by 0.1, so
        // Climb(4) takes 40 frames for 4 units, with the gun kept 2.5 to the right and 10 in
        // front.
        Gun.body.constraints = RigidbodyConstraints2D.FreezeAll;
        void Climb(float height)
        {
            for (int i = 0; i < height * 10; i++)
            {
                CameraTransform.position += new Vector3(0, .1f, 0);
                ui.Gun.transform.position = CameraTransform.position + new Vector3(2.5f, 0, 10);
                Engine.Frame();
            }
        }
        GameObject pickup = null;
        // Up to ten climbs of 4 units (40 in all) are allowed for a pickup of any of the three
        // tags to spawn above.
        for (int i = 0; i < 10 && !pickup; i++)
        {
            Climb(4);
            pickup = GameObject.FindWithTag("Coins") ?? GameObject.FindWithTag("Bullet") ?? GameObject.FindWithTag("Lift");
        }
        Assert.True(pickup);
        // 13 more units leave the found pickup far enough below to be cleared.
        Climb(13);
        Assert.True(pickup == null);
    }

    [Fact]
    public void FallingBelowTheScreenEndsTheGameKeepsTheBestAndCountsDownToTheMenu()
    {
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        Do("play", "tap");
        // Coins set during play must be saved to preferences at game over.
        Gun.coins = 3;
        Over();
        int score = Fire.Score;
        Assert.True(score > 0);
        Assert.StartsWith("over", Status);
        Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(3, PlayerPrefs.GetInt("Coins"));
        // The skip option appears between 1.9 and 2.1 seconds after the game ends; three more
        // seconds return to the menu with the new best.
        Do("wait 1.9");
        Assert.Contains("skip=off", Status);
        Do("wait .2");
        Assert.Contains("skip=on", Status);
        Do("wait 3", "leaderboard");
        Assert.Contains("menu gun=Pistol ammo=12 score=0 coins=3 best=" + score, Status);
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: " + score, output.ToString());
    }

    [Fact]
    public void ContinuingTakes200CoinsAndPutsTheGunBackWithFullAmmo()
    {
        // The first continue costs 200 of the 250 coins and leaves 50; the second finds too few
        // coins and stays in the game-over state with 50 kept.
        PlayerPrefs.SetInt("Coins", 250);
        Program.Load();
        Do("play", "tap");
        Over();
        Do("coins");
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("play gun=Pistol ammo=6", Status);
        // Continuing places the gun at the camera's height.
        Assert.Equal(CameraTransform.position.y, ui.Gun.transform.position.y, 3);
        Do("tap");
        Over();
        Do("coins");
        Assert.StartsWith("over", Status);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ContinueByVideoShowsOnlyWhileAVideoIsReady()
    {
        Do("play", "tap");
        Over();
        // Without a ready video the option is off; after it becomes ready, a 0.1 second wait lets
        // the screen update before the video is shown and play resumes.
        Advertisement.ready = false;
        Do("video");
        Assert.Contains("video=off", Status);
        Advertisement.ready = true;
        Do("wait .1", "video");
        Assert.Contains("ad shown: rewardedVideo", output.ToString());
        Assert.StartsWith("play", Status);
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnInterstitialUntilResume()
    {
        Do("play", "tap", "pause");
        Vector3 at = ui.Gun.transform.position;
        // Pausing sets time to stand still, so one second later the gun's height has not changed.
        Do("wait 1");
        Assert.StartsWith("pause", Status);
        Assert.Equal(at.y, ui.Gun.transform.position.y);
        Assert.Contains("ad shown: video", output.ToString());
        Do("resume");
        Assert.StartsWith("play", Status);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BackToTheMenuAndPlayAgainLeavesTheFirstGameBehind()
    {
        Do("play", "pause", "menu");
        Assert.StartsWith("menu", Status);
        Do("play");
        Assert.Contains("play gun=Pistol ammo=6", Status);
        // FindWithTag returns the first active object tagged Gun, so this fails if the first
        // game's gun were still active in the scene.
        Assert.Equal(ui.Gun, GameObject.FindWithTag("Gun"));
    }

    [Fact]
    public void RateUsShowsAtTheFifthMenuAndMoreGamesOpensThePublisher()
    {
        // The private static counter survives between tests, so it is reset by reflection; only
        // the fifth load then shows the rate panel.
        typeof(UIScript).GetField("countRate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        for (int i = 1; i < 5; i++)
        {
            Program.Load();
            Assert.Contains("rate=off", Status);
        }
        Program.Load();
        Assert.Contains("rate=on", Status);
        Do("rate", "more");
        Assert.Contains("rate=off", Status);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Contains("open market://details?id=com.example.recoilgun", output.ToString());
        Assert.Contains("open market://search?q=pub:Example Games", output.ToString());
    }

    [Fact]
    public void ShareStartsTheChooserWithTheSendIntent()
    {
        Do("share");
        Assert.Contains("startActivity android.content.Intent{createChooser(android.content.Intent{setAction(android.intent.action.SEND), setType(text/plain), "
            + "putExtra(android.intent.extra.SUBJECT, Share App), putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=com.example.recoilgun)}, Share Via)}",
            output.ToString());
    }

    [Fact]
    public void EffectsDestroyThemselvesWhenTheyEnd()
    {
        Fire gun = ui.DummyGun.GetComponentInChildren<Fire>();
        GameObject smoke = UnityEngine.Object.Instantiate(gun.Smoke, Vector3.zero, Quaternion.identity);
        GameObject gained = UnityEngine.Object.Instantiate(gun.BulletGained, Vector3.zero, Quaternion.identity);
        Do("wait .4");
        // Both effects still exist after 0.4 seconds and are gone by 0.6.
        Assert.True(smoke && gained);
        Do("wait .2");
        Assert.False(smoke || gained);
    }

    [Fact]
    public void ThePreviewShowsTheProjectileUntilItsParticlesEndAndFilmsEachFrame()
    {
        // Old frame files are deleted first so the count checks only the 128 this preview run
        // writes.
        Array.ForEach(Directory.GetFiles(".", "FX*.png"), File.Delete);
        Program.Load(true);
        Do("space");
        Assert.Equal("projectile=on", Status);
        Do("wait 1.6");
        Assert.Equal("projectile=off", Status);
        Assert.Equal(128, Directory.GetFiles(".", "FX*.png").Length);
    }
}
