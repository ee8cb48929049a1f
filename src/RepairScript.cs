using UnityEngine;

public class RepairScript : MonoBehaviour
{
    RCC_CarControllerV3 script;


    // Start is called before the first frame update
    void Start()
    {
        // Binds to the first object tagged "acaa", which must carry RCC_CarControllerV3 when Start
        // runs.
        script = GameObject.FindGameObjectWithTag("acaa").GetComponent<RCC_CarControllerV3>();
    }

    public void RepairCar()
    {
        script.repairNow = true;
    }
}
