/*
 * Drives the HUD of the level scene through scripted clicks and waits, and checks which panels are
 * shown, the texts they carry, the game's time scale and the stored player preferences. Each test
 * starts a scene with Play.Start, then alternates Play.Run command strings with assertions, so the
 * results depend on how long each wait lets the game run. Time.timeScale is set back to 1 by hand
 * after the panels that freeze it, because the later steps need the game clock moving.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    [Fact]
    public void TheTaskTimerCountsDownAndSkippingCostsTenCashAboveTen()
    {
        Play.Start("Level", "TotalCash", "20");
        Play.Run("click UIManager TaskTimerShow", "wait 0.1");
        Assert.True(Play.Shown("taskTimerPanel"));
        // Within 0.1 seconds of showing, the timer text reads between 4 and 9 seconds left; ten
        // seconds later the task is done and the vehicle controls are back.
        Assert.Matches("^00h:00m:0[4-9]s$", Play.Get<Text>("eachTaskTimer_txt").text);
        Assert.Equal("Hi,\n Car Painting Start", Play.Get<Text>("msgTaskDoing").text);
        Assert.False(Play.Shown("VehicleControlsPanel"));
        Play.Run("wait 10");
        Assert.False(Play.Shown("taskTimerPanel"));
        Assert.Equal("Task Completed!", Play.Get<Text>("msgTaskDoing").text);
        Assert.True(Play.Shown("VehicleControlsPanel"));

        // With 20 cash the skip closes the timer and leaves 10; the second skip, starting from 10,
        // leaves the panel open and the cash still at 10.
        Play.Run("click UIManager TaskTimerShow", "click UIManager SkipToContinueClick", "wait 0.1");
        Assert.False(Play.Shown("taskTimerPanel"));
        Assert.Equal(10, Constants.GetTotalCash());
        Play.Run("click UIManager TaskTimerShow", "click UIManager SkipToContinueClick", "wait 0.1");
        Assert.True(Play.Shown("taskTimerPanel"));
        Assert.Equal(10, Constants.GetTotalCash());
    }

    [Fact]
    public void ThePanelsOfTheHudShowAndFreezeTheGame()
    {
        Play.Start("Level");
        Play.Run("click UIManager GameOver");
        Assert.True(Play.Shown("gameOver"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UIManager.isPlayerDieOnce);
        Time.timeScale = 1;
        // A second GameOver leaves the scale at the 1 set above, so only the first call freezes
        // the game.
        Play.Run("click UIManager GameOver");
        Assert.Equal(1f, Time.timeScale);

        Play.Run("click UIManager LevelComplete");
        Assert.True(Play.Shown("levelComplete"));
        Assert.Equal(0f, Time.timeScale);
        Time.timeScale = 1;
        Play.Run("click UIManager GamePause");
        Assert.True(Play.Shown("pause"));
        Assert.False(Play.Shown("mainCam"));
        Assert.Equal(0f, Time.timeScale);
        Time.timeScale = 1;

        Play.Run("click UIManager VideoPopUpDelay", "wait 3.5");
        Assert.False(Play.Shown("crashPopUp"));
        // VideoPopUpDelay shows the crash pop-up after more than 3.5 and at most 4.5 seconds.
        Play.Run("wait 1");
        Assert.True(Play.Shown("crashPopUp"));
        Assert.False(Play.Shown("vehiclesBtn"));
        Play.Find("crashPopUp").SetActive(false);
        Play.Run("click UIManager DelayPopUpShow WatchVideoPopUpShow 2", "wait 2.5");
        Assert.True(Play.Shown("crashPopUp"));
    }

    [Fact]
    public void TheControlsPopUpShowsOnceAndStoresTheChoice()
    {
        Play.Start("Level");
        GameObject popUp = Play.Find("controlSettings(Clone)");
        // The controls pop-up is a clone placed under UIManager; picking steering stores
        // "buttons", and after a restart no clone is made again.
        Assert.Same(Play.Find("UIManager").transform, popUp.transform.parent);
        Play.Run("click controlSettings(Clone) ControlSelection tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
        Assert.False(popUp.activeSelf);
        Play.Run("click controlSettings(Clone) ControlSelection steering");
        Assert.Equal("buttons", PlayerPrefs.GetString("VehicleControl"));
        Play.Run("click LevelManager RestartButton", "wait 0.1");
        Assert.DoesNotContain(Host.Objects, g => g.name == "controlSettings(Clone)");
    }

    [Fact]
    public void RateUsCountsStartsAndYesStopsLaterPopUps()
    {
        Play.Start("Level");
        Play.Run("click LevelManager RestartButton", "wait 0.1");
        // One start plus one restart count two.
        Assert.Equal(2, PlayerPrefs.GetInt("rate_us_popUp"));
        Play.Run("set LevelManager LevelManager levelObjNo 2");
        foreach (string answer in new[] { "Rateus_No", "Rateus_Later", "Rateus_Yes" })
        {
            Play.Run("click LevelManager LevelComplete");
            Assert.True(Play.Shown("Rate_us"));
            Play.Run("click UIManager " + answer);
            Assert.False(Play.Shown("Rate_us"));
        }
        // Yes stores status 1, after which a completed level shows no rate-us pop-up.
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_status"));
        Play.Run("click LevelManager LevelComplete");
        Assert.False(Play.Shown("Rate_us"));
    }
}
