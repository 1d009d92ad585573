/*
 * Animates a sinking ship. It hides the health bar unless ismine is set, then each frame pitches
 * by speed and drifts forward and down.
 */
using UnityEngine;

public class DestroyShip : MonoBehaviour {

	public GameObject Health;
	public bool ismine;
	public float speed = 1.2f;
	public float speeddown = 0.07f;

	void Start ()
	{
		if(!ismine)
		{
			Health.SetActive(false);
		}
	}
	
	void Update () {
		transform.Rotate(Time.deltaTime*speed,0,0);
		transform.Translate(transform.forward*Time.deltaTime*0.2f, Space.World);
		transform.Translate(-transform.up*Time.deltaTime*speeddown, Space.World);
	}
}
