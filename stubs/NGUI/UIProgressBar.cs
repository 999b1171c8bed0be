// Stand-in for NGUI's UIProgressBar (asset store): a value from 0 to 1, in steps if asked, with change callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public int numberOfSteps;
	public List<System.Action> onChange = new List<System.Action>();
	float mValue;

	// Clamped to 0..1 and, with more than one step, snapped to the nearest step.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1)
				v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue)
				return;
			mValue = v;
			foreach (System.Action callback in onChange)
				callback();
		}
	}
}
