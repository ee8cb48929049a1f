/*
 * Holds the spoiler index of a car body; the garage scene sets it for each car.
 */
using UnityEngine;

public class BuildCarSystem : MonoBehaviour
{
    public int currentSpoiler;
}
