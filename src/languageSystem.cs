/*
 * Translates the main menu, settings, garage, daily-reward and shop labels into Turkish, German or
 * English by writing fixed strings into Text fields assigned in the Inspector. Awake picks the
 * language from the saved "Language" PlayerPrefs code or, when no code is saved, from the system
 * language, and calls one of the three Set methods; changeLanguage lets UI callers switch later.
 * Each Set method first saves its code (TR, ALM or ENG), so the choice outlives the session, then
 * rewrites the labels, touching the reward buttons and panel header only when their panels are
 * active. All referenced fields and array slots must be assigned, or the assignments throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class languageSystem : MonoBehaviour {

/// <summary>
/// Each Set method tests this with activeInHierarchy to decide whether panelHeaderText gets the
/// translated settings title.
/// </summary>
public GameObject settingsPanel;

public Text panelHeaderText;

public Text creditsText;
public Text optionsText;
public Text driveText;
public Text garageText;
public Text moreGamesText;
public Text aboutUsText;

// Settings Panel
public Text settingsText;
public Text languageText;
public Text soundText;
public Text controlsText;
public Text tiltControlText;
public Text steeringWheelControlText;
public Text buttonsControlText;
public Text gearText;
public Text onText;
public Text offText;
public Text graphicText;
public Text lowText;
public Text mediumText;
public Text highText;
public Text unitsText;
public Text checkPointModeText;
public Text freeModeText;
public Text trafficModeText;
public Text driftModeText;
public Text city1;
public Text city2;

// Garage
public Text selectText;
public Text selectedText;
public Text buyText;
public Text customizeText;
public Text wheelSmokeText;
public Text saveText;
public Text toUnlockText;
public Text reachText;
public Text orText;

public Text fiveDayText;

public Text insufficientMoneyText;

// Win Daily Rewards
public GameObject dailyRewardsPanel;
/// <summary>
/// Needs at least seven elements: each Set method writes indices 0 to 6, and a shorter array throws
/// IndexOutOfRangeException.
/// </summary>
public Text[] days;
/// <summary>
/// Any length works because it is looped over, but it is only relabeled while dailyRewardsPanel is
/// active in the hierarchy.
/// </summary>
public Text[] winRewardButtonsText;

// Buy Money
public Text[] BuyMoney;

public Text carText;

public Text loadingText;

// Use this for initialization
void  Awake () {

// A saved code takes priority over the device language: TR selects Turkish, ALM selects German,
// and any other saved value, ENG included, falls through to English.
if(PlayerPrefs.HasKey("Language"))
        {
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

        } else if(Application.systemLanguage == SystemLanguage.Turkish)
        {
            // No code has been saved yet, so the system language decides; the Set method called
            // next stores its code, so the next Awake takes the saved-code branch.
            print("TR");
            SetTurkish();
            return;
        } else if(Application.systemLanguage == SystemLanguage.German)
        {
            print("ALM");
            SetGerman();
            return;
        } else
        {
            print("ENG");
            SetEnglish();
            return;
        }

	}

// Türkçe
public void SetTurkish()
    {
	
	// The code is saved before any label is written, so later screens that read "Language" see the
	// new choice even if a label assignment below throws.
	PlayerPrefs.SetString("Language","TR");
	
	creditsText.text = "MAĞAZA";
	optionsText.text = "AYARLAR";
	driveText.text = "BAŞLA";
    garageText.text = "GARAJ";
    moreGamesText.text = "DAHA FAZLA";
    aboutUsText.text = "GELİŞTİRİCİLER";

settingsText.text = "Ayarlar";
languageText.text = "DİL";
soundText.text = "SES";
controlsText.text = "KONTROLLER";
tiltControlText.text = "Sensör";
steeringWheelControlText.text = "Direksiyon";
buttonsControlText.text = "Tuş";
gearText.text = "VİTES";
onText.text = "Açık";
offText.text = "Kapalı";
graphicText.text = "GRAFİK";
lowText.text = "Düşük";
mediumText.text = "Orta";
highText.text = "Yüksek";
unitsText.text = "BİRİMLER";
checkPointModeText.text = "Checkpoint Modu";
freeModeText.text = "Serbest Mod";
trafficModeText.text = "Trafik Mod";
driftModeText.text = "Drift Modu";
city1.text = "Şehir 1";
city2.text = "Şehir 2";

loadingText.text = "Yükleniyor...";

// Garage
selectText.text = "Seç";
selectedText.text = "Seçildi";
buyText.text = "Satın Al";
customizeText.text = "Özelleştir";
wheelSmokeText.text = "Tekerlek Dumanı";
saveText.text = "Kaydet";
toUnlockText.text = "Açmak İçin";
reachText.text = "-Ulaş";
orText.text = "ya da";

fiveDayText.text = "5 gün ard arda oyuna giriş yapın.";

insufficientMoneyText.text = "Yetersiz para ya da KM";

days[0].text = "İlk Gün";
days[1].text = "İkinci Gün";
days[2].text = "Üçüncü Gün";
days[3].text = "Dördüncü Gün";
days[4].text = "Beşinci Gün";
days[5].text = "Altıncı Gün";
days[6].text = "Yedinci Gün";

// The chained assignment gives all five pack buttons the same label, so BuyMoney must have at
// least five elements.
BuyMoney[0].text = BuyMoney[1].text = BuyMoney[2].text = BuyMoney[3].text = BuyMoney[4].text = "Satın Al";

// activeInHierarchy is false when the panel or any parent is inactive; the reward button labels
// then keep their old text until a Set method runs while the panel is visible.
if(dailyRewardsPanel.activeInHierarchy)
{

	for(int i = 0; i < winRewardButtonsText.Length; i++)
	{
	
		winRewardButtonsText[i].text = "ÖDÜLÜ AL";
	
	}

}

carText.text = "Araba";

// When settingsPanel is hidden, panelHeaderText keeps its current text, because these methods only
// supply the settings title.
if(settingsPanel.activeInHierarchy)
    {
    
    panelHeaderText.text = "Ayarlar";
    
    }

	}
    
// Almanca
public void SetGerman()
    {
	
	// Same layout as SetTurkish with German strings; the ALM code that Awake matches and the other
	// language scripts read is stored first.
	PlayerPrefs.SetString("Language","ALM");
	
	creditsText.text = "SHOP";
	optionsText.text = "EINSTELLUNGEN";
	driveText.text = "FAHRT";
    garageText.text = "GARAGE";
    moreGamesText.text = "MEHR SPIELE";
    aboutUsText.text = "ENTWICKLER";

settingsText.text = "Einstellungen";
languageText.text = "SPRACHE";
soundText.text = "KLINGEN";
controlsText.text = "KONTROLLEN";
tiltControlText.text = "Neigung";
steeringWheelControlText.text = "Lenkrad";
buttonsControlText.text = "Taste";
gearText.text = "GANG";
onText.text = "AN";
offText.text = "AUS";
graphicText.text = "GRAFIK";
lowText.text = "Niedrig";
mediumText.text = "Mittel";
highText.text = "Hoch";
unitsText.text = "EINHEITEN";
checkPointModeText.text = "Checkpoint Modus";
freeModeText.text = "Freier Modus";
trafficModeText.text = "Verkehrs Modus";
driftModeText.text = "Drift Modus";
city1.text = "Stadt 1";
city2.text = "Stadt 2";

loadingText.text = "Laden...";

// Garage
selectText.text = "WÄHLEN";
selectedText.text = "AUSGEWÄHLT";
buyText.text = "KAUFEN";
customizeText.text = "ANPASSEN";
wheelSmokeText.text = "Rad Rauch";
saveText.text = "Sparen";
toUnlockText.text = "AUFSCHLIESSEN";
reachText.text = "-Erreichen";
orText.text = "oder";

fiveDayText.text = "Melden Sie sich am Spiel für 5 Tage an.";

insufficientMoneyText.text = "Nicht genügend geld oder KM";

days[0].text = "Erster Tag";
days[1].text = "Zweiter Tag";
days[2].text = "Dritter Tag";
days[3].text = "Vierter Tag";
days[4].text = "Fünfter Tag";
days[5].text = "Sechster Tag";
days[6].text = "Siebte Tag";

BuyMoney[0].text = BuyMoney[1].text = BuyMoney[2].text = BuyMoney[3].text = BuyMoney[4].text = "Paket Kaufen";

if(dailyRewardsPanel.activeInHierarchy)
{

	for(int i = 0; i < winRewardButtonsText.Length; i++)
	{
	
		winRewardButtonsText[i].text = "GEWINNEN";
	
	}

}

carText.text = "Auto";

if(settingsPanel.activeInHierarchy)
    {
    
    panelHeaderText.text = "Einstellungen";
    
    }

	}

// İngilizce
public void SetEnglish()
    {
	
	// English is also the fallback for any unknown saved code or system language, and ENG is the
	// code stored for it.
	PlayerPrefs.SetString("Language","ENG");
	
	creditsText.text = "SHOP";
	optionsText.text = "SETTINGS";
	driveText.text = "DRIVE";
    garageText.text = "GARAGE";
    moreGamesText.text = "MORE GAMES";
    aboutUsText.text = "DEVELOPERS";

settingsText.text = "Settings";
languageText.text = "LANGUAGE";
soundText.text = "SOUND";
controlsText.text = "CONTROLS";
tiltControlText.text = "Tilt";
steeringWheelControlText.text = "Steering";
buttonsControlText.text = "Button";
gearText.text = "GEAR";
onText.text = "On";
offText.text = "Off";
graphicText.text = "GRAPHIC";
lowText.text = "Low";
mediumText.text = "Medium";
highText.text = "High";
unitsText.text = "UNITS";
checkPointModeText.text = "Checkpoint Mode";
freeModeText.text = "Free Mode";
trafficModeText.text = "Traffic Mode";
driftModeText.text = "Drift Mode";
city1.text = "City 1";
city2.text = "City 2";

loadingText.text = "Loading...";

// Garage
selectText.text = "Select";
selectedText.text = "Selected";
buyText.text = "Buy";
customizeText.text = "Customize";
wheelSmokeText.text = "Wheel Smoke";
saveText.text = "Save";
toUnlockText.text = "To Unlock";
reachText.text = "-Reach";
orText.text = "or";

fiveDayText.text = "Log in to the game for 5 days.";

insufficientMoneyText.text = "Insufficient money or KM";

days[0].text = "First Day";
days[1].text = "Second Day";
days[2].text = "Third Day";
days[3].text = "Fourth Day";
days[4].text = "Fifth Day";
days[5].text = "Sixth Day";
days[6].text = "Seventh Day";

BuyMoney[0].text = BuyMoney[1].text = BuyMoney[2].text = BuyMoney[3].text = BuyMoney[4].text = "Buy Pack";

if(dailyRewardsPanel.activeInHierarchy)
{

	for(int i = 0; i < winRewardButtonsText.Length; i++)
	{
	
		winRewardButtonsText[i].text = "WIN REWARD";
	
	}

}

carText.text = "Car";

if(settingsPanel.activeInHierarchy)
    {
    
    panelHeaderText.text = "Settings";
    
    }

	}

/// <summary>
/// Takes full language names, not the stored codes: "Turkish" and "German" are matched exactly, so
/// passing "TR" or null reaches the else branch and selects English.
/// </summary>
public void changeLanguage(string language)
{
	
	if(language == "Turkish")
	{
		SetTurkish();
	} else if(language == "German")
	{
		SetGerman();
	} else
	{
		SetEnglish();
	}

}

}
