/*
 * An empty behaviour, which the game scenes put on the player object.
 */
using UnityEngine;

public class checkpointSystem : MonoBehaviour
{
}
