using UnityEngine;

/// <summary>
/// The player's submarine. myhealthbar is its health, 0..1; the dive and surface buttons move it
/// down or up while held.
/// </summary>
public class ShipController : MonoBehaviour {

	public float myhealthbar = 1;
	public float speed = 2;

	void Update () {
		if(GlobalScripts.GlobalInfo.isSubmarineUp) {
			transform.Translate(Vector3.up*speed*Time.deltaTime, Space.World);
		}
		if(GlobalScripts.GlobalInfo.isSubmarineDown) {
			transform.Translate(-Vector3.up*speed*Time.deltaTime, Space.World);
		}
	}
}
