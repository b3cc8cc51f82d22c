/*
 * Plays the level scene through checkpoint entries, kills, hits, clicks and waits, and checks the
 * mission state that LevelManager exposes, the HUD it drives and the prefs it stores. Each test
 * starts the level, feeds Play.Run command strings and asserts between them; pairs of waits
 * bracket when something must happen, so a changed delay or timer shows up as a failing pair of
 * asserts. The State helper reads the level state through the static LevelManager._levelManager,
 * so it reads whichever manager that static holds at the time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static LevelManager.LevelState State => LevelManager._levelManager.levelState;

    [Fact]
    public void LevelStartPutsThePlayerOnASpawnPointWithTheHudFilled()
    {
        Play.Start("Level");
        // Five spawn points, PlayerPos0 to PlayerPos4; the player must stand exactly on one of
        // them.
        Vector3[] spawns = Enumerable.Range(0, 5).Select(i => Play.Find("PlayerPos" + i).transform.position).ToArray();
        Assert.Contains(Play.Find("Player").transform.position, spawns);
        Assert.Equal("100", Play.Get<Text>("healthTxt").text);
        Assert.Equal("0", Play.Get<Text>("killsTxt").text);
        Assert.Equal("0", Play.Get<Text>("cashTxt").text);
        Assert.True(Play.Shown("GamePlayPanel"));
        Assert.False(Play.Shown("pausePanel") || Play.Shown("gameOverObj") || Play.Shown("okbutton") || Play.Shown("removeAdsPanel"));
    }

    [Fact]
    public void EnteringACheckpointTypesTheObjectiveAndDoneStartsItsTimer()
    {
        Play.Start("Level");
        Play.Run("enter Rampage4 Vehicle");
        // Only the player's entry opens the objective; a vehicle entering Rampage4 does nothing.
        Assert.False(Play.Shown("ObjectivePanel"));
        Play.Run("enter Rampage4 Player");
        Assert.False(Play.Get<BoxCollider>("Rampage4").enabled);
        Assert.True(Play.Shown("ObjectivePanel"));
        Assert.False(Play.Shown("okbutton"));
        Play.Run("wait 1");
        Assert.Equal("Objective 4", Play.Get<Text>("LevelObjtxt").text);
        // The OK button appears only once the objective text is in place, within a second.
        Assert.True(Play.Shown("okbutton"));
        Play.Run("click LevelManager Done", "wait 0.5");
        Assert.False(Play.Shown("ObjectivePanel"));
        Assert.True(Play.Shown("time_UI"));
        // The timer text drops whole seconds: Rampage4 reads 119 half a second after Done, and
        // Rampage6 reads 59 at the same point.
        Assert.Equal("119", Play.Get<Text>("timerText").text);

        Play.Run("enter Rampage6 Player", "wait 1", "click LevelManager Done", "wait 0.5");
        Assert.Equal("59", Play.Get<Text>("timerText").text);
    }

    [Fact]
    public void AKillObjectiveCompletesWithRewardAndRateUs()
    {
        Play.Start("Level");
        Play.Run("enter Rampage2 Player", "wait 1", "click LevelManager Done", "set Player PlayerDamage playerHealth 40");
        // Four kills meet Rampage2's target; the complete panel appears after more than 1.5 and at
        // most 2.5 seconds.
        Play.Run("set LevelManager LevelManager GangsterKillCounter 4", "wait 1.5");
        Assert.False(Play.Shown("levelCompleteObj"));
        Play.Run("wait 1");
        Assert.True(Play.Shown("levelCompleteObj"));
        // Completion pays 1000 cash, restores health from 40 to 100 and turns the checkpoint's
        // collider back on.
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.Equal(100f, Play.Get<PlayerDamage>("Player").playerHealth);
        Assert.True(Play.Get<BoxCollider>("Rampage2").enabled);
        Assert.True(Play.Shown("Rate_us"));
        Play.Run("click LevelManager LevelCompleteOKButton");
        Assert.False(Play.Shown("levelCompleteObj"));
        Assert.True(Play.Shown("GamePlayPanel"));
        Assert.Equal(LevelManager.LevelState.Default, State);

        // Entering another checkpoint afterwards starts a fresh objective that is still not
        // complete three seconds later.
        Play.Run("enter Rampage4 Player", "wait 3");
        Assert.Equal(LevelManager.LevelState.Start, State);
        Assert.False(Play.Shown("levelCompleteObj"));
    }

    [Fact]
    public void KillTargetsDependOnTheObjective()
    {
        Play.Start("Level");
        Play.Run("enter Rampage1 Player", "wait 1", "click LevelManager Done", "set LevelManager LevelManager GangsterKillCounter 2", "wait 3");
        // Two kills keep Rampage1 in the fight with the counter showing 2; the third completes it,
        // without the rate-us pop-up that Rampage2 showed.
        Assert.Equal(LevelManager.LevelState.GangsterFight, State);
        Assert.True(Play.Shown("rampageKillImg"));
        Assert.Equal("2", Play.Get<Text>("rmpgKillTxt").text);
        Play.Run("set LevelManager LevelManager GangsterKillCounter 3", "wait 3");
        Assert.True(Play.Shown("levelCompleteObj"));
        Assert.False(Play.Shown("Rate_us"));

        Play.Run("click LevelManager LevelCompleteOKButton", "enter Rampage3 Player", "wait 1", "click LevelManager Done");
        Play.Run("set LevelManager LevelManager GangsterKillCounter 4", "wait 3");
        Assert.Equal(LevelManager.LevelState.GangsterFight, State);
        // Rampage3 needs the pickup as well as four kills before it completes.
        Play.Run("set GameControl GameControl IsPickup true", "wait 3");
        Assert.Equal(LevelManager.LevelState.Complete, State);

        Play.Run("click LevelManager LevelCompleteOKButton", "enter Rampage5 Player", "wait 1", "click LevelManager Done");
        Play.Run("set LevelManager LevelManager GangsterKillCounter 3", "wait 0.1");
        // On Rampage5 three kills move the HUD from the first wave marker to the second.
        Assert.True(Play.Shown("wave_no_2"));
        Assert.False(Play.Shown("wave_no_1"));
    }

    [Fact]
    public void TimedDrivesCompleteByVehicleAndFailOnceWhenTimeRunsOut()
    {
        Play.Start("Level");
        Play.Run("enter Rampage6 Player", "wait 1", "click LevelManager Done", "enter goal Vehicle", "wait 3");
        // A vehicle at the goal is not enough; completion waits for playerState CarDrive.
        Assert.Equal(LevelManager.LevelState.Start, State);
        Play.Run("set LevelManager LevelManager playerState CarDrive", "wait 3");
        Assert.True(Play.Shown("levelCompleteObj"));

        Play.Run("click LevelManager LevelCompleteOKButton", "enter Rampage4 Player", "wait 1", "click LevelManager Done", "wait 121");
        // 121 seconds outlast Rampage4's timer, so the state is Failed before the game-over panel
        // appears within two more seconds.
        Assert.Equal(LevelManager.LevelState.Failed, State);
        Play.Run("wait 2");
        Assert.True(Play.Shown("timerGameOverObj"));
        Play.Find("timerGameOverObj").SetActive(false);
        Play.Run("click LevelManager GameOverOKButton", "wait 3");
        // The test hides the panel itself and checks that it is not shown again after OK, so the
        // failure is reported once.
        Assert.False(Play.Shown("timerGameOverObj"));
        Assert.Equal(LevelManager.LevelState.Default, State);
    }

    [Fact]
    public void ThreeCivilianHitsWhileDrivingFailTheMission()
    {
        Play.Start("Level");
        Play.Run("enter checkPoint Player", "wait 1", "click LevelManager Done", "set LevelManager LevelManager civilianCounter 3", "wait 4");
        Assert.False(Play.Shown("gameOverObj"));
        Play.Run("set LevelManager LevelManager playerState CarDrive", "wait 2.5");
        // Three civilian hits fail the mission only while driving: no game over in 4 seconds on
        // foot, then it appears after more than 2.5 and at most 3.5 seconds of CarDrive.
        Assert.False(Play.Shown("gameOverObj"));
        Play.Run("wait 1");
        Assert.True(Play.Shown("gameOverObj"));
        // The failure shows no level points, keeps the checkpoint usable, and OK returns the state
        // to Default.
        Assert.False(Play.Shown("LevelPoints") || Play.Shown("points0"));
        Assert.True(Play.Get<BoxCollider>("checkPoint").enabled);
        Play.Run("click LevelManager GameOverOKButton");
        Assert.False(Play.Shown("gameOverObj"));
        Assert.False(Play.Shown("missionTarget0"));
        Assert.Equal(LevelManager.LevelState.Default, State);

        Play.Run("enter checkPoint Player", "wait 1", "click LevelManager Done", "set LevelManager LevelManager civilianCounter 3", "wait 4");
        // The same checkpoint can be taken again and failed again.
        Assert.True(Play.Shown("gameOverObj"));
    }

    [Fact]
    public void ALevelWithoutSoundStartsAndFailsMissions()
    {
        Play.Start("Level");
        // The Silent scene runs the build of scene 1 and then passes the SoundController it made
        // to Host.Prefab; the level must still run missions and fail them.
        System.Action level = Host.Scenes[1].build;
        Host.Scenes.Add(("Silent", () => { level(); Host.Prefab(Play.Find("SoundController")); }));
        Host.Load("Silent");
        Play.Run("enter checkPoint Player", "wait 1", "click LevelManager Done");
        Assert.False(Play.Shown("ObjectivePanel"));
        Play.Run("set LevelManager LevelManager civilianCounter 3", "set LevelManager LevelManager playerState CarDrive", "wait 4");
        Assert.True(Play.Shown("gameOverObj"));
    }

    [Fact]
    public void EnemyHitsKillThePlayerAndTheOkButtonRevives()
    {
        Play.Start("Level");
        PlayerDamage player = Play.Get<PlayerDamage>("Player");
        Play.Run("set Player PlayerDamage playerHealth 2", "hit Enemy Vehicle", "hit Enemy Player");
        // A hit on the vehicle does not hurt the player; a hit on the player takes 1 health, so 2
        // becomes 1 and the next hit kills.
        Assert.Equal(1f, player.playerHealth);
        Assert.False(Play.Shown("playerKilledObj"));
        Play.Run("hit Enemy Player");
        Assert.True(player.isDied);
        Assert.True(Play.Shown("playerKilledObj"));
        // The animator's Player integer is 1 while dead and back to 0 after revival.
        Assert.Equal(1, player.anim.GetInteger("Player"));
        Play.Run("click LevelManager PlayerGameOverOkButton", "wait 0.5");
        Assert.True(Play.Shown("playerKilledObj"));
        Play.Run("wait 0.7");
        // Revival follows OK after more than 0.5 and at most 1.2 seconds, restoring 100 health.
        Assert.False(Play.Shown("playerKilledObj"));
        Assert.False(player.isDied);
        Assert.Equal(100f, player.playerHealth);
        Assert.Equal(0, player.anim.GetInteger("Player"));
    }

    [Fact]
    public void CivilianHitsInFreeRoamSendPoliceThatAGangsterFightRemoves()
    {
        Play.Start("Level");
        Play.Run("set LevelManager LevelManager civilianCounter 3", "wait 0.1");
        // Three civilian hits in free roam spawn exactly one police clone, tagged Human; its HUD
        // icon is gone within 3.1 seconds, and entering a gangster checkpoint destroys the clone.
        GameObject police = Assert.Single(Host.Objects, g => g.name == "Police(Clone)");
        Assert.Equal("Human", police.tag);
        Assert.True(Play.Shown("policeActiveImg"));
        Play.Run("wait 3");
        Assert.False(Play.Shown("policeActiveImg"));
        Play.Run("enter Rampage1 Player", "wait 0.1");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Police(Clone)");
    }

    [Fact]
    public void TheRemoveAdsPromptFreezesTheVehicleUntilAnswered()
    {
        Play.Start("Level");
        Rigidbody vehicle = Play.Get<Rigidbody>("Vehicle");
        // The prompt appears after more than 239 and at most 241 seconds and makes the tempVehicle
        // kinematic until it is answered; after Yes the count starts over.
        Play.Run("set LevelManager LevelManager tempVehicle Vehicle", "wait 239");
        Assert.False(Play.Shown("removeAdsPanel"));
        Play.Run("wait 2");
        Assert.True(Play.Shown("removeAdsPanel"));
        Assert.True(vehicle.isKinematic);
        Play.Run("click LevelManager RemoveAdsYes");
        Assert.False(Play.Shown("removeAdsPanel"));
        Assert.False(vehicle.isKinematic);
        Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
        Play.Run("wait 239");
        Assert.False(Play.Shown("removeAdsPanel"));
        Play.Run("wait 2", "click LevelManager RemoveAdsNo");
        Assert.False(Play.Shown("removeAdsPanel"));
        Assert.False(vehicle.isKinematic);
    }

    [Fact]
    public void TheRemoveAdsCountdownRunsOnlyInFreeRoamWhileAdsAreOn()
    {
        Play.Start("Level", "RemoveAds", "true");
        // The RemoveAds pref set to true stops the countdown; so does a running mission, until the
        // state returns to Default.
        Play.Run("set LevelManager LevelManager adsTimer 0.5", "wait 2");
        Assert.False(Play.Shown("removeAdsPanel"));
        Play.Start("Level");
        Play.Run("enter Rampage1 Player", "set LevelManager LevelManager adsTimer 0.5", "wait 2");
        Assert.False(Play.Shown("removeAdsPanel"));
        Play.Run("set LevelManager LevelManager levelState Default", "wait 2");
        Assert.True(Play.Shown("removeAdsPanel"));
    }

    [Fact]
    public void PauseFreezesTimersAndInvokesAndTheMenuButtonsLoadScenes()
    {
        Play.Start("Level");
        Play.Run("set LevelManager LevelManager civilianCounter 3", "wait 0.1");
        Play.Run("enter Rampage6 Player", "wait 1", "click LevelManager Done", "click LevelManager PauseButton", "wait 5");
        Assert.True(Play.Shown("pausePanel"));
        Assert.True(Play.Shown("policeActiveImg"));
        // Pause holds the mission timer at 60 and keeps the police icon through five seconds;
        // after resuming, 2.5 seconds bring the timer to 57 and the icon is gone.
        Assert.Equal("60", Play.Get<Text>("timerText").text);
        Play.Run("click LevelManager ResumeButton", "wait 2.5");
        Assert.False(Play.Shown("pausePanel"));
        Assert.False(Play.Shown("policeActiveImg"));
        Assert.Equal("57", Play.Get<Text>("timerText").text);

        LevelManager before = LevelManager._levelManager;
        Play.Run("click LevelManager RestartButton", "wait 0.1");
        // The restart destroys the old manager, which then compares equal to null through Object's
        // == operator.
        Assert.True(before == null);
        Assert.Equal(1, Application.loadedLevel);
        Play.Run("click LevelManager BackToMenu", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Object.FindObjectOfType<VehicleSelection>());
    }

    [Fact]
    public void TheGoalSeesAVehicleUntilAVehicleLeaves()
    {
        Play.Start("Level");
        CheckTrigger goal = Play.Get<CheckTrigger>("goal");
        Play.Run("enter goal Player");
        // A player entering the goal does not count, and the player leaving does not clear a
        // vehicle's arrival; only the vehicle leaving does.
        Assert.False(goal.IsVehicleReached);
        Play.Run("enter goal Vehicle", "exit goal Player");
        Assert.True(goal.IsVehicleReached);
        Play.Run("exit goal Vehicle");
        Assert.False(goal.IsVehicleReached);
    }
}
