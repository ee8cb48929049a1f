using UnityEngine;

public class CarSelectSystem : MonoBehaviour
{
    public GameObject[] cars;
    public int currentCar;

    void Start()
    {
        ShowSelectedCar();
    }

    /// <summary>
    /// Goes back to the saved car and shows it alone.
    /// </summary>
    public void ShowSelectedCar()
    {
        currentCar = PlayerPrefs.GetInt("SelectedCar");

        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(i == currentCar);
        }
    }
}
