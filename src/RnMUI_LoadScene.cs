/*
 * Loads the named scene once the progress bar reaches requiredValue. The first OnProgress call is
 * skipped, once per component instance.
 */
using UnityEngine;

public class RnMUI_LoadScene : MonoBehaviour
{
	public string sceneName;
	public UIProgressBar bar;
	public float requiredValue = 1.0f;
	public bool ignoreFirst = true;
	
	public  void LoadScene()
	{
		Application.LoadLevel(sceneName);
	}
	
	public void OnProgress()
	{
		if (ignoreFirst)
		{
			ignoreFirst = false;
			return;
		}
		
		if (bar != null && bar.value >= requiredValue)
			LoadScene();
	}
}
