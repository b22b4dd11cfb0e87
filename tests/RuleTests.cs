/*
 * Drives the game through scripted commands and checks the rules for coins, firing, reviving, menu
 * ads and loading a saved run. Each test uses the base class helpers to start a run and send
 * command strings through Run. It then checks coins, visible panels, tagged objects, PlayerPrefs
 * and Time.timeScale.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void OfflineCoinsAndObstacleValuesAndDoubledObstacle()
    {
        Start("Desktop", false);
        StartRun();
        Run("touch Coin", "click Player Fire", "hit");
        // Offline, one coin pickup and one obstacle hit leave the total at 15.
        Assert.Equal(15, Coins);

        // The second run happens after going online and calling Program.Start again, and the Coins
        // label must show the same 35.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Program.Start();
        StartRun();
        Run("touch DoubleCoin", "click Player Fire", "hit");
        Assert.Equal(35, Coins);
        Assert.Equal("35", Text("Coins"));
    }

    [Fact]
    public void FireBlockedBeforeTheRunWhilePausedAndAfterGameOver()
    {
        // Before StartRun, neither clicking Fire nor tapping the screen may spawn a Bullet.
        Run("click Player Fire", "tap 100 100");
        Assert.Empty(Tagged("Bullet"));
        StartRun();
        Run("click UI PauseButton", "click Player Fire");
        Assert.Empty(Tagged("Bullet"));
        Run("click UI ResumeButton", "crash", "click Player Fire");
        Assert.Empty(Tagged("Bullet"));
    }

    [Fact]
    public void ReviveWithTooFewCoins()
    {
        StartRun();
        Run("touch Coin", "crash", "wait 2", "click Player SaveLifeButton");
        Assert.True(Shown("LowCoinAlertPanel") && Shown("GameOverPanel"));
        Assert.Equal(20, Coins);
        // A failed revive keeps the game stopped and leaves the 20 coins unspent.
        Assert.Equal(0, Time.timeScale);
        Run("click UI LowCoinAlertOkButton");
        Assert.False(Shown("LowCoinAlertPanel"));
    }

    [Fact]
    public void MenuWithNoAdLoadedAndOffline()
    {
        Start("Desktop", false);
        StartRun();
        // Output captures the log so the test can check that no interstitial ad was shown.
        string output = Output(() => Run("online", "click UI MainMenuButton"));
        Assert.DoesNotContain("[ad] interstitial shown", output);
        Assert.True(Shown("StartPanel"));
        Assert.Equal("NO", PlayerPrefs.GetString("loadGameAvailable"));

        StartRun();
        output = Output(() => Run("click UI PauseButton", "offline", "click UI MainMenuButton"));
        Assert.DoesNotContain("[ad] interstitial shown", output);
        Assert.True(Shown("StartPanel"));
        // Leaving for the menu from pause, even offline, must restore time scale 1 and clear
        // Paused.
        Assert.Equal(1, Time.timeScale);
        Assert.False(UIGameControllerScript.Paused);
    }

    [Fact]
    public void RunSavedAtGameOverLoadsIntoGameOver()
    {
        StartRun();
        Run("touch pipeInstantiate", "crash", "wait 2", "click UI MainMenuButton");
        // Leaving for the menu after a crash marks the save as coming from game over.
        Assert.Equal("YES", PlayerPrefs.GetString("loadFromGameOver"));
        Assert.Equal(1, Time.timeScale);
        Run("click UI LoadGame", "wait 8");
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("PlayModePanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RewardedCoinsKeptAfterAPickup()
    {
        Run("click Player WatchVideoButtonAtStart");
        StartRun();
        Run("touch Coin");
        // Coins from the start-screen video stay after a later pickup.
        Assert.Equal(1020, Coins);
        Assert.Equal("1020", Text("Coins"));
    }
}
