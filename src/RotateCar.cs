/*
 * Turns the object about the world up axis by horizontal mouse drag times rotationSpeed, converted
 * to radians.
 */
using UnityEngine;

public class RotateCar : MonoBehaviour
{
   
    private Quaternion DefaultRot = Quaternion.identity;
    public float rotationSpeed;


    private void OnMouseDrag()
    {
        float rotX = Input.GetAxis("Mouse X") * rotationSpeed * Mathf.Deg2Rad;

        
        transform.RotateAround(Vector3.up, -rotX);
    }

}
