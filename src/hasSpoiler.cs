/*
 * Marks whether a car has a spoiler; the garage sets it for the odd-numbered cars.
 */
using UnityEngine;

public class hasSpoiler : MonoBehaviour
{
    public bool Spoiler;
}
