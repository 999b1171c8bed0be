using UnityEngine;

/// <summary>
/// Speeds grow with velocidad up to 35, the same cap as CombatLogic's cooldown.
/// </summary>
public static class AtribUtils
{
	private static float velocidadMaxima = 35.0f;

	public static float getAgentSpeed(float velocidad)
	{
		return Mathf.Lerp(3.5f, 10.0f, velocidad / velocidadMaxima);
	}

	public static float getAnimationSpeed(float velocidad)
	{
		return Mathf.Lerp(1.0f, 2.0f, velocidad / velocidadMaxima);
	}
}
