/*
 * Plus and minus handlers that move a progress bar by one step, using the bar on this object when
 * none is assigned.
 */
using UnityEngine;

// Buttons to step a progress bar
[RequireComponent(typeof(UIProgressBar))]
public class RnMUI_ProgressBar_Buttons : MonoBehaviour
{
	public UIProgressBar bar;

	// Use this for initialization
	void Start ()
	{
		if (bar == null)
			bar = GetComponent<UIProgressBar>();
	}
	
	public void OnClickPlus()
	{
		if (bar == null)
			return;

		// Five steps give a step of 1/4 = 0.25; zero steps fall back to 0.1.
		if (bar.numberOfSteps > 0)
			bar.value += 1.0f/(bar.numberOfSteps-1);
		else
			bar.value += 0.1f;
	}
	
	public void OnClickMinus()
	{
		if (bar == null)
			return;

		if (bar.numberOfSteps > 0)
			bar.value -= 1.0f/(bar.numberOfSteps-1);
		else
			bar.value -= 0.1f;
	}
}
