/*
 * Hides a package whose collection was saved earlier and colours the rest. Start reads a saved
 * flag under the object's name, then assigns the material matching _packageType.
 */
using UnityEngine;

public class PackageType : MonoBehaviour
{
    public enum Package
    { Green,Blue,Red}
    public Package _packageType;
    public Material greenPackageMat;
    public Material bluePackageMat;
    public Material redPackageMat;
    public bool isCollected;
    // Start is called before the first frame update
    void Start()
    {
        // Keyed by the GameObject's name, so packages with the same name share one flag; a missing
        // key reads 0, so a new package stays visible.
        if(PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            gameObject.SetActive(false);
            isCollected = true;
        }
        else
        {
            gameObject.SetActive(true);
            isCollected = false;
        }
        if(_packageType == Package.Green)
        {
            GetComponent<Renderer>().material = greenPackageMat;
        }
        else if(_packageType == Package.Blue)
        {
            GetComponent<Renderer>().material = bluePackageMat;

        }
        else if(_packageType == Package.Red)
        {
            GetComponent<Renderer>().material = redPackageMat;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
