// Stand-in for the RnM UI asset-store pack: UIWindow, a window that is open or closed, found by ID.
using System.Collections.Generic;
using UnityEngine;

public class UIWindow : MonoBehaviour
{
	public int ID;
	public bool IsOpen;

	public void Show()
	{
		IsOpen = true;
	}

	public void Hide()
	{
		IsOpen = false;
	}

	// The windows of the scene.
	public static List<UIWindow> GetWindows()
	{
		return new List<UIWindow>(FindObjectsOfType<UIWindow>());
	}

	public static UIWindow GetWindow(int id)
	{
		foreach (UIWindow window in GetWindows())
			if (window.ID == id)
				return window;
		return null;
	}
}
