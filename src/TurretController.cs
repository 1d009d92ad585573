using UnityEngine;

/// <summary>
/// Aims the submarine's turret and fires the shots that TankShoot and MissileShoot ask for through
/// the GlobalInfo flags.
/// </summary>
public class TurretController : MonoBehaviour {

	public Transform turret;
	public Transform firePoint;
	public GameObject shell;
	public GameObject missile;
	public Vector3 realAimPos;
	public float range = 1000;

	void Update () {
		// The aim is the nearest collider along the turret, else a point far along it.
		RaycastHit hit;
		if(Physics.Raycast(new Ray(turret.position, turret.forward), out hit, range)) {
			realAimPos = hit.point;
		} else {
			realAimPos = turret.position + turret.forward*range;
		}

		if(GlobalScripts.GlobalInfo.istankshell) {
			Fire(shell);
			GlobalScripts.GlobalInfo.istankshell = false;
		}
		if(GlobalScripts.GlobalInfo.isMissileshell) {
			Fire(missile);
			GlobalScripts.GlobalInfo.isMissileshell = false;
		}
	}

	void Fire(GameObject prefab) {
		Instantiate(prefab, firePoint.position, Quaternion.LookRotation(realAimPos - firePoint.position));
	}
}
