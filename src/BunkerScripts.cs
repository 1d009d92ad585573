/*
 * Runs an enemy bunker that turns its cannons toward the player ship and fires shells on timers.
 * Each frame, Update shows or hides the health bar to match the pause flag. While pd is nonzero
 * and the ship is within 300 units, it slerps each cannon toward the ship, and it fires when the
 * ship is inside a 35 degree cone and launching has started. HealthFunc lowers pd and clamps it at
 * zero, which makes the next Update deactivate the bunker.
 */
using UnityEngine;

public class BunkerScripts : MonoBehaviour {

	private GameObject mytank;
	private Vector3 offset;
	private float currentDistance;
	private bool shootflag;
	public Transform[] carrons;
	public GameObject bunkerShell;
	public GameObject bunkerFlame;
	public Transform[] carronSPs;
	private float shotTime;
	private float shotTime1;
	private float shotTime2;
	public GameObject myHealthbar;
	public float pd = 100;
	public float time = 6;
	void Start () {
		// A random jitter added to the ship's position when a shell is aimed, so shots scatter
		// slightly. It is rerolled every frame that the firing branch runs.
		offset.x = Random.Range(0f,0.5f);
		offset.y = Random.Range(0f,0.2f);
		offset.z = Random.Range(0f,0.5f);
		mytank = GameObject.FindGameObjectWithTag("MyShip");
	}
	

	void Update () 
	{
		if(GlobalScripts.GlobalInfo.isPause)
		{
			myHealthbar.SetActive(false);
		}
		else
		{
			myHealthbar.SetActive(true);
		}


		if(pd != 0)
		{

			currentDistance = Vector3.Distance(transform.position, mytank.transform.position);

			if(currentDistance < 300)
			{
				float angle = Vector3.Angle(transform.forward,(mytank.transform.position - transform.position).normalized);
			
				// shootflag changes only inside the cone, so outside it the flag keeps its last
				// value. Each shot clears it, and it is set again on the next frame inside the
				// cone.
				if(angle < 35)
				{
					if(GlobalScripts.GlobalInfo.isStartlauch)
					{
						shootflag = true;
					}
					else
					{
						shootflag = false;
					} 
				}
				for(int i = 0; i < carrons.Length; i++)
				{
					// Using the cannon's own height keeps the look direction level, so the cannons
					// turn only around the vertical axis.
					Vector3 dir = new Vector3(mytank.transform.position.x, carrons[i].position.y, mytank.transform.position.z);
					carrons[i].rotation = Quaternion.Slerp(carrons[i].rotation,Quaternion.LookRotation(dir - carrons[i].position),Time.deltaTime);
				}


				if(shootflag)
				{

					shotTime += Time.deltaTime;
					shotTime1 += Time.deltaTime;
					shotTime2 += Time.deltaTime;

					// With more than one spawn point, muzzles 0, 1 and 2 fire on separate 5, 6 and
					// 6.5 second timers. With a single spawn point, only shotTime2 is used,
					// compared against time.
					if(carronSPs.Length != 1)
					{
						if(shotTime >= 5)
						{
							Instantiate(bunkerFlame, carronSPs[0].position, carronSPs[0].rotation);
							GameObject newShell = Instantiate(bunkerShell, carronSPs[0].position, carronSPs[0].rotation) as GameObject;
							newShell.transform.LookAt(mytank.transform.position+offset);
							shotTime = 0;
							shootflag = false;


						}
						if(shotTime1 >= 6)
						{
							Instantiate(bunkerFlame, carronSPs[1].position, carronSPs[1].rotation);
							GameObject newShell = Instantiate(bunkerShell, carronSPs[1].position, carronSPs[1].rotation) as GameObject;
							newShell.transform.LookAt(mytank.transform.position+offset);
							shotTime1 = 0;
							shootflag = false;

						}
						if(shotTime2 >= 6.5f)
						{
							Instantiate(bunkerFlame, carronSPs[2].position, carronSPs[2].rotation);
							GameObject newShell = Instantiate(bunkerShell, carronSPs[2].position, carronSPs[2].rotation) as GameObject;
							newShell.transform.LookAt(mytank.transform.position+offset);
							shotTime2 = 0;
							shootflag = false;

						}
					}
					else
					{
						if(shotTime2 >= time)
						{
							Instantiate(bunkerFlame, carronSPs[0].position, carronSPs[0].rotation);
							GameObject newShell = Instantiate(bunkerShell, carronSPs[0].position, carronSPs[0].rotation) as GameObject;
							newShell.transform.LookAt(mytank.transform.position+offset);
							shotTime2 = 0;
							shootflag = false;
						}
					}
					offset.x = Random.Range(0f,0.5f);
					offset.y = Random.Range(0f,0.2f);
					offset.z = Random.Range(0f,0.5f);

				}
			}
		}
		else
		{
			gameObject.SetActive(false);

		}
	
	}

	public void HealthFunc(float damage)
	{
		pd -= damage;
		// Clamping pd to zero makes the pd != 0 check in Update fail, so the bunker is deactivated
		// on the next frame.
		if(pd <= 0 )
		{
			pd = 0;
			GameManager.childcount--;
		}
	}
}
