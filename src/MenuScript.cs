/*
 * Runs a main menu scene. Button handlers open and close panels, and Update eases the scene camera
 * toward a target chosen by the garageOn, menuOn, customizeOn and smokeOn flags. Music, sound,
 * gear, units, quality and steering choices are written to PlayerPrefs by their handlers and read
 * back in Awake and Start to restore the controls. Mode buttons set private flags that OpenScene
 * reads to pick a scene, and CheckpointMode stores a CheckPointMode pref that ModeDetector reads
 * in the city scene. Back unwinds whichever panel is open, and the customize handlers switch the
 * current car's RCC_CarControllerV3 and its effects on and off around a smoke-color preview.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Fetched from the same GameObject in Start and null until then. Its cars array, indexed by
    /// currentCar, gives the car that every customize handler works on.
    /// </summary>
    CarSelectSystem carSelectSystem;

    #endregion

    #region Camera

    public GameObject sceneCamera;
    public Transform garageCameraTransform, firstCamTransform, customizeCamTransform, wheelSmokeTransform;
    public Animator cameraAnimator;
    /// <summary>
    /// Update moves the camera only when exactly one of garageOn, menuOn and customizeOn is true,
    /// because each branch needs its own flag set and the other two clear. With none set, or two,
    /// the camera stays where it is. smokeOn picks the wheel smoke view inside customize.
    /// </summary>
    public bool garageOn, menuOn, customizeOn, smokeOn;
    /// <summary>
    /// SmoothDamp velocity shared by every camera target, so a change of target starts from the
    /// camera's current motion rather than from rest.
    /// </summary>
    Vector3 vel;

    #endregion

    #region UI Elements

    [Header("UI Elements")]
    public GameObject garageMenu;
    public GameObject buttons, colors, optionsMenu, infoMenu, gameModeMenu, mapSelectMenu, backButton, ShopMenu;
    public Button selectButton, customizeButton;
    public Text panelHeaderText, KMHChangerText;
    public GameObject arrowButtons;

    #endregion

    #region Customization

    public GameObject customizeMenu, selectSpoilerButton, wheelSmokeButton, saveButton;
    public Transform wheelSmokeButtonTransform, selectSpoilerButtonTransform;
    public GameObject palette;

    #endregion

    #region privates
    /// <summary>
    /// Set by the mode buttons and cleared by Start and by Back from map select. OpenScene reads
    /// isTrafficMode to choose between the plain and traffic scenes.
    /// </summary>
    bool isFreeMode = false, isCheckpointMode = false, isTrafficMode = false;

    #endregion

    public GameObject dailyRewardPanel, dailyRewardButton, insufficientMoneyText;
    public GameObject advertisementPanel;

    /// <summary>
    /// Found in Start by the object name NewGameAdsScripts, so an object with that name and an
    /// NewAdsScripts component must exist in the scene.
    /// </summary>
    NewAdsScripts gads;

    public Toggle musicToggle, soundToggle;
    public AudioSource music;

    public Button tiltControl, steeringWheelControl, buttonControl;
    /// <summary>
    /// Control reads indices 0 to 5 in off/on pairs: 0/1 tilt, 2/3 steering wheel, 4/5 buttons. The
    /// array therefore needs at least six entries.
    /// </summary>
    public Sprite[] controlSprites;

    /// <summary>
    /// Each access reads RCC_Settings.Instance, so every change made here lands on that one shared
    /// settings object.
    /// </summary>
    private RCC_Settings RCCSettings { get { return RCC_Settings.Instance; } }

    /// <summary>
    /// Restores the gear slider, the units label and the control choice from PlayerPrefs. A missing
    /// Gear key reads as 0, so the slider starts at 0, and a missing Units key shows KMH.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("Gear") == 0)
        {
            gearChangerSlider.value = 0;
        }
        else
        {
            gearChangerSlider.value = 1;
        }

        if (PlayerPrefs.GetString("Units") == "MPH")
        {
            KMHChangerText.text = "MPH";
        }
        else
        {
            KMHChangerText.text = "KMH";
        }
        // With no saved ControlType this passes an empty string. That matches no branch in
        // Control, leaves the RCC steering flags as they are, and saves the empty string back.
        Control(PlayerPrefs.GetString("ControlType"));
    }

    // Use this for initialization
    

    void Start()
    {
        // Clears the mode flags so each visit to the menu starts with no mode chosen.
        isTrafficMode = false;
        isCheckpointMode = false;
        isFreeMode = false;
  
        gads = GameObject.Find("NewGameAdsScripts").GetComponent<NewAdsScripts>(); 
        gads.CreateAndLoadRewardedAd();
        // Interstitials are requested here, and shown in Drive, only while ReklamAlındıMı reads 0,
        // which is also the value when the key is unset.
        if (PlayerPrefs.GetInt("ReklamAlındıMı") == 0)
        {
            gads.RequestInterstitial();
        }
        SetInitialReferences();

        // Snaps the camera to the menu view at once. From then on Update only eases it toward
        // targets.
        sceneCamera.transform.position = firstCamTransform.position;

        carSelectSystem = GetComponent<CarSelectSystem>();

        // Reset so a checkpoint choice from an earlier menu visit does not reach the next city
        // scene, where ModeDetector reads this key.
        PlayerPrefs.SetInt("CheckPointMode", 0);
        // The toggle being on means muted: Music and Sound store 1 when their toggle is on. So a
        // stored 0, or a missing key, shows the toggle off.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            musicToggle.isOn = false;
        } else
        {
            musicToggle.isOn = true;
        }

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            soundToggle.isOn = false;
        } else
        {
            soundToggle.isOn = true;
        }

        // Only levels 0, 3 and 5 light a label (Low, Medium, High). Any other stored level, for
        // example 2, leaves all three in DisableColor. setQualityLevel repeats the same check.
        if (PlayerPrefs.GetInt("QualityLevel") == 0)
        {
            LowText.GetComponent<Text>().color = ActiveColor;
        } else
        {
            LowText.GetComponent<Text>().color = DisableColor;
        }

        if (PlayerPrefs.GetInt("QualityLevel") == 3)
        {
            MediumText.GetComponent<Text>().color = ActiveColor;
        }
        else
        {
            MediumText.GetComponent<Text>().color = DisableColor;
        }

        if (PlayerPrefs.GetInt("QualityLevel") == 5)
        {
            HighText.GetComponent<Text>().color = ActiveColor;
        }
        else
        {
            HighText.GetComponent<Text>().color = DisableColor;
        }

        // Replaces any AudioSource set in the Inspector with the one on the object tagged Music.
        // Music() pauses and plays this source.
        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Shows the rewarded ad that Start began loading with CreateAndLoadRewardedAd.
    /// </summary>
    public void VideoOpenGame()
        {

        gads.ShowRewardedAd();

        }
    /// <summary>
    /// Hides the side panels and the back button so the menu opens on the main buttons.
    /// </summary>
    private void SetInitialReferences()
    {
        optionsMenu.SetActive(false);
        infoMenu.SetActive(false);
        garageMenu.SetActive(false);

        backButton.SetActive(false);
    }

    void Update()
    {
        // While the main buttons show and neither options nor info is open, the back button is
        // hidden on every frame. Showing it elsewhere therefore only lasts while one of those
        // panels is open or buttons is hidden.
        if (buttons.activeInHierarchy)
        {
            if (!optionsMenu.activeInHierarchy && !infoMenu.activeInHierarchy)
            {
                backButton.SetActive(false);
            }
        }

        if (garageOn && !menuOn && !customizeOn)
        {

            // The header is rewritten every frame from the Language pref. TR and ALM get their own
            // strings and any other value gets the English one.
            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Garaj";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Garage";
            }
            else
            {
                panelHeaderText.text = "Garage";
            }

            // The animator is switched off so it does not drive the camera transform that is being
            // eased by hand below.
            cameraAnimator.enabled = false;
            // SmoothDamp brings the position to the target in roughly 0.3 seconds. Slerp with
            // deltaTime*2 covers a fixed fraction of the remaining angle each frame, about 3% at
            // 60 fps (2/60), so the rotation slows as it nears the target.
            sceneCamera.transform.position = Vector3.SmoothDamp(sceneCamera.transform.position, garageCameraTransform.position, ref vel, .3f);
            sceneCamera.transform.rotation = Quaternion.Slerp(sceneCamera.transform.rotation, garageCameraTransform.rotation, Time.deltaTime * 2f);
        }

        if (menuOn && !garageOn && !customizeOn)
        {
            // The title is left alone while options, info or the daily reward panel is open, so
            // the header each of those sets stays in place.
            if (!optionsMenu.activeInHierarchy && !infoMenu.activeInHierarchy && !dailyRewardPanel.activeInHierarchy)
            {

                if (PlayerPrefs.GetString("Language") == "TR")
                {
                    panelHeaderText.text = "Racing in Drift: Car Driving";
                }
                else if (PlayerPrefs.GetString("Language") == "ALM")
                {
                    panelHeaderText.text = "Racing in Drift: Car Driving";
                }
                else
                {
                    panelHeaderText.text = "Racing in Drift: Car Driving";
                }
            }
            sceneCamera.transform.position = Vector3.SmoothDamp(sceneCamera.transform.position, firstCamTransform.position, ref vel, .3f);
            sceneCamera.transform.rotation = Quaternion.Slerp(sceneCamera.transform.rotation, firstCamTransform.rotation, Time.deltaTime * 2f);
        }

        if (customizeOn && !menuOn && !garageOn)
        {
            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Özelleştir";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Anpassen";
            }
            else
            {
                panelHeaderText.text = "Customize";
            }

            // smokeOn is set by ShowSmokeColor and cleared by SaveCustomize and Back. It switches
            // to the wheel smoke view, and both customize views turn faster, at deltaTime*3.
            if (!smokeOn)
            {
                sceneCamera.transform.position = Vector3.SmoothDamp(sceneCamera.transform.position, customizeCamTransform.position, ref vel, .3f);
                sceneCamera.transform.rotation = Quaternion.Slerp(sceneCamera.transform.rotation, customizeCamTransform.rotation, Time.deltaTime * 3f);
            }
            else
            {
                sceneCamera.transform.position = Vector3.SmoothDamp(sceneCamera.transform.position, wheelSmokeTransform.position, ref vel, .3f);
                sceneCamera.transform.rotation = Quaternion.Slerp(sceneCamera.transform.rotation, wheelSmokeTransform.rotation, Time.deltaTime * 3f);
            }
        }

        // Escape runs Back first. If the daily reward panel is still open afterwards, it also
        // closes that panel and restores the main buttons and the default header.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();

            if (dailyRewardPanel.activeInHierarchy)
            {
                dailyRewardPanel.SetActive(false);
                buttons.SetActive(true);
                dailyRewardButton.SetActive(true);
                DailyRewardHeaderText("Off");
            }
        }
    }

    /// <summary>
    /// Opens a fixed external page through Application.OpenURL.
    /// </summary>
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/samplegamesstudio");
    }

    /// <summary>
    /// Only the exact string On shows the daily reward header. Any other value, Off included, puts
    /// back the game title.
    /// </summary>
    public void DailyRewardHeaderText(string text)
    {
        if (text == "On")
        {
            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Günlük Ödül";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Tägliche Belohnung";
            }
            else
            {
                panelHeaderText.text = "Daily Reward";
            }
        }
        else
        {
            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
        }
    }

    /// <summary>
    /// Shows the interstitial requested in Start when ReklamAlındıMı is 0, then swaps the main
    /// buttons for the game mode menu.
    /// </summary>
    public void Drive()
    {
        if (PlayerPrefs.GetInt("ReklamAlındıMı") == 0)
        {
            gads.ShowInterstitial();
        }
        buttons.SetActive(false);
        gameModeMenu.SetActive(true);
    }


    public void FreeMode()
    {
        // Set before the ad plays. OpenScene later reads only isTrafficMode, so this flag does not
        // change which scene loads.
        isFreeMode = true;

        RequestAndShowInterstitial();
    }

    public void TrafficMode()
    {
        // Must be set before a map is picked, because OpenScene uses it to choose the With Traffic
        // scene variants.
        isTrafficMode = true;

        RequestAndShowInterstitial();
    }

    /// <summary>
    /// Requests a new interstitial and shows it one second later, to give the load time to finish.
    /// Invoke calls ShowInterstitial by its name, so renaming that method breaks the call silently.
    /// </summary>
    void RequestAndShowInterstitial()
    {
        gads.RequestInterstitial();
        Invoke("ShowInterstitial", 1f);
    }

    void ShowInterstitial()
    {
        gads.ShowInterstitial();
    }
    public void CheckpointMode()
    {
        // Saved so that ModeDetector enables the player's checkpointSystem in the City scene.
        // Start and Back from map select put it back to 0.
        PlayerPrefs.SetInt("CheckPointMode", 1);
        isCheckpointMode = true;
        RequestAndShowInterstitial();
    }

    /// <summary>
    /// LoadScene completes at the end of this frame, so the RequestAndShowInterstitial call still
    /// runs, but the Invoke is cancelled when this object is destroyed.
    /// </summary>
    public void DriftMode()
    {
        SceneManager.LoadScene("DriftArena");
        RequestAndShowInterstitial();
    }

    #region MenuButtons

    /// <summary>
    /// Enters the garage view. With garageOn set and menuOn cleared, Update starts easing the
    /// camera to garageCameraTransform.
    /// </summary>
    public void Garage()
    {
        garageOn = true;
        menuOn = false;

        garageMenu.SetActive(true);
        buttons.SetActive(false);
        backButton.SetActive(true);
        // Browsing starts at the saved car, because the index comes from the SelectedCar pref on
        // each entry.
        carSelectSystem.currentCar = PlayerPrefs.GetInt("SelectedCar");

    }

    /// <summary>
    /// Opens settings. While optionsMenu is active, the Update menu branch skips the title, so the
    /// Settings header set here stays.
    /// </summary>
    public void Options()
    {
        buttons.SetActive(false);
        optionsMenu.SetActive(true);
        backButton.SetActive(true);

        if (PlayerPrefs.GetString("Language") == "TR")
        {
            panelHeaderText.text = "Ayarlar";
        }
        else if (PlayerPrefs.GetString("Language") == "ALM")
        {
            panelHeaderText.text = "Einstellungen";
        }
        else
        {
            panelHeaderText.text = "Settings";
        }

    }

    /// <summary>
    /// Reads the toggle's new state. On pauses the music source and stores 1; off calls Play and
    /// stores 0.
    /// </summary>
    public void Music()
    {
        if (musicToggle.isOn)
        {
            music.Pause();
            PlayerPrefs.SetInt("Music", 1);
        } else
        {
            music.Play();
            PlayerPrefs.SetInt("Music", 0);
        }
    }

    /// <summary>
    /// AudioListener.pause is global, so this affects every listener-driven sound in the scene, not
    /// just the menu's. On stores 1 and off stores 0.
    /// </summary>
    public void Sound()
    {
        if (soundToggle.isOn)
        {
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    /// <summary>
    /// Each branch sets the two RCC steering flags, gives the chosen button its active sprite and
    /// the other two their inactive sprites, and colors each button's first child label. Buttons
    /// mode is both flags false.
    /// </summary>
    public void Control(string controlType)
    {
        if (controlType == "Steering Wheel")
        {
            RCCSettings.useAccelerometerForSteering = false;
            RCCSettings.useSteeringWheelForSteering = true;

            steeringWheelControl.image.sprite = controlSprites[3];
            tiltControl.image.sprite = controlSprites[0];
            buttonControl.image.sprite = controlSprites[4];

            steeringWheelControl.transform.GetChild(0).GetComponent<Text>().color = ActiveColor;
            tiltControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
            buttonControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
        }

        else if (controlType == "Buttons")
        {
            RCCSettings.useAccelerometerForSteering = false;
            RCCSettings.useSteeringWheelForSteering = false;

            buttonControl.image.sprite = controlSprites[5];
            steeringWheelControl.image.sprite = controlSprites[2];
            tiltControl.image.sprite = controlSprites[0];

            steeringWheelControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
            tiltControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
            buttonControl.transform.GetChild(0).GetComponent<Text>().color = ActiveColor;
        }

        else if (controlType == "Tilt")
        {
            RCCSettings.useAccelerometerForSteering = true;
            RCCSettings.useSteeringWheelForSteering = false;

            tiltControl.image.sprite = controlSprites[1];
            steeringWheelControl.image.sprite = controlSprites[2];
            buttonControl.image.sprite = controlSprites[4];

            steeringWheelControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
            tiltControl.transform.GetChild(0).GetComponent<Text>().color = ActiveColor;
            buttonControl.transform.GetChild(0).GetComponent<Text>().color = DisableColor;
        }

        // Saved even when no branch matched, so an unknown type is stored exactly as given.
        PlayerPrefs.SetString("ControlType", controlType);
    }

    public Slider gearChangerSlider;
    public void GearChanger()
    {
        // Any slider value other than exactly 0 counts as gears on and stores 1. Awake maps the
        // stored value back to slider 0 or 1.
        if (gearChangerSlider.value == 0)
        {
            print("gear olmayacak");
            PlayerPrefs.SetInt("Gear", 0);
        }
        else
        {
            print("gear olacak");
            PlayerPrefs.SetInt("Gear", 1);
        }
    }

    /// <summary>
    /// Applies the Unity quality level, saves it, then relights the labels. For example,
    /// setQualityLevel(5) makes High ActiveColor and Low and Medium DisableColor.
    /// </summary>
    public void setQualityLevel(int whichLevel)
    {
        QualitySettings.SetQualityLevel(whichLevel);

        PlayerPrefs.SetInt("QualityLevel", whichLevel);

        // Reading back the pref just written gives whichLevel itself.
        if (PlayerPrefs.GetInt("QualityLevel") == 0)
        {
            LowText.GetComponent<Text>().color = ActiveColor;
        } else
        {
            LowText.GetComponent<Text>().color = DisableColor;
        }

        if (PlayerPrefs.GetInt("QualityLevel") == 3)
        {
            MediumText.GetComponent<Text>().color = ActiveColor;
        }
        else
        {
            MediumText.GetComponent<Text>().color = DisableColor;
        }


        if (PlayerPrefs.GetInt("QualityLevel") == 5)
        {
            HighText.GetComponent<Text>().color = ActiveColor;
        }
        else
        {
            HighText.GetComponent<Text>().color = DisableColor;
        }
    }

    public Text LowText, MediumText, HighText;

    public Color ActiveColor, DisableColor;

    /// <summary>
    /// Rebuilt from the Units pref on every KMHChanger call, so it carries nothing from one call to
    /// the next.
    /// </summary>
    int unitsIndex;
    /// <summary>
    /// Flips the units. A saved "MPH" gives unitsIndex = 1, then 1-1 = 0, so it switches to KMH;
    /// any other value, empty included, switches to MPH.
    /// </summary>
    public void KMHChanger()
    {
        if (PlayerPrefs.GetString("Units") == "MPH")
        {
            unitsIndex = 1;
        }
        else
        {
            unitsIndex = 0;
        }

        unitsIndex = 1 - unitsIndex;

        if (unitsIndex == 1)
        {
            KMHChangerText.text = "MPH";
            RCCSettings.units = RCC_Settings.Units.MPH;
            PlayerPrefs.SetString("Units", "MPH");
        }

        else
        {
            KMHChangerText.text = "KMH";
            RCCSettings.units = RCC_Settings.Units.KMH;
            PlayerPrefs.SetString("Units", "KMH");
        }

    }

    /// <summary>
    /// Opens a fixed external store page through Application.OpenURL.
    /// </summary>
    public void MoreGames()
    {
        Application.OpenURL("https://itunes.apple.com/tr/developer/sample-developer/id0000000000");
    }

    public void OpenShop()
    {
        ShopMenu.SetActive(true);
    }
    public void CloseShop()
    {
        ShopMenu.SetActive(false);
    }

    /// <summary>
    /// Opens the info panel. Back's info branch closes it and restores the title.
    /// </summary>
    public void Credits()
    {
        buttons.SetActive(false); 
        infoMenu.SetActive(true);
        backButton.SetActive(true);

        if (PlayerPrefs.GetString("Language") == "TR")
        {
            panelHeaderText.text = "Geliştiriciler";
        }
        else if (PlayerPrefs.GetString("Language") == "ALM")
        {
            panelHeaderText.text = "Entwickler";
        }
        else
        {
            panelHeaderText.text = "Developers";
        }
    }

    /// <summary>
    /// Switches Update to the customize camera and lays out the spoiler controls according to
    /// whether the current car's hasSpoiler component reports a spoiler.
    /// </summary>
    public void Customize()
    {
        customizeOn = true;
        menuOn = false;
        garageOn = false;
        backButton.SetActive(true);

        // Without a spoiler, the spoiler button, arrows and colors are hidden and the wheel smoke
        // button moves into the spoiler button's spot. With a spoiler, everything shows and the
        // smoke button goes back to its own spot.
        if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
        {
            selectSpoilerButton.SetActive(false);
            arrowButtons.SetActive(false);
            colors.SetActive(false);
            wheelSmokeButton.transform.position = selectSpoilerButtonTransform.position;
        }
        else
        {
            selectSpoilerButton.SetActive(true);
            arrowButtons.SetActive(true);
            colors.SetActive(true);
            wheelSmokeButton.transform.position = wheelSmokeButtonTransform.position;
        }

        // The palette is hidden for a car without a spoiler. This method does not re-show it for a
        // car that has one.
        if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
        {
            palette.SetActive(false);
        }


        // An idSpoiler of 0 is treated as no spoiler, so the label reads Removed; any other id
        // reads Selected. Both calls pass color 1, a red tint.
        if (PlayerPrefs.GetInt("idSpoiler") == 0)
        {
            selectedSpoiler(1, 1);
        }
        else
        {
            selectedSpoiler(1, 0);
        }
    }

    public void SelectSpoiler()
    {
        // Stores the currentSpoiler index of the first BuildCarSystem found under the current car,
        // then relabels the button the same way Customize does.
        PlayerPrefs.SetInt("idSpoiler", carSelectSystem.cars[carSelectSystem.currentCar].GetComponentInChildren<BuildCarSystem>().currentSpoiler);
        if (PlayerPrefs.GetInt("idSpoiler") == 0)
        {
            selectedSpoiler(1, 1);
        } 
        else
        {
            selectedSpoiler(1, 0);
        }
            
    }

    public void selectedSpoiler(int color, int remove)
    {
        // color becomes the red channel at alpha 0.4, so 1 gives translucent red and 0 gives
        // translucent black. With color 1 the label reports the state (remove 1 Removed, 0
        // Selected). Any other color offers the action (remove 1 Remove Spoiler, 0 Select
        // Spoiler), each in TR, ALM or English.
        selectSpoilerButton.GetComponent<Image>().color = new Color(color, 0, 0, .4f);

        if (color == 1)
        {
            if (remove == 1)
            {
                if (PlayerPrefs.GetString("Language") == "TR")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Kaldırıldı";
                }
                else if (PlayerPrefs.GetString("Language") == "ALM")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Entfernt";
                }
                else
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Removed";
                }
            }

            else
            {
                if (PlayerPrefs.GetString("Language") == "TR")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Seçildi";
                }
                else if (PlayerPrefs.GetString("Language") == "ALM")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Ausgewahlt";
                }
                else
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Selected";
                }
            }
        }
        else
        {
            if (remove == 1)
            {
                if (PlayerPrefs.GetString("Language") == "TR")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Spoileri Kaldır";
                }
                else if (PlayerPrefs.GetString("Language") == "ALM")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Spoiler Entfernen";
                }
                else
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Remove Spoiler";
                }

            }
            else
            {
                if (PlayerPrefs.GetString("Language") == "TR")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Spoileri Seç";
                }
                else if (PlayerPrefs.GetString("Language") == "ALM")
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Spoiler Auswahlen";
                }
                else
                {
                    selectSpoilerButton.GetComponentInChildren<Text>().text = "Select Spoiler";
                }
            }
        }
    }

    public void SaveCustomize()
    {
        // Saves the previewed stats first, then turns off smoke and exhaust flame. This is the one
        // step Back's smoke branch does not take.
        RCC_Customization.SaveStats(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>());
        RCC_Customization.SetSmokeParticle(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(),false);
        RCC_Customization.SetExhaustFlame(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(),false);
        // Restores the spoiler controls exactly as Customize lays them out, since ShowSmokeColor
        // had hidden the spoiler button and arrows.
        if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
        {
            selectSpoilerButton.SetActive(false);
            arrowButtons.SetActive(false);
            colors.SetActive(false);
        }
        else
        {
            selectSpoilerButton.SetActive(true);
            arrowButtons.SetActive(true);
            colors.SetActive(true);
        }

        if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
        {
            palette.SetActive(false);
        }

        // Leaves the controller running for 3 more seconds, then CloseRCC disables it. Invoke
        // finds CloseRCC by name, so renaming that method breaks this call silently.
        Invoke("CloseRCC", 3f);

        saveButton.SetActive(false);
        wheelSmokeButton.SetActive(true);
        // Clearing smokeOn sends Update back to the customize camera.
        smokeOn = false;
    }

    /// <summary>
    /// Reads currentCar at the moment it runs, 3 seconds after being invoked, and disables that
    /// car's controller.
    /// </summary>
    void CloseRCC()
    {
        carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>().enabled = false;
    }

    #endregion

    #region Gameplay Scenes


    /// <summary>
    /// City and City2 load their With Traffic variants when isTrafficMode is true. Any other
    /// levelName loads nothing.
    /// </summary>
    public void OpenScene(string levelName)
    {
        if (levelName == "City")
        {
            if (isTrafficMode == true)
            {
                SceneManager.LoadScene("City With Traffic");
            }

            else
            {
                SceneManager.LoadScene("City");
            }
        }

        if (levelName == "City2")
        {
            if (isTrafficMode == true)
            {
                SceneManager.LoadScene("City2 With Traffic");
            }

            else
            {
                SceneManager.LoadScene("City2");
            }
        }

    }


    public void ShowSmokeColor()
    {
        // Enables the controller before LoadStats and the two effect calls turn on smoke and
        // exhaust flame as a preview. SaveCustomize and Back later schedule CloseRCC to disable it
        // again.
        carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>().enabled = true;
        RCC_Customization.LoadStats(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>());
        smokeOn = true;

        // Hides the arrows, spoiler and smoke buttons and shows colors and save, so only the smoke
        // color choice remains until save or back.
        arrowButtons.SetActive(false);

        saveButton.SetActive(true);

        selectSpoilerButton.SetActive(false);
        wheelSmokeButton.SetActive(false);
        colors.SetActive(true);
        RCC_Customization.SetSmokeParticle(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(),true);
        RCC_Customization.SetExhaustFlame(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(),true);
    }

    #endregion

    #region Back & SceneMenu Button

    /// <summary>
    /// Wraps Back, which Update also calls directly on Escape.
    /// </summary>
    public void BackToMainMenu()
    {
        Back();
    }

    /// <summary>
    /// Runs two separate chains in turn. The first handles garage or customize; the second handles
    /// info, options, game mode, map select or the advertisement panel. So one call can close one
    /// panel from each chain.
    /// </summary>
    public void Back()
    {
        #region Garage Back

        if (garageOn)
        {
            garageOn = false;
            menuOn = true;
            garageMenu.SetActive(false);
            buttons.SetActive(true);
            dailyRewardButton.SetActive(true);
            insufficientMoneyText.SetActive(false);
            carSelectSystem.ShowSelectedCar();
        }

        #endregion

        #region Customize Back

        else if (customizeOn)
        {
            // Outside the smoke preview, Back leaves customize for the garage. Inside it, Back
            // only ends the preview, repeating SaveCustomize without SaveStats, and customize
            // stays open.
            if (!smokeOn)
            {
                customizeMenu.SetActive(false);
                customizeOn = false;
                garageOn = true;
                menuOn = false;
                arrowButtons.SetActive(true);
            }
            else
            {
                RCC_Customization.SetSmokeParticle(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(), false);
                RCC_Customization.SetExhaustFlame(carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<RCC_CarControllerV3>(),false);
                if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
                {
                    selectSpoilerButton.SetActive(false);
                    arrowButtons.SetActive(false);
                    colors.SetActive(false);
                }
                else
                {
                    selectSpoilerButton.SetActive(true);
                    arrowButtons.SetActive(true);
                    colors.SetActive(true);
                }

                if (!carSelectSystem.cars[carSelectSystem.currentCar].GetComponent<hasSpoiler>().Spoiler)
                {
                    palette.SetActive(false);
                }

                Invoke("CloseRCC", 3f);

                saveButton.SetActive(false);
                wheelSmokeButton.SetActive(true);
                smokeOn = false;
            }
            // customizeOn is false after the first branch and still true after the second, so the
            // menu hides only when customize was actually left.
            customizeMenu.SetActive(customizeOn);
        }

        #endregion

        #region Info Back

        if (infoMenu.activeInHierarchy)
        {
            buttons.gameObject.SetActive(true);
            infoMenu.SetActive(false);
            dailyRewardButton.SetActive(true);

            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
        }

        #endregion

        #region Options Back

        else if (optionsMenu.activeInHierarchy)
        {
            buttons.gameObject.SetActive(true);
            optionsMenu.SetActive(false);
            dailyRewardButton.SetActive(true);

            if (PlayerPrefs.GetString("Language") == "TR")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else if (PlayerPrefs.GetString("Language") == "ALM")
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
            else
            {
                panelHeaderText.text = "Racing in Drift: Car Driving";
            }
        }

        #endregion

        #region Drive Back

        else if (gameModeMenu.activeInHierarchy)
        {
            gameModeMenu.SetActive(false);
            buttons.gameObject.SetActive(true);
            dailyRewardButton.SetActive(true);
        }

        #endregion

        #region Map Select Back
        else if (mapSelectMenu.activeInHierarchy)
        {
            // Going back from map select undoes the mode choice. The flags and the CheckPointMode
            // pref are cleared so the next pick starts from no mode.
            gameModeMenu.SetActive(true);
            mapSelectMenu.SetActive(false);

            isTrafficMode = false;
            isCheckpointMode = false;
            isFreeMode = false;

            PlayerPrefs.SetInt("CheckPointMode", 0);
        }

        #endregion

        else if (advertisementPanel.activeInHierarchy)
        {
            advertisementPanel.SetActive(false);
        }
    }

#endregion
}
