/*
 * Drives the Loading and Garage scenes through Play commands and checks labels, saved PlayerPrefs,
 * audio, ads, purchases and the MenuScript panel flags. Language tests wrap the scene start in
 * Play.WithCulture to control the system language used as a fallback. Several tests chain
 * navigation clicks whose result depends on which panels are already open. Purchase answers are
 * fed straight to Purchaser.ProcessPurchase, using product ids read by reflection, so the store
 * itself is bypassed. A fresh Garage start leaves 3000 money, the base for the money asserts.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Looks the menu up again on each access, so its flags always come from the scene currently
    /// loaded.
    /// </summary>
    static MenuScript Menu { get { return Play.Get<MenuScript>("Menu"); } }

    [Fact]
    public void LoadingScreenLabelsPausesMusicAndOpensGarage()
    {
        // The loading scene uses the saved language for its label and stops the music while a
        // stored Music value of 1 is set. After 3 seconds it opens Garage.
        Play.Start("Loading", "Language ALM", "Music 1");
        Assert.Equal("Laden...", Play.Text("loadingText"));
        Assert.False(Play.Get<AudioSource>("Music").isPlaying);
        Play.Run("wait 3");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(null, "tr-TR", "Yükleniyor...", "TR")]
    [InlineData(null, "de-DE", "Laden...", "ALM")]
    [InlineData(null, "fr-FR", "Loading...", "ENG")]
    [InlineData("XX", "tr-TR", "Loading...", "XX")]
    public void LoadingScreenTakesSavedLanguageElseSystemLanguage(string saved, string culture, string label, string stored)
    {
        // With no saved code, the system culture decides: tr-TR gives TR, de-DE gives ALM, and any
        // other culture gives ENG. An unknown saved code such as XX is kept in prefs, but the
        // label falls back to English.
        Play.WithCulture(culture, () => Play.Start("Loading", saved == null ? new string[0] : new[] { "Language " + saved }));
        Assert.Equal(label, Play.Text("loadingText"));
        Assert.Equal(stored, PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void MenuStartAppliesSavedPreferences()
    {
        // Saved preferences drive the controls on start. QualityLevel 3 highlights the Medium
        // label. CheckPointMode is reset to 0 even though 1 was saved, so each menu visit starts
        // in free mode.
        Play.Start("Garage", "Gear 1", "Units MPH", "ControlType Tilt", "Music 1", "QualityLevel 3", "CheckPointMode 1");
        Assert.Equal(1, Play.Get<Slider>("gearChangerSlider").value);
        Assert.Equal("MPH", Play.Text("KMHChangerText"));
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.True(Play.Get<Toggle>("musicToggle").isOn);
        Assert.False(Play.Get<Toggle>("soundToggle").isOn);
        Assert.Equal(Scenes.Active, Play.Get<Text>("MediumText").color);
        Assert.Equal(Scenes.Disable, Play.Get<Text>("LowText").color);
        Assert.Equal(0, Play.Int("CheckPointMode"));
        // Drive shows an interstitial, and VideoOpenGame shows a rewarded ad.
        Assert.Contains("Ad shown: InterstitialAd", Play.Run("click MenuScript.Drive"));
        Assert.Contains("Ad shown: RewardedAd", Play.Run("click MenuScript.VideoOpenGame"));
    }

    [Fact]
    public void RemovedAdsShowNoInterstitial()
    {
        // With the remove-ads flag set, no interstitial appears from the menu buttons or during
        // 151 seconds in City, which is past the 150 second cycle.
        Play.Start("Garage", "ReklamAlındıMı 1");
        Assert.DoesNotContain("Ad shown", Play.Run("click MenuScript.Drive", "click MenuScript.FreeMode", "wait 1.1"));
        Play.Run("load City");
        Assert.DoesNotContain("Ad shown", Play.Run("wait 151"));
    }

    [Fact]
    public void MenuLanguageRelabelsStoresCodeAndHeaderOnlyInSettings()
    {
        Play.Start("Garage");
        Play.Run("click languageSystem.SetTurkish");
        Assert.Equal("BAŞLA", Play.Text("driveText"));
        Assert.Equal("TR", PlayerPrefs.GetString("Language"));
        Play.Run("click MenuScript.Options", "click languageSystem.SetGerman");
        Assert.Equal("Einstellungen", Play.Text("panelHeaderText"));
        Assert.Equal("ALM", PlayerPrefs.GetString("Language"));
        // The daily reward button text stays empty while its panel is inactive, and is relabelled
        // only after the panel is opened and the language changed again.
        Assert.Equal("", Play.Text("winRewardButtonsText0"));
        Play.Run("click dailyRewardPanel.SetActive True", "click languageSystem.changeLanguage Turkish");
        Assert.Equal("ÖDÜLÜ AL", Play.Text("winRewardButtonsText0"));
        // An unknown language name falls back to English and stores ENG.
        Play.Run("click languageSystem.changeLanguage Klingon");
        Assert.Equal("WIN REWARD", Play.Text("winRewardButtonsText0"));
        Assert.Equal("ENG", PlayerPrefs.GetString("Language"));
    }

    [Theory]
    [InlineData("ALM", "GANG")]
    [InlineData(null, "VİTES")]
    public void MenuLanguageTakesSavedCodeElseSystemLanguage(string saved, string gear)
    {
        // A saved ALM outranks the Turkish system culture. Without a saved code, the culture picks
        // Turkish.
        Play.WithCulture("tr-TR", () => Play.Start("Garage", saved == null ? new string[0] : new[] { "Language " + saved }));
        Assert.Equal(gear, Play.Text("gearText"));
    }

    [Fact]
    public void NavigationOpensLayersAndBackClosesOnePerCall()
    {
        Play.Start("Garage");
        var title = Play.Text("panelHeaderText");
        // Two seconds give the camera time to move toward the garage camera point, within 0.05
        // units.
        Play.Run("click MenuScript.Garage", "wait 2");
        Assert.True(Play.On("garageMenu") && Play.On("backButton") && !Play.On("buttons"));
        Assert.Equal("Garage", Play.Text("panelHeaderText"));
        Assert.True(Vector3.Distance(Host.Named("sceneCamera").transform.position, Host.Named("garageCameraTransform").transform.position) < 0.05f);
        Play.Run("click MenuScript.Back");
        Assert.True(Menu.menuOn && !Menu.garageOn && Play.On("buttons"));
        Play.Run("pref Language TR", "click MenuScript.Credits");
        Assert.Equal("Geliştiriciler", Play.Text("panelHeaderText"));
        // Escape closes the credits panel before Options opens, so the info menu is gone and only
        // the settings header shows.
        Play.Run("key Escape", "click MenuScript.Options");
        Assert.False(Play.On("infoMenu"));
        Assert.Equal("Ayarlar", Play.Text("panelHeaderText"));
        // Each Back closes one layer. After Options, main menu and Drive, a single Back must leave
        // neither options nor game mode open, and the original header returns.
        Play.Run("click MenuScript.BackToMainMenu", "click MenuScript.Drive", "click MenuScript.Back");
        Assert.False(Play.On("optionsMenu") || Play.On("gameModeMenu"));
        Assert.Equal(title, Play.Text("panelHeaderText"));
    }

    [Fact]
    public void BackClosesTheGarageAndAPanelInOneCall()
    {
        Play.Start("Garage");
        // From garage plus an options panel, one Back clears both the garage flag and both menus.
        Play.Run("click MenuScript.Garage", "click MenuScript.Options", "click MenuScript.Back");
        Assert.False(Menu.garageOn || Play.On("garageMenu") || Play.On("optionsMenu"));
    }

    [Fact]
    public void DailyRewardHeaderAndEscapeClosesThePanel()
    {
        Play.Start("Garage", "Language ALM");
        var title = Play.Text("panelHeaderText");
        // The daily reward panel is opened by hand with the main buttons hidden, so Escape must
        // restore the buttons, the reward button and the first header.
        Play.Run("click dailyRewardPanel.SetActive True", "click buttons.SetActive False", "click MenuScript.DailyRewardHeaderText On");
        Assert.Equal("Tägliche Belohnung", Play.Text("panelHeaderText"));
        Play.Run("key Escape");
        Assert.True(!Play.On("dailyRewardPanel") && Play.On("buttons") && Play.On("dailyRewardButton"));
        Assert.Equal(title, Play.Text("panelHeaderText"));
    }

    [Fact]
    public void SettingsStoreMusicSoundGearQualityAndUnits()
    {
        Play.Start("Garage");
        // A Music value of 1 goes with the music stopped, and a Sound value of 1 with the listener
        // paused.
        Play.Run("set musicToggle Toggle.isOn True", "click MenuScript.Music", "set soundToggle Toggle.isOn True", "click MenuScript.Sound");
        Assert.Equal(1, Play.Int("Music"));
        Assert.False(Play.Get<AudioSource>("Music").isPlaying);
        Assert.Equal(1, Play.Int("Sound"));
        Assert.True(AudioListener.pause);
        // QualityLevel 5 highlights the High label and greys the Low one.
        Play.Run("set gearChangerSlider Slider.value 1", "click MenuScript.GearChanger", "click MenuScript.setQualityLevel 5");
        Assert.Equal(1, Play.Int("Gear"));
        Assert.Equal(5, Play.Int("QualityLevel"));
        Assert.Equal(Scenes.Active, Play.Get<Text>("HighText").color);
        Assert.Equal(Scenes.Disable, Play.Get<Text>("LowText").color);
        // KMHChanger toggles the units: the first click gives MPH and the second stores KMH again.
        Play.Run("click MenuScript.KMHChanger");
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
        Assert.Equal("MPH", Play.Text("KMHChangerText"));
        Play.Run("click MenuScript.KMHChanger");
        Assert.Equal("KMH", PlayerPrefs.GetString("Units"));
    }

    [Theory]
    [InlineData("Steering Wheel", false, true, "steeringWheelControl", 3)]
    [InlineData("Buttons", false, false, "buttonControl", 5)]
    [InlineData("Tilt", true, false, "tiltControl", 1)]
    public void ControlSchemeSetsSteeringSpriteAndLabel(string scheme, bool tilt, bool wheel, string button, int sprite)
    {
        Play.Start("Garage");
        // Each scheme sets the accelerometer and wheel flags, swaps one button's sprite,
        // highlights its label and stores the scheme name under ControlType.
        Play.Run("click MenuScript.Control " + scheme);
        Assert.Equal(tilt, RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal("controlSprites" + sprite, Play.Get<Button>(button).image.sprite.name);
        Assert.Equal(Scenes.Active, Play.Get<Text>(button + "Text").color);
        Assert.Equal(scheme, PlayerPrefs.GetString("ControlType"));
    }

    [Fact]
    public void ModesOpenTheirMapVersion()
    {
        Play.Start("Garage");
        // Checkpoint mode stores CheckPointMode 1, and the ad comes within a second.
        Assert.Contains("Ad shown", Play.Run("click MenuScript.CheckpointMode", "wait 1"));
        Assert.Equal(1, Play.Int("CheckPointMode"));
        // An unknown scene name logs no scene load. With traffic mode chosen, City2 opens in its
        // traffic version.
        Assert.DoesNotContain("Scene", Play.Run("click MenuScript.TrafficMode", "click MenuScript.OpenScene Nowhere"));
        Assert.Contains("Scene City2 With Traffic", Play.Run("click MenuScript.OpenScene City2"));
        Play.Start("Garage");
        // A fresh Garage start clears the earlier mode choices before Drift mode opens DriftArena
        // directly.
        Play.Run("click MenuScript.DriftMode");
        Assert.Equal("DriftArena", Application.loadedLevelName);
    }

    [Fact]
    public void BackFromMapSelectClearsTheModes()
    {
        Play.Start("Garage");
        // Back from map select returns to mode select and clears both modes, so City then opens in
        // its plain version.
        Play.Run("click MenuScript.TrafficMode", "click MenuScript.CheckpointMode", "click mapSelectMenu.SetActive True", "click MenuScript.Back");
        Assert.True(Play.On("gameModeMenu") && !Play.On("mapSelectMenu"));
        Assert.Equal(0, Play.Int("CheckPointMode"));
        Play.Run("click MenuScript.OpenScene City");
        Assert.Equal("City", Application.loadedLevelName);
    }

    [Fact]
    public void GarageShowsOwnershipAndBuysWithMoney()
    {
        Play.Start("Garage");
        // Car0 is owned from the start. Selecting car 1 shows the lock and a price of 2500, so
        // buying it leaves 3000 - 2500 = 500.
        Assert.Equal(1, Play.Int("Car0"));
        Play.Run("click MenuScript.Garage");
        Assert.True(Play.On("selectedIcon") && Play.On("customizeButton") && !Play.On("lockImage") && !Play.On("selectButton"));
        Play.Run("set Menu CarSelectSystem.currentCar 1");
        Assert.True(Play.On("lockImage") && Play.On("buyButton") && !Play.On("customizeButton"));
        Assert.Equal("2500", Play.Text("neededMoneyText"));
        Play.Run("click PlayerPrefsController.BuyCar");
        Assert.Equal(500, Play.Int("Money"));
        Assert.True(Play.On("selectButton") && !Play.On("lockImage"));
        Play.Run("click PlayerPrefsController.SelectCar");
        Assert.True(Play.On("selectedIcon") && Play.Int("SelectedCar") == 1);
        // GiftCar grants car 10 without a price check and shows the gift text.
        Play.Run("set Menu CarSelectSystem.currentCar 10", "click PlayerPrefsController.GiftCar");
        Assert.True(Play.On("giftCarText") && Play.Int("Car10") == 1);
    }

    [Fact]
    public void BuyCarWithPackagesOrFailsShortOfMoneyOrKm()
    {
        Play.Start("Garage");
        Play.Run("click MenuScript.Garage", "set Menu CarSelectSystem.currentCar 11");
        // Car 11 is bought with blue packages rather than money. With 0 of 3 the buy silently does
        // nothing, and no insufficient-money text is shown.
        Assert.Equal("Collect 3 Blue packages.(0/3)", Play.Text("neededPackageText"));
        Play.Run("click PlayerPrefsController.BuyCar");
        Assert.Equal(0, Play.Int("Car11"));
        Assert.False(Play.On("insufficientMoneyText"));
        // With 3 packages the buy succeeds and the money stays at 3000.
        Play.Run("pref BluePackages 3", "click PlayerPrefsController.BuyCar");
        Assert.Equal(1, Play.Int("Car11"));
        Assert.Equal(3000, Play.Int("Money"));
        // Even with 100000 money, car 3 stays locked and the insufficient text appears.
        Play.Run("pref Money 100000", "set Menu CarSelectSystem.currentCar 3", "click PlayerPrefsController.BuyCar");
        Assert.Equal(0, Play.Int("Car3"));
        Assert.True(Play.On("insufficientMoneyText"));
    }

    [Fact]
    public void OldCarIdsMoveEveryOwnedCarOnce()
    {
        // The owned old ids 3, 4 and 6 end up as owned Car4, Car5 and Car10, with Car3 and Car6
        // cleared. Reloading keeps Car4 and does not set Car8, so the move runs only once.
        Play.Start("Garage", "Car3 1", "Car4 1", "Car6 1");
        Assert.Equal(new[] { 0, 1, 1, 0, 0, 1 }, new[] { "Car3", "Car4", "Car5", "Car6", "Car8", "Car10" }.Select(Play.Int));
        Play.Run("load Garage");
        Assert.Equal(1, Play.Int("Car4"));
        Assert.Equal(0, Play.Int("Car8"));
    }

    [Fact]
    public void CustomizeFollowsTheCarsSpoiler()
    {
        // Car 1 offers a spoiler, and the smoke button sits at y 60. Selecting it saves idSpoiler
        // 1.
        Play.Start("Garage", "SelectedCar 1", "Car1 1");
        Play.Run("click MenuScript.Garage", "click MenuScript.Customize");
        Assert.True(Play.On("selectSpoilerButton") && Play.On("customizeMenu"));
        Assert.Equal("Removed", Play.Text("selectSpoilerButtonText"));
        Assert.Equal(60, Host.Named("wheelSmokeButton").transform.position.y);
        Play.Run("click MenuScript.SelectSpoiler");
        Assert.Equal(1, Play.Int("idSpoiler"));
        Assert.Equal("Selected", Play.Text("selectSpoilerButtonText"));
        // Car 2 has no spoiler or colour controls, so the smoke button moves up to y 120.
        Play.Run("click MenuScript.Back", "set Menu CarSelectSystem.currentCar 2", "click MenuScript.Customize");
        Assert.False(Play.On("selectSpoilerButton") || Play.On("palette") || Play.On("colors"));
        Assert.Equal(120, Host.Named("wheelSmokeButton").transform.position.y);
    }

    [Fact]
    public void SmokePreviewSavesStatsAndClosesTheController()
    {
        Play.Start("Garage");
        // The smoke preview enables the controller with smoke and flames. Saving stores
        // "True,True" for Car0, turns both effects off and disables the controller about 3 seconds
        // later.
        Play.Run("click MenuScript.Garage", "click MenuScript.Customize", "click MenuScript.ShowSmokeColor");
        var car = Play.Get<RCC_CarControllerV3>("Car0");
        Assert.True(car.enabled && car.smokeParticles && car.exhaustFlames && Play.On("saveButton"));
        Play.Run("click MenuScript.SaveCustomize");
        Assert.Equal("True,True", PlayerPrefs.GetString("Car0"));
        Assert.True(car.enabled && !car.smokeParticles && !car.exhaustFlames);
        Play.Run("wait 3");
        Assert.False(car.enabled);
        // Back from the smoke preview returns to customize with smoke off, and a second Back
        // returns to the garage.
        Play.Run("click MenuScript.ShowSmokeColor", "click MenuScript.Back");
        Assert.True(Menu.customizeOn && !Menu.smokeOn && !car.smokeParticles);
        Play.Run("click MenuScript.Back");
        Assert.True(Menu.garageOn && !Menu.customizeOn);
    }

    [Fact]
    public void ShopOpensAndTheStoreAnswersUnpaid()
    {
        Play.Start("Garage");
        Play.Run("click MenuScript.OpenShop");
        Assert.True(Play.On("ShopMenu"));
        // With no store, both buys log OnPurchaseFailed and leave the money and remove-ads flag
        // unchanged. Closing the shop hides it.
        var output = Play.Run("click Purchaser.BuySmallPackMoney", "click Purchaser.BuyRemoveAd", "click MenuScript.CloseShop");
        Assert.Equal(2, Regex.Matches(output, "OnPurchaseFailed").Count);
        Assert.Equal(3000, Play.Int("Money"));
        Assert.Equal(0, Play.Int("ReklamAlındıMı"));
        Assert.False(Play.On("ShopMenu"));
        Assert.Contains("Not supported on this platform", Play.Run("click Purchaser.RestorePurchases"));
    }

    [Theory]
    [InlineData("BuySmallPack", 53000, 50, 0)]
    [InlineData("BuyRemoveAds", 3000, 0, 1)]
    [InlineData(null, 3000, 0, 0)]
    public void PaidAnswerAddsThePackOrRemovesAds(string product, int money, int km, int adsRemoved)
    {
        Play.Start("Garage");
        // Reads the Purchaser's private static id field named by the test data. A null product
        // uses an id that matches none, and that id changes nothing.
        var id = product == null ? "unknown" : (string)typeof(Purchaser).GetField(product, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Calls ProcessPurchase directly with a product marked available. The small pack adds
        // 50000 money and 50 KM, and remove-ads sets the flag to 1.
        Host.Active<Purchaser>().First().ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable), true)));
        Assert.Equal(money, Play.Int("Money"));
        Assert.Equal(km, Play.Int("KM"));
        Assert.Equal(adsRemoved, Play.Int("ReklamAlındıMı"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play.Start("Garage");
        // Two menu links and three pause-menu links each log one https OpenURL call.
        var output = Play.Run("click MenuScript.Facebook", "click MenuScript.MoreGames", "load City", "click PauseMenu.Advertisement", "click PauseMenu.RateUs", "click PauseMenu.Facebook");
        Assert.Equal(5, Regex.Matches(output, "OpenURL https://").Count);
    }

    [Fact]
    public void RewardedVideoPaysEachTimeAndThePromptFollowsTheLanguage()
    {
        Play.Start("Garage", "Language TR");
        // Each rewarded video pays 5000, so two views take 3000 to 13000.
        Play.Run("click MenuScript.VideoOpenGame", "click MenuScript.VideoOpenGame");
        Assert.Equal(13000, Play.Int("Money"));
        Play.Run("click advertisementPanel.SetActive True");
        Assert.StartsWith("5,000 PARA", Play.Text("advertisementText"));
        // After the language changes, reopening the panel relabels the prompt in German.
        Play.Run("click languageSystem.SetGerman", "click MenuScript.Back", "click advertisementPanel.SetActive True");
        Assert.StartsWith("5000 UHR", Play.Text("advertisementText"));
    }

    [Fact]
    public void DraggingTurnsTheCarAboutUp()
    {
        Play.Start("Garage");
        // A drag of 30 turns the car only around the up axis. A y of -0.966 is a yaw of -150
        // degrees, since sin(-75°) ≈ -0.966.
        Play.Run("drag 30");
        var rotation = Host.Named("Car0").transform.rotation;
        Assert.Equal(0, rotation.x, 4);
        Assert.Equal(0, rotation.z, 4);
        Assert.Equal(-0.966f, rotation.y, 3);
    }
}
