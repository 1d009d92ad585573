using UnityEngine;

/// <summary>
/// Enemy ship. Moves ahead while pd, its health, is above 0; at 0 it stops and sinks through the
/// DestroyShip on the same object.
/// </summary>
public class MoveAiTank : MonoBehaviour {

	public float pd = 100;
	public float speed = 1;

	void Update () {
		if(pd != 0) {
			transform.Translate(0,0,speed*Time.deltaTime);
		} else {
			GetComponent<DestroyShip>().enabled = true;
			enabled = false;
		}
	}

	public void HealthFunc(float damage)
	{
		pd -= damage;
		if(pd <= 0 )
		{
			pd = 0;
			GameManager.childcount--;
		}
	}
}
