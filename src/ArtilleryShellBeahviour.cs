/*
 * Flies a shell straight ahead and resolves its first collision. A hit on the "MyShip" object
 * lowers that ship's health bar and spawns one effect; any other hit spawns a different effect.
 * Either way the shell is destroyed, and a coroutine destroys it after three seconds if it hits
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class ArtilleryShellBeahviour : MonoBehaviour {
	public GameObject artilleryshellpar;
	public GameObject otherpar;
	void Start () {
		StartCoroutine(FinalizeParticle());
	}
	
	void Update () {
		// Moves 70 units per second along the shell's own forward axis, so the rotation it spawns
		// with sets its path.
		transform.Translate(0,0,70*Time.deltaTime);
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "MyShip")
		{
			// Levels 1 and 2 take 0.05 from the health bar, levels 3 and 4 take 0.025, and every
			// other level takes 0.033.
			if(GlobalScripts.GlobalInfo.levelnumber == 1 || GlobalScripts.GlobalInfo.levelnumber == 2)
			{
				col.gameObject.transform.GetComponent<ShipController>().myhealthbar -= 0.05f;
			}
			else if(GlobalScripts.GlobalInfo.levelnumber == 3 || GlobalScripts.GlobalInfo.levelnumber == 4)
			{
				col.gameObject.transform.GetComponent<ShipController>().myhealthbar -= 0.025f;
			}
			else
			{
				col.gameObject.transform.GetComponent<ShipController>().myhealthbar -= 0.033f;
			}
			
			Instantiate(artilleryshellpar, col.contacts[0].point, Quaternion.identity);
			Destroy(gameObject);
		}
		else
		{
			Instantiate(otherpar, col.contacts[0].point, Quaternion.identity);
			Destroy(gameObject);
		}
	}

	IEnumerator FinalizeParticle()
	{
		yield return new WaitForSeconds(3);
		Destroy(gameObject);
	}
}
