using UnityEngine;

[System.Serializable]
public class Atributo
{
	public float fSaludMaxima;
	public float fSuerte;
	public float fAtaque;
	public float fDefensa;
	public float fVelocidad;
	public float fDestreza;
	public float fmultiplicadorAtaque = 1.0f;
	public float fmultiplicadorVelocidad = 1.0f;

	public float getAtaque()
	{
		return fAtaque;
	}

	public float getDefensa()
	{
		return fDefensa;
	}

	/// <summary>
	/// The speed multiplier is applied here; the attack one is applied by CombatLogic.
	/// </summary>
	public float getVelocidad()
	{
		return fVelocidad * fmultiplicadorVelocidad;
	}

	public float getDestreza()
	{
		return fDestreza;
	}

	public void resetMultiplicadores()
	{
		fmultiplicadorAtaque = 1.0f;
		fmultiplicadorVelocidad = 1.0f;
	}
}
