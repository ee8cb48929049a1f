/*
 * Once the object tagged Player comes within minDistance, this object either deactivates itself
 * when CheckPointMode is 1 or starts turning to face the player every 0.1 seconds.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour {

public GameObject cameraObject;

private GameObject player;
public float minDistance = 35.0f;

	// Use this for initialization
	void Start () {

	minDistance = 35.0f;

	player = GameObject.FindGameObjectWithTag ("Player");

	}
	
	// Update is called once per frame
	void  Update () {
	
	if	(Vector3.Distance(transform.position, player.transform.position) <= minDistance)
	{

	if(PlayerPrefs.GetInt("CheckPointMode") == 1)
	{
	
	gameObject.SetActive(false);
	return;
	
	}

		InvokeRepeating("LookAtPlayer", 0.1f, 0.1f);

	}

	}

	void LookAtPlayer () {

	transform.LookAt(player.transform);

	}

}
