/*
 * Translates the pause menu labels into Turkish, German or English. Awake reads the saved Language
 * code and calls the matching Set method, which saves that code again and fills the Text fields;
 * the score labels are filled only when the loaded scene is DriftArena.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageSystemForPause : MonoBehaviour {

public Text gamePausedText;
public Text resumeTest;
public Text restartText;
public Text returnToMenuText;
public Text languageText;
public Text creditsText;

public Text controlsText;
public Text tiltControlText;
public Text steeringWheelControlText;
public Text buttonsControlText;

public Text rateUsText;

public Text scoreText;
public Text moneyEarnedText;
public Text highScoreText;

void Awake () {

// A missing key makes GetString return an empty string, which matches neither code, so English is
// used and SetEnglish then saves ENG.
if(PlayerPrefs.GetString("Language") == "TR")
	{
		SetTurkish();
	} else if(PlayerPrefs.GetString("Language") == "ALM")
	{
		SetGerman();
	} else
	{
		SetEnglish();
	}

}

// Türkçe
public void SetTurkish()
    {
	
	// Saving here means that calling this public method directly also changes the stored language,
	// not only the labels.
	PlayerPrefs.SetString("Language","TR");
	
	gamePausedText.text = "OYUN DURDURULDU";
	resumeTest.text = "Devam et";
	restartText.text = "Yeniden Başlat";
	returnToMenuText.text = "Menüye Dön";
	languageText.text = "DİL";
	creditsText.text = "GELİŞTİRİCİLER";
        controlsText.text = "KONTROL";
        
        tiltControlText.text = "Sensör";
       steeringWheelControlText.text = "Direksiyon";
       buttonsControlText.text = "Buton";

       rateUsText.text = "BİZİ OYLA!";

	// The score, money and high score labels are written only in the DriftArena scene, so in other
	// scenes these three fields are never dereferenced and may stay unassigned.
	if(Application.loadedLevelName == "DriftArena")
	{
	
	scoreText.text = "Skor :";
	moneyEarnedText.text = "Kazanılan Para :";
	highScoreText.text = "Yüksek Skor :";
	
	}

}
    
// Almanca
public void SetGerman()
    {
	
	PlayerPrefs.SetString("Language","ALM");
	
	gamePausedText.text = "SPIEL PAUSIERT";
	resumeTest.text = "Fortsetzen";
	restartText.text = "Neustart";
	returnToMenuText.text = "Zurück zum Menü";
	languageText.text = "SPRACHE";
	creditsText.text = "ENTWICKLER";
        controlsText.text = "KONTROLLEN";
        
        tiltControlText.text = "Neigung";
       steeringWheelControlText.text = "Lenkrad";
       buttonsControlText.text = "Taste";

       rateUsText.text = "BEWERTEN SIE UNS!";

// Same DriftArena check as in SetTurkish; the scene name must match exactly, including case.
if(Application.loadedLevelName == "DriftArena")
	{
	
	scoreText.text = "Ergebnis :";
	moneyEarnedText.text = "Verdientes Geld :";
	highScoreText.text = "Highscore :";
	
	}

}
    
// İngilizce
public void SetEnglish()
    {
	
	PlayerPrefs.SetString("Language","ENG");
	
	gamePausedText.text = "GAME PAUSED";
	resumeTest.text = "Resume";
	restartText.text = "Restart";
	returnToMenuText.text = "Return to Menu";
	languageText.text = "LANGUAGE";
	creditsText.text = "DEVELOPERS";
        controlsText.text = "CONTROLS";
        tiltControlText.text = "Tilt";
       steeringWheelControlText.text = "Steering";
       buttonsControlText.text = "Button";

rateUsText.text = "RATE US!";

if(Application.loadedLevelName == "DriftArena")
	{
	
	scoreText.text = "Score :";
	moneyEarnedText.text = "Money Earned :";
	highScoreText.text = "High Score :";
	
	}

}

}
