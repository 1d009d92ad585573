/*
 * Turns the turret from a touch controller's "Mouse X" and "Mouse Y" axes while
 * GlobalInfo.cameraFlag is set and GameManager.isslider is not. It resets the main camera's field
 * of view to 60 whenever cameraFlag is clear. Start falls back to the object named "Controller"
 * when none is assigned.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private float zoomTime;
	private float camMinDistance;
	private TouchController sightcontroller;
	public float zoomSpeed = 300f;
	public float camLen = 0.1f;
	
	private const float MAX_DISTANCE = 250f;
	
	public GameObject touch;

	public Transform turret;
	private float rotationX;
	private float rotationY;
	private Quaternion originalRotation;

	void Start()
	{
		if(touch == null)
		{
			touch = GameObject.Find("Controller");
		}
		sightcontroller = touch.GetComponent<TouchController>();
		originalRotation = turret.localRotation;
	}

	void Update()
	{
		if(GlobalScripts.GlobalInfo.cameraFlag && !GameManager.isslider)
		{
			if(sightcontroller.GetAxis("Mouse X") > 0)
			{
				// Yaw is the axis value times deltaTime times 20, applied around the turret's own
				// up axis.
				turret.RotateAround(turret.position, turret.up, sightcontroller.GetAxis("Mouse X")*Time.deltaTime*20);
			
			}
			else if(sightcontroller.GetAxis("Mouse X") < 0)
			{
				turret.RotateAround(turret.position, turret.up,sightcontroller.GetAxis("Mouse X")*Time.deltaTime*20);
			}


			if(sightcontroller.GetAxis("Mouse Y") > 0)
			{
				// Pitch is limited by the raw quaternion x component rather than by an angle.
				// Positive input applies only while x is at least -0.1, and negative input only
				// while x is at most 0.06. The check comes before the step, so one frame can
				// overshoot slightly.
				if(turret.localRotation.x >= -0.1f)
				{
					turret.RotateAround(turret.position, -turret.right, sightcontroller.GetAxis("Mouse Y")*Time.deltaTime*20);
				}
			}
			else if(sightcontroller.GetAxis("Mouse Y") < 0)
			{
				if(turret.localRotation.x <= 0.06f)
				{
					turret.RotateAround(turret.position, -turret.right,sightcontroller.GetAxis("Mouse Y")*Time.deltaTime*20);
				}
			}
		}
		if(!GlobalScripts.GlobalInfo.cameraFlag)
		{
			Camera.main.fieldOfView  = 60;
		}

	}


	/// <summary>
	/// Wraps by at most one turn before clamping, so 370 becomes 10.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if(angle < -360f)
		{
			angle += 360f;
		}
		if(angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
