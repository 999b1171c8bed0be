/*
 * Plus and minus handlers that move a slider by one step, using the slider on this object when
 * none is assigned.
 */
using UnityEngine;

// Buttons to step a slider
[RequireComponent(typeof(UISlider))]
public class RnMUI_Slider_Buttons : MonoBehaviour
{
	public UISlider bar;

	// Use this for initialization
	void Start ()
	{
		if (bar == null)
			bar = GetComponent<UISlider>();
	}
	
	public void OnClickPlus()
	{
		if (bar == null)
			return;

		// Three steps give a step of 1/2 = 0.5; zero steps fall back to 0.1.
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
