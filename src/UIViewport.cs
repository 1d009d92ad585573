using UnityEngine;

/// <summary>
/// Resizes this camera's viewport to fit the screen-space area between two world-space points,
/// as seen by the source camera. This is useful for making various overlays.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The camera from which to pull the top left and bottom right coordinates.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top left corner of the area to fit.
	/// Not used if it's null.
	/// </summary>
	public Transform topLeft;

	/// <summary>
	/// Bottom right corner of the area to fit.
	/// Not used if it's null.
	/// </summary>

	public Transform bottomRight;

	Camera mCam;

	public float fullSize = 1f;

	void Start()
	{
		mCam = camera;
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects are normalized 0..1 with y from the bottom, so bottomRight supplies
			// y. Example: tl (100,500), br (300,200) on 800x600 gives (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// A viewport spanning the full screen height gets fullSize; half the height gets half.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) {
				mCam.rect = rect;
			}
			if (mCam.orthographicSize != size) {
				mCam.orthographicSize = size;
			}
		}
	}
}
