/*
 * When Escape is released, hides every window that reports itself open. Only when none was open
 * does it toggle the window with ID 5, if one exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class RnMUI_EscapeListener : MonoBehaviour
{
	/// <summary>
	/// ID of the window toggled when Escape finds nothing open.
	/// </summary>
	private const int GameMenuWindowID = 5;
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape ))
		{
			
			List<UIWindow> openWindows = UIWindow.GetWindows();
			bool found = false;
			foreach (UIWindow window in openWindows)
			{
				if (window.IsOpen)
				{
					found = true;
					window.Hide();
				}
			}
			if (!found)
			{
				UIWindow gameMenu = UIWindow.GetWindow (GameMenuWindowID);
				if (gameMenu != null)
				{
					if (gameMenu.IsOpen)
					{
						gameMenu.Hide();
					}
					else
					{
						gameMenu.Show();
					}
				}
			}
		}
	}
}
