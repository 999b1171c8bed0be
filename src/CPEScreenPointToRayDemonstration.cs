/*
 * Each frame draws a debug ray in the Scene view, using the ray that
 * CameraPerspectiveEditor.ScreenPointToRay returns for the mouse position, with its direction
 * scaled by the camera's far minus near clip distance.
 */
using UnityEngine;

[RequireComponent(typeof(CameraPerspectiveEditor))]
public class CPEScreenPointToRayDemonstration : MonoBehaviour 
{
	private CameraPerspectiveEditor cameraPerspectiveEditor;
	private Camera thisCamera;
	private Ray screenPointRay;
	
	
	
	void Awake ()
	{
		cameraPerspectiveEditor = GetComponent<CameraPerspectiveEditor>();
		thisCamera = GetComponent<Camera>();
	}
	
	
	void Update ()
	{
		screenPointRay = cameraPerspectiveEditor.ScreenPointToRay( Input.mousePosition );
		Debug.DrawRay( screenPointRay.origin, screenPointRay.direction * ( thisCamera.farClipPlane - thisCamera.nearClipPlane ) );
	}
}
