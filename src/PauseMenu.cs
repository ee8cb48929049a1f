/*
 * Runs the in-race pause screen and its settings. Update flips pauseOn on Escape and, every frame,
 * switches between the pause canvas with timeScale 0 and the driving canvas with timeScale 1, so
 * the buttons only need to change pauseOn. Restart and ReturnMenu restore timeScale, add the car's
 * earned money to the saved Money when a DriftArena race has ended, and load a scene. Control sets
 * the steering mode, recolours three option buttons and saves the choice, which Start applies
 * again on load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

    public Canvas pauseCanvas;
    public Canvas RCCCanvas;
    public GameObject CanvasDurdur;

    public GameObject gear;
    public GameObject handbrake;
    
    /// <summary>
    /// Start needs an object tagged Player that carries CarDrifting; Update and the payouts read
    /// from it.
    /// </summary>
    GameObject playerCar;
    CarDrifting driftingScript;

    public bool pauseOn;

    /// <summary>
    /// Refreshed from CarDrifting every Update, so Restart and ReturnMenu see the latest game-over
    /// state.
    /// </summary>
    bool isGameOver;

    public GameObject loadingScreen;

    public Color ActiveColor;
    public Color DisableColor;
    public Toggle musicToggle;
    public Toggle soundToggle;
    public AudioSource music;
    public Button tiltControl;
    public Button steeringWheelControl;
    public Button buttonControl;

    public Sprite[] controlSprites;

	void Start ()
	{
        pauseOn = false;
        playerCar = GameObject.FindGameObjectWithTag("Player");
        driftingScript = playerCar.GetComponent<CarDrifting>();
        // Applies the saved control type again; an unknown or missing value changes no settings or
        // sprites, but Control still saves it back unchanged.
        Control(PlayerPrefs.GetString("ControlType"));
        if (Application.loadedLevelName == "DriftArena")
        {
            gear.SetActive(false);
            // The handbrake takes the hidden gear's position, so no gap is left.
            handbrake.transform.position =gear.transform.position;
        }
       // Replaces any music source assigned in the inspector with the one tagged Music.
       music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();      
	}

    RCC_Settings RCCSettings
    {
        get { return RCC_Settings.Instance; }
    }

	void Update ()
    {
        // Escape flips the flag, and the branch below applies the change in the same frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pauseOn = !pauseOn;
        }

        isGameOver = playerCar.GetComponent<CarDrifting>().isGameOver;
        // Runs every frame, so timeScale and the canvases always follow pauseOn; timeScale 0 stops
        // physics and deltaTime-based motion, while Update itself keeps running.
        if (pauseOn)
        {
            RCCCanvas.gameObject.SetActive(false);
            pauseCanvas.gameObject.SetActive(true);
            Time.timeScale = 0;
      
        }
        else if (pauseOn == false)
        {
            Time.timeScale = 1;
            RCCCanvas.gameObject.SetActive(true);
            pauseCanvas.gameObject.SetActive(false);
            // GetLanguage is called on every unpaused frame in DriftArena, not only when play
            // resumes.
            if(Application.loadedLevelName== "DriftArena")
                playerCar.GetComponent<CarDrifting>().GetLanguage();
        }
    }
    public void Durdur()
    {
        CanvasDurdur.SetActive(true);
    }
    public void DurdurKapa()
    {
        CanvasDurdur.SetActive(false);
    }
    public void RestarCek()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    public void ReturnCek()
    {
        Application.LoadLevel("Garage");
    }
    public void Music()
    {
        // When the toggle is on, the music pauses; when it is off, playback resumes.
        if (musicToggle.isOn)
        {
            music.Pause();
        }
        else
        {
            music.Play();
        }

    }

    public void Sound()
    {
        // When the toggle is on, all audio is muted through the global AudioListener pause.
        if (soundToggle.isOn)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }
    public void PauseButton()
    {
        print("bastı,,");
        pauseOn = true;
    }
    public void Resume()
    {
        pauseOn = false;
        if (Application.loadedLevelName == "DriftArena")
            playerCar.GetComponent<CarDrifting>().GetLanguage();
    }   

    public void Restart()
    {
        // timeScale is reset first because this can be called from the paused state.
        Time.timeScale = 1;
        // Pays out only when the race has ended; CeilToInt rounds partial earnings up, so 12.2
        // earned adds 13 to Money.
        if (Application.loadedLevelName == "DriftArena" && isGameOver == true)
        {
            PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") + Mathf.CeilToInt(driftingScript.earnedMoney));
        }
        
            loadingScreen.SetActive(true);
        pauseOn = false;
        isGameOver = false;
        SceneManager.LoadScene(Application.loadedLevelName);
    }
    
    public void ReturnMenu()
    {

        Time.timeScale = 1;
        if (Application.loadedLevelName == "DriftArena" && isGameOver == true)
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + Mathf.CeilToInt(driftingScript.earnedMoney));
        }
        loadingScreen.SetActive(true);
        pauseOn = false;
        isGameOver = false;
        SceneManager.LoadScene("Garage",LoadSceneMode.Single);
    }
    public void Advertisement()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/example-page-000000");
    }
    /// <summary>
    /// Sprite indices as the branches use them: 0 and 1 are tilt off and on, 2 and 3 are wheel off
    /// and on, 4 and 5 are buttons off and on. The array needs at least six entries.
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
            // Buttons mode is the state with both accelerometer and wheel steering turned off.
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

        // Saved even when no branch matched.
        PlayerPrefs.SetString("ControlType", controlType);
    }
}
