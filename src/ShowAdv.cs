/*
 * Component with an empty Start, so it does nothing at runtime.
 */
using UnityEngine;


public class ShowAdv : MonoBehaviour
{
    void Start()
    {
       
    }

   
}
