/*
 * Drives the City and DriftArena scenes through Play commands such as key presses, clicks, field
 * sets and waits, then checks time scale, canvases, saved PlayerPrefs and scene names. Each test
 * begins with Play.Start on a scene with optional preference pairs, and later steps depend on what
 * earlier steps left behind. Host.Named reads objects directly for positions and rotations.
 * Play.Run returns captured output, so ad and repair messages are checked as substrings.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void PauseStopsTimeAndItsButtonsWork()
    {
        // Escape pauses the game by setting timeScale to 0 and swapping the car canvas for the
        // pause canvas. Resume reverses both, so the second pause path starts from a running game.
        Play.Start("City");
        Play.Run("key Escape");
        Assert.True(Time.timeScale == 0 && Play.On("pauseCanvas") && !Play.On("RCCCanvas"));
        Play.Run("click PauseMenu.Resume");
        Assert.True(Time.timeScale == 1 && !Play.On("pauseCanvas") && Play.On("RCCCanvas"));
        Play.Run("click PauseMenu.PauseButton", "click PauseMenu.Durdur");
        Assert.True(Time.timeScale == 0 && Play.On("CanvasDurdur"));
        // The toggles are set on before their handlers are clicked, so the handlers read the new
        // state. The asserts that follow show that on mutes: the music stops and the listener
        // pauses.
        Play.Run("click PauseMenu.DurdurKapa", "set musicToggle Toggle.isOn True", "click PauseMenu.Music", "set soundToggle Toggle.isOn True", "click PauseMenu.Sound", "click PauseMenu.Control Buttons");
        Assert.False(Play.On("CanvasDurdur") || Play.Get<AudioSource>("Music").isPlaying);
        Assert.True(AudioListener.pause);
        Assert.Equal("Buttons", PlayerPrefs.GetString("ControlType"));
        Assert.Equal(Scenes.Active, Play.Get<UnityEngine.UI.Text>("buttonControlText").color);
        // RestarCek reloads the current scene and ReturnCek goes to Garage. The restart comes
        // first so the return still starts from City.
        Play.Run("click PauseMenu.RestarCek");
        Assert.Equal("City", Application.loadedLevelName);
        Play.Run("click PauseMenu.ReturnCek");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void DriftArenaSwapsGearForHandbrakeAndPaysOnceTheGameIsOver()
    {
        // A FirstPlay value of 1 and a Money value of 10 give a known starting balance for the
        // payout checks below.
        Play.Start("DriftArena", "FirstPlay 1", "Money 10");
        Assert.False(Play.On("gear"));
        Assert.Equal(300, Host.Named("handbrake").transform.position.x);
        Assert.Equal("DRIFT POINTS", Play.Text("driftText"));
        // Earnings set before a restart must not be paid. The balance stays 10, and the restart
        // puts timeScale back to 1 after Escape paused it.
        Play.Run("set Player CarDrifting.earnedMoney 120.2", "key Escape", "click PauseMenu.Restart");
        Assert.True(Play.Int("Money") == 10 && Time.timeScale == 1);
        // Earnings are paid once isGameOver is true and ReturnMenu is clicked. Starting from 10,
        // 120.2 earned leaves a stored 131 rather than 130, so the fraction is not just dropped.
        Play.Run("set Player CarDrifting.earnedMoney 120.2", "set Player CarDrifting.isGameOver True", "click PauseMenu.ReturnMenu");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(131, Play.Int("Money"));
    }

    [Fact]
    public void PauseLabelsFollowTheSavedLanguageAndScoresOnlyInDriftArena()
    {
        Play.Start("City");
        Assert.Equal("GAME PAUSED", Play.Text("gamePausedText"));
        // With no Language preset, the scene start saves ENG, which gives the English pause label
        // checked above.
        Assert.Equal("ENG", PlayerPrefs.GetString("Language"));
        Play.Run("pref Language TR", "load City");
        Assert.Equal("OYUN DURDURULDU", Play.Text("gamePausedText"));
        // In City the score label stays empty and is filled only in DriftArena.
        Assert.Equal("", Play.Text("scoreText"));
        Play.Run("pref Language ALM", "load DriftArena");
        Assert.Equal("Ergebnis :", Play.Text("scoreText"));
        Assert.Equal("DRIFT PUNKTE", Play.Text("driftText"));
    }

    [Fact]
    public void AdCountdownShowsFrom145AndTheAdEvery150()
    {
        // The ad countdown label is hidden after 144 seconds and appears by 146. An interstitial
        // is shown within the next 5 seconds, and the label hides again once the ad is shown.
        Play.Start("City", "Language TR");
        Play.Run("wait 144");
        Assert.False(Play.On("sayac"));
        Play.Run("wait 2");
        Assert.EndsWith("saniye içinde reklam", Play.Text("sayac"));
        Assert.Contains("Ad shown: InterstitialAd", Play.Run("wait 5"));
        Assert.False(Play.On("sayac"));
        // A further 150 seconds brings the next interstitial, so the cycle repeats.
        Assert.Contains("Ad shown: InterstitialAd", Play.Run("wait 150"));
    }

    [Theory]
    [InlineData("City", 1, true)]
    [InlineData("City", 0, false)]
    [InlineData("City2", 0, true)]
    public void ModeDetectorSwitchesCheckpointsAndHidesCollectedBonusesInCity(string scene, int mode, bool checkpoints)
    {
        // CheckPointMode 0 disables the checkpoint system only in City, while City2 keeps it
        // enabled. A collected MoneyBonus0 is hidden only in City, and the uncollected MoneyBonus1
        // shows in every case.
        Play.Start(scene, "CheckPointMode " + mode, "MoneyBonus0 1");
        Assert.Equal(checkpoints, Play.Get<checkpointSystem>("Player").enabled);
        Assert.Equal(scene != "City", Play.On("MoneyBonus0"));
        Assert.True(Play.On("MoneyBonus1"));
    }

    [Fact]
    public void CollectedPackageHidesAndOthersTakeTheirMaterial()
    {
        // A collected package hides itself and is flagged isCollected. The uncollected ones get
        // their own colour material.
        Play.Start("City", "BluePackage 1");
        Assert.False(Play.On("BluePackage"));
        Assert.True(Play.Get<PackageType>("BluePackage").isCollected);
        Assert.Equal("greenPackageMat", Play.Get<Renderer>("GreenPackage").material.name);
        Assert.Equal("redPackageMat", Play.Get<Renderer>("RedPackage").material.name);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(0, true)]
    public void MarkerHidesNearThePlayerInCheckpointModeElseFacesIt(int mode, bool nearShown)
    {
        Play.Start("City", "CheckPointMode " + mode);
        // One second lets the markers run their per-frame update before they are read.
        Play.Run("wait 1");
        Assert.Equal(nearShown, Play.On("NearMarker"));
        Assert.True(Play.On("FarMarker"));
        // In free mode the near marker turns toward the player. A y of -0.924 with x and z at zero
        // is a yaw of -135 degrees, since sin(-67.5°) ≈ -0.924. The far marker keeps the identity
        // rotation, so w is 1.
        Assert.Equal(nearShown ? -0.924f : 0, Host.Named("NearMarker").transform.rotation.y, 3);
        Assert.Equal(1, Host.Named("FarMarker").transform.rotation.w);
    }

    [Fact]
    public void ResetAndRepairButtonsReachTheCar()
    {
        Play.Start("City");
        // Reset leaves the car upright with x and z at zero. A y of 0.7071 is a 90 degree yaw.
        // Repair clears repairNow after logging the repair.
        var output = Play.Run("click ManualResetCar.resetCarButton", "click RepairScript.RepairCar");
        var rotation = Host.Named("acaa").transform.rotation;
        Assert.Equal(0, rotation.x, 4);
        Assert.Equal(0, rotation.z, 4);
        Assert.Equal(0.7071f, rotation.y, 3);
        Assert.Contains("acaa repaired", output);
        Assert.False(Play.Get<RCC_CarControllerV3>("acaa").repairNow);
    }
}
