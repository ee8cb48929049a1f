/*
 * Each time it is enabled, sets this object's Text to the reward-video prompt for the saved
 * Language code: TR and ALM get their own text, and anything else gets English.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageSystemForAd : MonoBehaviour {

void OnEnable () {

if(PlayerPrefs.GetString("Language") == "TR")
	{
            GetComponent<Text>().text = "5,000 PARA KAZANMAK \n İÇİN VİDEO İZLE!";
      	} else if(PlayerPrefs.GetString("Language") == "ALM")
	{
            GetComponent<Text>().text = "5000 UHR VIDEOS \n GELD VERDIENEN";
      	} else
	{
            GetComponent<Text>().text = "WATCH A VIDEO AND \n GET 5,000 MONEY!";
          }

}

}
