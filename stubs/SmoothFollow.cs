// Stand-in for SmoothFollow, the camera script of Unity's standard assets: while enabled, the
// camera keeps behind and above its target, looking at it. A camera mounted on a parent stays on
// its mount.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10;
	public float height = 5;

	void LateUpdate () {
		if (target == null || transform.parent != null) return;
		Vector3 back = target.forward;
		back.y = 0;
		transform.position = target.position - back.normalized * distance + Vector3.up * height;
		transform.LookAt(target.position);
	}
}
