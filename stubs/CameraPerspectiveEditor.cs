// Stand-in for the Camera Perspective Editor asset-store library: a lens shift on the camera and ScreenPointToRay through the shifted view.
using UnityEngine;

public class CameraPerspectiveEditor : MonoBehaviour
{
	// In whole views: a shift of 1 moves the view by its full width (x) or height (y), up and right
	// when positive, so the screen's centre then looks where viewport (0.5 + x, 0.5 + y) looked.
	public Vector2 lensShift;

	// The ray of the Camera on this object through screenPoint (pixels), in world space.
	public Ray ScreenPointToRay(Vector3 screenPoint)
	{
		Camera cam = GetComponent<Camera>();
		float halfHeight = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float halfWidth = halfHeight * Screen.width / Screen.height;
		// The point from -1 to 1 across the screen, moved by the shift.
		float x = screenPoint.x / Screen.width * 2f - 1f + lensShift.x * 2f;
		float y = screenPoint.y / Screen.height * 2f - 1f + lensShift.y * 2f;
		Vector3 direction = transform.rotation * new Vector3(x * halfWidth, y * halfHeight, 1f);
		return new Ray(transform.position, direction.normalized);
	}
}
