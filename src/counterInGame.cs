/*
 * Counts play time and shows an interstitial every 150 seconds when the saved ReklamAlındıMı value
 * is 0, with a countdown text during the last five seconds. Start asks NewAdsScripts to request
 * the ad in advance.
 */
using UnityEngine;
using UnityEngine.UI;

public class counterInGame : MonoBehaviour
{
    public float timer;
    NewAdsScripts gads;
    public Text sayac;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        gads = GameObject.Find("NewGameAdScripts").GetComponent<NewAdsScripts>();
        sayac.gameObject.SetActive(false);
        gads.RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

         // From 145 seconds on, the text shows the seconds left rounded up, so a timer of 146.3
         // shows 4.
         if(timer >= 145)
        {
            sayac.gameObject.SetActive(true);

            if(PlayerPrefs.GetString("Language")== "TR")
                sayac.text = Mathf.CeilToInt(150 - timer).ToString() + " saniye içinde reklam";
           else  if (PlayerPrefs.GetString("Language") == "ALM")
                sayac.text = "Ad in .. " + Mathf.CeilToInt(150 - timer).ToString();
            else
                sayac.text = "Ad in .. " + Mathf.CeilToInt(150 - timer).ToString();
        }
        else
        {
            sayac.gameObject.SetActive(false);
        }
        if(timer > 150)
        {
            // The timer resets before the show call, so the cycle restarts even when no ad is
            // shown.
            timer = 0;           
            if (PlayerPrefs.GetInt("ReklamAlındıMı") == 0)
            {
                gads.ShowInterstitial();
            }
        }
    }
}
