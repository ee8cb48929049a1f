/*
 * Holds whether a car can be bought with packages, and how many of which package type.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
    public int packageQuantity;
    public PackageType.Package neededPackageType;
    public bool canBeBoughtWithPackage;
}
