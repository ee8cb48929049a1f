/*
 * Loading-screen setup that pauses the music if the Music setting is on, shows the loading label
 * in the saved or detected language, and loads the Garage scene three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class languageSystemForLoading : MonoBehaviour {

public Text loadingText;

void Awake()
     {

// A Music value of 1 pauses the AudioSource on the object tagged Music; any other value leaves it
// playing.
if(PlayerPrefs.GetInt("Music") == 1)
         {
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().Pause();
	 }

        if(PlayerPrefs.HasKey("Language"))
        {
            if(PlayerPrefs.GetString("Language") == "TR")
            {
                 loadingText.text = "Yükleniyor...";
            } else if(PlayerPrefs.GetString("Language") == "ALM")
            {
                loadingText.text = "Laden...";
            } else
            {
                loadingText.text = "Loading...";
            }

        } else if(Application.systemLanguage == SystemLanguage.Turkish)
        {
            // Unlike the saved-code branch, the detection branches store the code here, so scenes
            // loaded later read the same language.
            loadingText.text = "Yükleniyor...";
            PlayerPrefs.SetString("Language","TR");
        } else if(Application.systemLanguage == SystemLanguage.German)
        {
            loadingText.text = "Laden...";
            PlayerPrefs.SetString("Language","ALM");
        } else
        {
            loadingText.text = "Loading...";
            PlayerPrefs.SetString("Language","ENG");
        }

    Invoke("loadScene",3f);
    
}

public void loadScene()
    {

    SceneManager.LoadScene("Garage");
    
    }

}
