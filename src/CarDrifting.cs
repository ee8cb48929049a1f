/*
 * Keeps a drift run's game-over flag and earned money, and sets its drift label in the language
 * stored under "Language": Turkish for TR, German for ALM, English for anything else, including a
 * missing key.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDrifting : MonoBehaviour
{
    public bool isGameOver;
    public float earnedMoney;
    public Text driftText;

    public void GetLanguage()
    {
        if (PlayerPrefs.GetString("Language") == "TR")
        {
            driftText.text = "DRIFT PUANI";
        }
        else if (PlayerPrefs.GetString("Language") == "ALM")
        {
            driftText.text = "DRIFT PUNKTE";
        }
        else
        {
            driftText.text = "DRIFT POINTS";
        }
    }
}
