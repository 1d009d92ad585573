/*
 * A homing missile. At spawn it reads the aim point once from the TurretController on the "MyShip"
 * object. It then flies forward at 50 units per second while turning toward that point. On impact
 * it damages tagged enemies through HealthFunc, spawns an explosion and destroys itself.
 */
using UnityEngine;

public class MissileBehaviour : MonoBehaviour {

	GameObject mainPlayer;
	private Vector3 offsetpos;
	public GameObject explosion;
	private Vector3 offset = Vector3.zero;
	private Vector3 realpos;
	public float jerky = 0.5f;

	// Use this for initialization
	void Start () {
		mainPlayer = GameObject.FindGameObjectWithTag("MyShip");
		// The target is captured only at spawn, so later aim changes do not steer missiles already
		// in flight.
		realpos = mainPlayer.GetComponent<TurretController>().realAimPos;
	}
	
	// Update is called once per frame
	void Update () {
		if(mainPlayer) {
			transform.Translate(Vector3.forward * Time.deltaTime*50,Space.Self);
			offsetpos = realpos +offset;
			// At jerky 0.5 and 60 fps, t is about 0.008 per frame, which gives a gradual turn; a
			// larger jerky turns more sharply.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(offsetpos - transform.position), Time.deltaTime * jerky);
		}
	}
	
	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "smallEnemy") {
			Destroy(gameObject);
			// Damage is sent only when the target's pd is nonzero: 100 for small enemies and 55
			// for big ones and bunkers. Destroy waits until the end of the frame, so the code
			// after it still runs.
			if(col.gameObject.GetComponent<MoveAiTank>().pd != 0) {
				col.gameObject.SendMessage("HealthFunc",100f,SendMessageOptions.DontRequireReceiver);	
			}
			Instantiate(explosion,col.contacts[0].point,Quaternion.identity);
		} else if (col.gameObject.tag == "bigEnemy") {
			Destroy(gameObject);
			if(col.gameObject.GetComponent<MoveAiTank>().pd != 0) {
				col.gameObject.SendMessage("HealthFunc",55f,SendMessageOptions.DontRequireReceiver);	
			}
			Instantiate(explosion,col.contacts[0].point,Quaternion.identity);
		} else if (col.gameObject.tag == "Bunker") {
			Destroy(gameObject);
			if(col.gameObject.GetComponent<BunkerScripts>().pd != 0) {
				col.gameObject.SendMessage("HealthFunc",55f,SendMessageOptions.DontRequireReceiver);	
			}
			Instantiate(explosion,col.contacts[0].point,Quaternion.identity);
		} else {
			Instantiate(explosion,col.contacts[0].point,Quaternion.identity);
			Destroy(gameObject);
		}
	}
		
}
