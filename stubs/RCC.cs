// Stand-in for the RCC car-controller package, whose vehicle physics is not rebuilt: its calls only
// leave a state that can be read (steering and units settings, an upright car after a reset, the
// repair flag taken, smoke and exhaust flame on or off, the car's settings in PlayerPrefs).
using UnityEngine;

public class RCC_Settings
{
    public enum Units
    {
        KMH,
        MPH
    }

    static RCC_Settings instance;

    public static RCC_Settings Instance
    {
        get { return instance ?? (instance = new RCC_Settings()); }
    }

    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
    public Units units;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool repairNow;
    public bool smokeParticles;
    public bool exhaustFlames;

    void Update()
    {
        if (repairNow)
        {
            repairNow = false;
            Debug.Log(name + " repaired");
        }
    }

    /// <summary>Stands the car upright, keeping its heading.</summary>
    public void ManualResetCar()
    {
        var forward = transform.rotation * new Vector3(0, 0, 1);
        transform.rotation = Quaternion.Euler(0, System.MathF.Atan2(forward.x, forward.z) / Mathf.Deg2Rad, 0);
        Debug.Log(name + " reset");
    }
}

public static class RCC_Customization
{
    public static void SetSmokeParticle(RCC_CarControllerV3 car, bool state)
    {
        car.smokeParticles = state;
    }

    public static void SetExhaustFlame(RCC_CarControllerV3 car, bool state)
    {
        car.exhaustFlames = state;
    }

    /// <summary>Stores the car's settings under its name.</summary>
    public static void SaveStats(RCC_CarControllerV3 car)
    {
        PlayerPrefs.SetString(car.name, car.smokeParticles + "," + car.exhaustFlames);
    }

    public static void LoadStats(RCC_CarControllerV3 car)
    {
        var stats = PlayerPrefs.GetString(car.name).Split(',');
        if (stats.Length < 2) return;
        car.smokeParticles = bool.Parse(stats[0]);
        car.exhaustFlames = bool.Parse(stats[1]);
    }
}
