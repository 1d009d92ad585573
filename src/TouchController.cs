using UnityEngine;

/// <summary>
/// The finger's drag: GetAxis gives this frame's move of a held finger, in pixels, 0 otherwise.
/// </summary>
public class TouchController : MonoBehaviour {

	private Vector3 lastPos;
	private bool wasHeld;
	private Vector3 drag;

	void Update () {
		bool held = Input.GetMouseButton(0);
		drag = held && wasHeld ? Input.mousePosition - lastPos : Vector3.zero;
		wasHeld = held;
		lastPos = Input.mousePosition;
	}

	public float GetAxis(string axisName) {
		if(axisName == "Mouse X") {
			return drag.x;
		}
		if(axisName == "Mouse Y") {
			return drag.y;
		}
		return 0;
	}
}
