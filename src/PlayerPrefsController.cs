/*
 * Drives the garage's unlock, buy and select UI from PlayerPrefs. Awake sets up a fresh save, or
 * remaps old car ownership keys once, then caches components from the same GameObject. Update
 * polls the current car index from CarSelectSystem each frame and rebuilds button and panel
 * visibility, the balance texts and the requirement texts from the saved Car keys, SelectedCar,
 * Money and KM. BuyCar, SelectCar and GiftCar only write PlayerPrefs, and the next Update shows
 * the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefsController : MonoBehaviour
{
     public CarSelectSystem carSelectSystemScript;
    public CarInfo carInfoScript;
     public MenuScript menuScript;
    /// <summary>
    /// Copied from CarSelectSystem on each Update and used as an index into neededKm, neededMoney
    /// and cars, so each of those needs an entry for every car index.
    /// </summary>
    public int currentCar;
    public int money;
    public int km;
    [Header("UI Elements")]
    public Image requirementsPanel;
    public Image lockImage;
    public Button selectButton;
    public Button buyButton;
    public Button customizeButton;
    public GameObject selectedIcon;
    public GameObject colors;
    public Text reachText;
    public GameObject reachMoneyIcon;
    public Text neededMoneyText;
    public Text neededKmText;
    public Text neededPackageText;
    public Text kmText;
    public Text moneyText;

    [Header("Car Requirements")]
    public int[] neededKm;
    public int[] neededMoney;

    public GameObject giftCarText;
    public GameObject insufficientMoneyText;
    public GameObject customizeMenu;
   
    void Awake()
    {
        // FirstPlay marks a save that has been set up. On the first run, Car keys below currentCar
        // are cleared, Car0 becomes owned and Money starts at 3000.
        if(PlayerPrefs.GetInt("FirstPlay") != 1)
        {
            for (int i = 0; i < currentCar; i++)
            {
                 PlayerPrefs.SetInt("Car" + i, 0);
            }
            PlayerPrefs.SetInt("Car0", 1);
            PlayerPrefs.SetInt("Money", 3000);
            PlayerPrefs.SetInt("FirstPlay", 1);

        }
        else if (PlayerPrefs.GetInt("ChangedCars") == 0)
        {          
            // Runs once per existing save, guarded by ChangedCars, and moves ownership from 7 to
            // 12, 6 to 10, 5 to 8, 4 to 5 and 3 to 4. The order matters: Car5 is moved out before
            // Car4 moves in, and Car4 before Car3 does, so an owner of Car4 ends up with Car5 and
            // not Car8.
            if (PlayerPrefs.GetInt("Car7") == 1)
            {
                PlayerPrefs.SetInt("Car12", 1);
                PlayerPrefs.SetInt("Car7", 0);

            }
            if (PlayerPrefs.GetInt("Car6") == 1)
            {
                PlayerPrefs.SetInt("Car10", 1);
                PlayerPrefs.SetInt("Car6", 0);
            }
            if (PlayerPrefs.GetInt("Car5") == 1)
            {
                PlayerPrefs.SetInt("Car8", 1);
                PlayerPrefs.SetInt("Car5", 0);
            }
            if(PlayerPrefs.GetInt("Car4") == 1)
            {
                PlayerPrefs.SetInt("Car5", 1);
                PlayerPrefs.SetInt("Car4", 0);
            }
            if( PlayerPrefs.GetInt("Car3")  == 1)
            {
                PlayerPrefs.SetInt("Car4", 1);
                PlayerPrefs.SetInt("Car3", 0);
            }
            PlayerPrefs.SetInt("ChangedCars", 1);
        }
        // Both components must be on this same GameObject.
        carSelectSystemScript = GetComponent<CarSelectSystem>();
        menuScript = GetComponent<MenuScript>();


    }

    void Update()
    {
        currentCar = carSelectSystemScript.currentCar;
        
            // A Car key value of 1 means the car is owned; any other value, including a missing
            // key, shows the locked state.
            if (PlayerPrefs.GetInt("Car" + currentCar) == 1)
        {
            lockImage.gameObject.SetActive(false);
            requirementsPanel.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);

            if (menuScript.garageOn == true)
            {

                colors.gameObject.SetActive(true);
                 customizeButton.gameObject.SetActive(true);
            }
          else if(menuScript.customizeOn == true)
            {
                customizeButton.gameObject.SetActive(false);
                customizeMenu.SetActive(true);
            }

            // For the selected car, the icon shows in the garage; in customize mode the select
            // button, the icon and the customize button are all hidden.
            if (PlayerPrefs.GetInt("SelectedCar") == currentCar && menuScript.garageOn == true)
            {
               selectButton.gameObject.SetActive(false);
               selectedIcon.SetActive(true);
            }
          else if (PlayerPrefs.GetInt("SelectedCar") == currentCar && menuScript.customizeOn == true)
            {
                selectButton.gameObject.SetActive(false);
                selectedIcon.SetActive(false);
                customizeButton.gameObject.SetActive(false);
             
            }
            else
            {
                // For an owned car that is not selected, the select button shows only outside
                // customize mode.
                if(menuScript.customizeOn == false)
                {
                    selectButton.gameObject.SetActive(true);
                   
                }
                else
                {
                    selectButton.gameObject.SetActive(false);
                }
                selectedIcon.SetActive(false);
            }
            
        }
        else
        {
            colors.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);
            requirementsPanel.gameObject.SetActive(true);
            selectButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(true);
            customizeButton.gameObject.SetActive(false);
            selectedIcon.SetActive(false);
        }
        money = PlayerPrefs.GetInt("Money");
        km = PlayerPrefs.GetInt("KM");
        kmText.text = PlayerPrefs.GetInt("KM").ToString();
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();
        neededKmText.text = neededKm[currentCar].ToString() + " KM";
        neededMoneyText.text = neededMoney[currentCar].ToString();
        carInfoScript = carSelectSystemScript.cars[currentCar].GetComponent<CarInfo>();
        // The saved count is keyed by neededPackageType's string followed by "Packages", the same
        // key that BuyCar checks.
        neededPackageText.text = "Collect "+ carInfoScript.packageQuantity.ToString() + " "+ carInfoScript.neededPackageType.ToString() + " packages.(" + PlayerPrefs.GetInt(carInfoScript.neededPackageType.ToString() + "Packages").ToString() + "/" + carInfoScript.packageQuantity+")";
        // Index 10 is the car that GiftCar unlocks.
        if (currentCar == 10)
        {
            giftCarText.SetActive(true);
        }
        else
        {
            giftCarText.SetActive(false);
        }
        
    }

    public void SelectCar()
    {
        PlayerPrefs.SetInt("SelectedCar", currentCar);
    }
    public void BuyCar()
    {
         // Package cars ignore money and km; a shortfall only logs a message and leaves
         // insufficientMoneyText hidden.
         if (carInfoScript.canBeBoughtWithPackage == true)
        {
            if (PlayerPrefs.GetInt(carInfoScript.neededPackageType.ToString() + "Packages") >= carInfoScript.packageQuantity)
            {
                PlayerPrefs.SetInt("Car" + currentCar, 1);
            }
            else
            {
                Debug.Log("Not worked");
            }
         }
        else if (money >= neededMoney[currentCar] && km >= neededKm[currentCar])
        {          
            // Money and km must both meet the thresholds, but only money is spent: 5000 money
            // buying a 3000 car leaves 2000, and km stays unchanged.
            money = money - neededMoney[currentCar];
            PlayerPrefs.SetInt("Money", money);
            PlayerPrefs.SetInt("Car" + currentCar, 1);
        }
        else
        {
            insufficientMoneyText.SetActive(true);
        }
        
    }

    /// <summary>
    /// Unlocks index 10 whatever the requirements.
    /// </summary>
    public void GiftCar()
    {
        PlayerPrefs.SetInt("Car10", 1);
    }
}
