/*
 * Tilts the view vertically by changing the CameraPerspectiveEditor's lensShift.y, not the
 * camera's rotation: each frame it adds the Mouse Y axis times sensitivity (subtracting it when
 * inverted) and clamps the sum to min..max.
 */
using UnityEngine;

[RequireComponent(typeof(CameraPerspectiveEditor))]
public class ClassicFPSCameraController : MonoBehaviour 
{
	private CameraPerspectiveEditor cameraOffsetController;

	public float sensitivity = .3f;

	public float min = -.8f;

	public float max = .8f;

	public bool inverted;
	
	
	void Awake ()
	{
		cameraOffsetController = GetComponent<CameraPerspectiveEditor>();
	}
	
	
	void Update ()
	{
		if( inverted )
		{
			cameraOffsetController.lensShift.y = Mathf.Clamp( cameraOffsetController.lensShift.y - Input.GetAxis( "Mouse Y" ) * sensitivity, min, max );
		}
		else
		{
			cameraOffsetController.lensShift.y = Mathf.Clamp( cameraOffsetController.lensShift.y + Input.GetAxis( "Mouse Y" ) * sensitivity, min, max );
		}
	}
}
