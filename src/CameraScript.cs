/*
 * Shakes the camera through iTween, 0.3 on x and y, for 0.4 seconds.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	private float fuerzaTemblor = 0.3f;
	private float tiempoTemblor = 0.4f;

	public void bumpCamera()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("x", fuerzaTemblor, "y", fuerzaTemblor, "time", tiempoTemblor));
	}
}
