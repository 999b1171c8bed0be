using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// After delay, over duration, fades the canvas' Image from clear to colorFade (finalIsOpaque) or
/// from colorFade to clear. The fields are read from Start on, so they can be set right after
/// Instantiate.
/// </summary>
public class FadeImageUI : MonoBehaviour
{
	public delegate void FadeCompletedDelegate();
	public event FadeCompletedDelegate OnFadeCompleted;

	public Color colorFade = Color.black;
	public float delay = 0.0f;
	public float duration = 1.0f;
	public bool autoDestroy = true;
	public bool finalIsOpaque = true;

	private Image imagen;
	private float tiempoInicio;
	private bool terminado = false;

	void Start()
	{
		imagen = GetComponentInChildren<Image>();
		tiempoInicio = Time.time + delay;
	}

	void Update()
	{
		if (terminado)
		{
			return;
		}
		float pasado = Time.time - tiempoInicio;
		float t = pasado < 0 ? 0.0f : (duration > 0 ? Mathf.Min(pasado / duration, 1.0f) : 1.0f);
		Color color = colorFade;
		color.a = colorFade.a * (finalIsOpaque ? t : 1.0f - t);
		imagen.color = color;
		if (t >= 1.0f)
		{
			terminado = true;
			if (OnFadeCompleted != null)
			{
				OnFadeCompleted();
			}
			if (autoDestroy)
			{
				Destroy(gameObject);
			}
		}
	}
}
