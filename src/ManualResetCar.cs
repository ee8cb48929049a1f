/*
 * Passes a reset button press to the RCC_CarControllerV3 on the object tagged "acaa", which is
 * found once in Start.
 */
using UnityEngine;

public class ManualResetCar : MonoBehaviour {

private RCC_CarControllerV3 script;

// Use this for initialization
void Start () {

script = GameObject.FindGameObjectWithTag("acaa").GetComponent<RCC_CarControllerV3> ();

}
	
public void resetCarButton () {

script.ManualResetCar ();
	
}

}
