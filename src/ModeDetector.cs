/*
 * Runs once when the loaded scene is named exactly City. It turns the player's checkpointSystem on
 * when the menu stored CheckPointMode as 1, and off otherwise. It then hides each money bonus
 * child whose own name is stored in PlayerPrefs as 1.
 */
using UnityEngine;

public class ModeDetector : MonoBehaviour
{
    public GameObject[] moneyBonusObjects;
    public GameObject moneyBonus;

    void Start()
    {
        // Scenes named City With Traffic or City2 do not match, so nothing here runs in them.
        if (Application.loadedLevelName == "City")
        {
            if (PlayerPrefs.GetInt("CheckPointMode") == 1)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<checkpointSystem>().enabled = true;

            }
            else if (PlayerPrefs.GetInt("CheckPointMode") != 1)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<checkpointSystem>().enabled = false;
            }
        }

        if (Application.loadedLevelName == "City")
        {

            // A null moneyBonus gives a zero-length array, and the loop is skipped.
            int lengthOfMoneyBonus = 0;
            if (moneyBonus != null)
            {
                lengthOfMoneyBonus = moneyBonus.transform.childCount;
            }
            moneyBonusObjects = new GameObject[lengthOfMoneyBonus];

            for (int i = 0; i < lengthOfMoneyBonus; i++)
            {
                moneyBonusObjects[i] = moneyBonus.transform.GetChild(i).gameObject;

                // Each child's own name is its PlayerPrefs key. A value of 1 hides the child; 0,
                // or no key, shows it.
                if (PlayerPrefs.GetInt(moneyBonusObjects[i].name) == 1)
                {
                    moneyBonusObjects[i].SetActive(false);
                } else
                {
                    moneyBonusObjects[i].SetActive(true);
                }
            }
        }
        }
}
