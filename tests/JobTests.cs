/*
 * Each fact starts from the base constructor's fresh desktop, online scene and drives one feature
 * with commands: click an object's method, wait seconds, touch a tag, tap, swipe, hit, crash or
 * offline. It then checks active objects, texts, sound flags, saved preferences, the time scale
 * and the console log. Some facts call Program.Start or Start again part way through to see what
 * startup reads from preferences or device settings.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, in its order.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartScreen()
    {
        // These preferences are written before the second Program.Start so that startup reads
        // them; Output captures only that start's log.
        PlayerPrefs.SetInt("TotalCoins", 70);
        PlayerPrefs.SetInt("BestDistance", 12);
        PlayerPrefs.SetString("loadGameAvailable", "YES");
        string output = Output(Program.Start);
        Assert.Contains("[ad] banner shown at Bottom", output);
        Assert.Contains("HandleInterstitialLoaded", output);
        Assert.True(Shown("StartPanel") && Shown("Hints") && Shown("LoadGameButton") && Shown("WatchVideoBtnAtStart"));
        foreach (string panel in new[] { "PlayModePanel", "GameOverPanel", "PausedPanel", "Loading", "LowCoinAlertPanel", "loadingPanelAtStart" })
        {
            Assert.False(Shown(panel), panel);
        }
        Assert.Equal("70", Text("StartPanelCoins"));
        Assert.Equal("12", Text("StartPanelBestDistance"));

        // Restarting offline must remove the banner, skip the interstitial load and hide both
        // online-only buttons.
        output = Output(() => Start("Desktop", false));
        Assert.Contains("[ad] banner removed", output);
        Assert.DoesNotContain("banner shown", output);
        Assert.DoesNotContain("HandleInterstitialLoaded", output);
        Assert.False(Shown("WatchVideoBtnAtStart") || Shown("LoadGameButton"));
    }

    [Fact]
    public void ControlScheme()
    {
        Assert.Equal("swipe", PlayerPrefs.GetString("ControlSelected"));
        Assert.False(Shown("ButtonControlPanel"));
        // The device model alone switches the default scheme from swipe to button.
        Start("iPad7,3", true);
        Assert.Equal("button", PlayerPrefs.GetString("ControlSelected"));
        Assert.False(UIGameControllerScript.swipeControlEnabled);

        Run("click UI ControlsButton");
        Assert.True(Shown("ControlPanel"));
        Run("click UI SwipeControlButton");
        Assert.False(Shown("ControlPanel") || Shown("ButtonControlPanel"));
        Run("click UI ButtonControlButton");
        // Program.Start runs again on the same preference file, so the button panel shows that the
        // choice was saved and read back.
        Program.Start();
        Assert.True(Shown("ButtonControlPanel"));

        Run("click Player SwipeControlButton");
        Assert.True(UIGameControllerScript.swipeControlEnabled);
        Assert.Equal("swipe", PlayerPrefs.GetString("ControlSelected"));
        Assert.False(Shown("StartPanel") || Shown("ButtonControlPanel"));
    }

    [Fact]
    public void StartARun()
    {
        PlayerPrefs.SetString("loadGameAvailable", "YES");
        Run("click Player StartButtonAction");
        // The flag is set to YES beforehand so that the test can see that starting a run clears
        // it.
        Assert.Equal("NO", PlayerPrefs.GetString("loadGameAvailable"));
        Assert.True(Playing("Music"));
        Assert.False(Shown("StartPanel"));
        // The waits of 5.9 and 6.1 seconds bracket the delay before the play panel appears.
        Run("wait 5.9");
        Assert.False(Shown("PlayModePanel"));
        Run("wait 0.2");
        Assert.True(Shown("PlayModePanel") && Shown("PlayerRenderer") && Shown("TapToFireText"));
    }

    [Fact]
    public void RunForward()
    {
        StartRun();
        float z = PlayerZ;
        Assert.Equal("4", Text("Distance"));
        // Ten seconds move the player about 400 units toward negative z, which matches moveSpeed
        // 40 in EndlessPipe. The distance text rises from 4 to 44, one for every 10 units.
        Run("wait 10");
        Assert.Equal("44", Text("Distance"));
        Assert.InRange(z - PlayerZ, 399f, 401f);

        // The reference is kept across the waits. The color is still default 25.9 seconds into the
        // run, red by 26.1 and green 20 seconds later.
        ParticleSystem particles = Player.ps;
        Run("wait 8.9");
        Assert.Equal(default(Color), particles.startColor);
        Run("wait 0.2");
        Assert.Equal(Color.red, particles.startColor);
        Run("wait 20");
        Assert.Equal(Color.green, particles.startColor);
    }

    [Fact]
    public void SteerByButtons()
    {
        Run("click UI ButtonControlButton");
        float pipe = Angle("Pipe"), wheel = Angle("Wheel");
        Run("click UI RightButtonPressed");
        Assert.True(UIGameControllerScript.turnRight);
        Run("wait 1", "click UI RightButtonReleased");
        Assert.False(UIGameControllerScript.turnRight);
        // One second of the right button turns the pipe about -90 degrees and the wheel about +90.
        // Turned handles the wrap at 360.
        Assert.InRange(Turned(pipe, Angle("Pipe")), -92f, -89f);
        Assert.InRange(Turned(wheel, Angle("Wheel")), 90f, 94f);

        pipe = Angle("Pipe");
        wheel = Angle("Wheel");
        Run("click UI LeftButtonPressed");
        Assert.True(UIGameControllerScript.turnLeft);
        Run("wait 1", "click UI LeftButtonReleased");
        // Left turns the pipe the other way by the same amount, but the wheel turns only about -30
        // degrees.
        Assert.InRange(Turned(pipe, Angle("Pipe")), 89f, 92f);
        Assert.InRange(Turned(wheel, Angle("Wheel")), -31f, -29f);

        pipe = Angle("Pipe");
        Run("wait 1");
        // With no button held, the pipe angle must not change at all.
        Assert.Equal(pipe, Angle("Pipe"));
    }

    [Fact]
    public void SteerAndFireBySwipe()
    {
        // The first two swipes differ only in the direction along x, and they set right and then
        // left. Each flag clears within 0.25 seconds. The third swipe is mostly vertical and sets
        // neither.
        Run("swipe 100 100 200 130");
        Assert.True(UIGameControllerScript.turnRight);
        Run("wait 0.25");
        Assert.False(UIGameControllerScript.turnRight);
        Run("swipe 200 100 100 130");
        Assert.True(UIGameControllerScript.turnLeft);
        Run("wait 0.25", "swipe 100 100 130 200");
        Assert.False(UIGameControllerScript.turnLeft || UIGameControllerScript.turnRight);

        StartRun();
        // A tap during a run fires a single bullet.
        Run("tap 100 100");
        Assert.Single(Tagged("Bullet"));
    }

    [Fact]
    public void Fire()
    {
        StartRun();
        Assert.True(Shown("TapToFireText"));
        Run("click Player Fire");
        Assert.False(Shown("TapToFireText"));
        Vector3 velocity = Assert.Single(Tagged("Bullet")).GetComponent<Rigidbody>().velocity;
        // The bullet travels 100 units per second toward negative z, the way the player runs, with
        // no sideways speed.
        Assert.InRange(velocity.z, -100.01f, -99.99f);
        Assert.InRange(velocity.x, -0.01f, 0.01f);
        Assert.True(Playing("FireSound"));
    }

    [Fact]
    public void ShootAnObstacle()
    {
        StartRun();
        // The hit removes both the obstacle and the bullet and pays 10 coins, shown in both the
        // saved total and the text.
        Run("click Player Fire", "hit");
        Assert.False(Shown("Obstacle"));
        Assert.Empty(Tagged("Bullet"));
        Assert.True(Playing("ExplosionSound"));
        Assert.Equal(10, Coins);
        Assert.Equal("10", Text("Coins"));
    }

    [Fact]
    public void CollectCoins()
    {
        StartRun();
        int total = 0;
        // Every touch pays twice the listed value, so the running totals are 20, 60, 84, 114 and
        // 142. Each collected coin must also disappear.
        foreach ((string tag, int value) in new[] { ("Coin", 10), ("WhiteCoin", 20), ("MagentaCoin", 12), ("RedCoin", 15), ("BlueCoin", 14) })
        {
            Run("touch " + tag);
            total += 2 * value;
            Assert.Equal(total, Coins);
            Assert.Equal(total.ToString(), Text("Coins"));
            Assert.False(Shown(tag), tag);
        }
        Assert.True(Playing("CoinSound"));
    }

    [Fact]
    public void DoubleCoinPowerUp()
    {
        StartRun();
        Run("touch DoubleCoin");
        Assert.True(Shown("DoubleCoinParticle"));
        // With the power-up, one Coin pays 40 instead of the 20 seen in CollectCoins. After the
        // power-up wears off within 11 seconds, the next Coin pays 20 again, bringing the total to
        // 60.
        Run("touch Coin");
        Assert.Equal(40, Coins);
        Run("wait 11");
        Assert.False(Shown("DoubleCoinParticle"));
        Run("touch Coin");
        Assert.Equal(60, Coins);
    }

    [Fact]
    public void EndlessPipe()
    {
        StartRun();
        for (int i = 0; i < 4; i++)
        {
            // Four trigger touches keep the speed at 40, and the fifth raises it to 45.
            Run("touch pipeInstantiate");
        }
        Assert.Equal(40, Player.moveSpeed);
        Run("touch pipeInstantiate");
        Assert.Equal(45, Player.moveSpeed);
        Assert.Equal(5, Tagged("Pipe").Length);
        // Five pipes remain, and the first cloned pipe has been removed.
        Assert.DoesNotContain(Tagged("Pipe"), pipe => pipe.name == "Pipe0(Clone)");
        // Tags are found oldest first, so index 4 is the newest trigger; it must lie about 705
        // units ahead of the player.
        GameObject trigger = Tagged("pipeInstantiate")[4];
        Assert.Equal("PipeTrigger(Clone)", trigger.name);
        Assert.InRange(trigger.transform.position.z, PlayerZ - 706, PlayerZ - 704);
        Assert.Equal(5, Tagged("pipeInstantiate").Length);

        Run("touch pipeDestroyer");
        // The touch removes every object tagged pipeDestroyer.
        Assert.Empty(Tagged("pipeDestroyer"));
    }

    [Fact]
    public void Shield()
    {
        StartRun();
        // Hitting an obstacle with no shield shows none. The shield appears between 19.9 and 20.1
        // seconds later. After one more obstacle touch the run goes on, and a further touch leads
        // to game over.
        Run("touch obstacleCollider");
        Assert.False(Shown("Shield"));
        Run("wait 19.9");
        Assert.False(Shown("Shield"));
        Run("wait 0.2");
        Assert.True(Shown("Shield"));
        Run("touch obstacleCollider", "wait 2");
        Assert.False(Shown("GameOverPanel"));
        Run("touch obstacleCollider", "wait 2");
        Assert.True(Shown("GameOverPanel"));

        // The game restarts inside the same test to check that a crash alone ends the run within 2
        // seconds.
        Start("Desktop", true);
        StartRun();
        Run("crash", "wait 2");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void GameOver()
    {
        PlayerPrefs.SetInt("BestDistance", 3);
        StartRun();
        Run("touch Coin", "click UI RightButtonPressed", "crash");
        // The crash releases the held turn, and the panel appears between 0.9 and 1.1 seconds
        // later.
        Assert.False(UIGameControllerScript.turnRight);
        Run("wait 0.9");
        Assert.False(Shown("GameOverPanel"));
        Run("wait 0.2");
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal("20", Text("TotalScoreValueGameOverPanel"));
        // The stored best of 3 rises to this run's distance of 4, and the game freezes with
        // timeScale 0.
        Assert.Equal(4, PlayerPrefs.GetInt("BestDistance"));
        Assert.Equal(0, Time.timeScale);

        // A stored best of 9, higher than the run's distance, must be left unchanged.
        PlayerPrefs.SetInt("BestDistance", 9);
        Run("click UI MainMenuButton");
        StartRun();
        Run("crash", "wait 2");
        Assert.Equal(9, PlayerPrefs.GetInt("BestDistance"));
    }

    [Fact]
    public void ReviveForCoins()
    {
        PlayerPrefs.SetInt("TotalCoins", 600);
        // The coins are set before a restart so that startup reads 600.
        Program.Start();
        StartRun();
        Run("touch obstacleCollider", "crash", "wait 2");
        float z = PlayerZ;
        // Reviving costs 500 of the 600 coins, resumes time, moves the player 19 to 20 units on
        // and shows the shield.
        Run("click Player SaveLifeButton");
        Assert.Equal(100, Coins);
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(PlayerZ - z, 19f, 20f);
        Assert.True(Shown("Shield") && Shown("PlayModePanel"));
        Assert.False(Shown("GameOverPanel"));

        // After reviving, two obstacle touches and a crash still show no game over 1.2 seconds
        // later. Only a second crash brings the panel back within 1.1 seconds.
        Run("wait 2", "touch obstacleCollider", "touch obstacleCollider", "crash", "wait 1.2");
        Assert.False(Shown("GameOverPanel"));
        Run("crash", "wait 1.1");
        Assert.True(Shown("GameOverPanel"));
    }

    [Fact]
    public void RewardedVideoAtStart()
    {
        Assert.True(Shown("WatchVideoBtnAtStart"));
        // The video pays 1000 coins and updates the start screen. The button stays visible until
        // the network drops.
        Run("click Player WatchVideoButtonAtStart");
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", Text("StartPanelCoins"));
        Assert.True(Shown("WatchVideoBtnAtStart"));
        Run("offline");
        Assert.False(Shown("WatchVideoBtnAtStart"));
    }

    [Fact]
    public void PauseAndResume()
    {
        StartRun();
        Run("click UI PauseButton");
        Assert.True(UIGameControllerScript.Paused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausedPanel"));
        Assert.False(Shown("PlayModePanel"));
        float z = PlayerZ;
        Run("wait 1");
        // With timeScale 0 the player must not move at all during the wait.
        Assert.Equal(z, PlayerZ);

        Run("click UI ResumeButton");
        Assert.False(UIGameControllerScript.Paused);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("PlayModePanel"));
        Assert.False(Shown("PausedPanel"));
        Run("wait 1");
        // After resuming, one second moves the player about 40 units again.
        Assert.InRange(z - PlayerZ, 39f, 42f);
    }

    [Fact]
    public void Sound()
    {
        // The OFF setting is saved, and the off image shows.
        Run("click UI SoundButtonClick");
        Assert.Equal("OFF", PlayerPrefs.GetString("Sound"));
        Assert.True(Shown("SoundButtonOffImage"));

        StartRun();
        Run("touch Coin", "click Player Fire", "hit");
        // Coins are still paid (20 for the Coin plus 10 for the hit), but no source plays.
        Assert.Equal(30, Coins);
        Assert.False(Playing("Music") || Playing("CoinSound") || Playing("FireSound") || Playing("ExplosionSound"));

        Run("click UI SoundButtonClick");
        Assert.Equal("ON", PlayerPrefs.GetString("Sound"));
        Assert.False(Shown("SoundButtonOffImage"));
    }

    [Fact]
    public void BackToTheMenu()
    {
        StartRun();
        Run("touch pipeInstantiate", "click UI PauseButton");
        // Going to the menu mid-run shows an interstitial and saves the run: speed 40, a distance
        // between 4 and 4.2 and both flags.
        string output = Output(() => Run("click UI MainMenuButton"));
        Assert.Contains("[ad] interstitial shown", output);
        Assert.Equal("YES", PlayerPrefs.GetString("loadGameAvailable"));
        Assert.Equal(40, PlayerPrefs.GetFloat("lastSpeed"));
        Assert.InRange(PlayerPrefs.GetFloat("lastdistance"), 4f, 4.2f);
        Assert.Equal("NO", PlayerPrefs.GetString("loadFromGameOver"));
        Assert.True(Shown("StartPanel") && Shown("LoadGameButton"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LoadASavedRun()
    {
        StartRun();
        for (int i = 0; i < 5; i++)
        {
            Run("touch pipeInstantiate");
        }
        // The five triggers raise the speed to 45 before the run is saved and then loaded.
        Run("wait 20", "click UI MainMenuButton", "click UI LoadGame");
        float saved = PlayerPrefs.GetFloat("lastdistance");
        Assert.True(Playing("Music"));
        Assert.False(Shown("StartPanel"));
        Run("wait 6.1", "touch Coin", "touch obstacleCollider");
        // Right after loading, the Coin touch pays nothing and the obstacle touch shows the
        // shield. The distance text starts below the saved value.
        Assert.Equal(0, Coins);
        Assert.True(Shown("Shield"));
        Assert.True(float.Parse(Text("Distance")) < saved);

        Run("wait 1");
        // Within a second the distance climbs back to between the saved value and 10 above it, and
        // the player runs at the saved speed of 45.
        Assert.InRange(float.Parse(Text("Distance")), saved, saved + 10);
        Assert.Equal(45, Player.moveSpeed);
        float z = PlayerZ;
        Run("wait 1");
        Assert.InRange(z - PlayerZ, 44f, 47f);
    }

    [Fact]
    public void ExitPrompt()
    {
        Run("click UI ExitMeth");
        Assert.True(Shown("ExitAlertPanel"));
        Run("click UI NoMeth");
        Assert.False(Shown("ExitAlertPanel"));
        Run("click UI YesMeth");
        // Program.Quit is static, so it is cleared here to keep later tests from seeing it set.
        Assert.True(Program.Quit);
        Program.Quit = false;
    }

    [Fact]
    public void MovingObstacles()
    {
        // These checks run before any run starts. The Ant moves about 5 units per second toward
        // positive z. The first Fireball appears between 4.9 and 5.1 seconds after the scene
        // loads, and a second one appears 5 seconds later.
        float z = GameObject.Find("Ant").transform.position.z;
        Run("wait 1");
        Assert.InRange(GameObject.Find("Ant").transform.position.z - z, 4.9f, 5.2f);
        Run("wait 3.9");
        Assert.Empty(Tagged("Fireball"));
        Run("wait 0.2");
        Assert.Single(Tagged("Fireball"));
        Run("wait 5");
        Assert.Equal(2, Tagged("Fireball").Length);
    }
}
