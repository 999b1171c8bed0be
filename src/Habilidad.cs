/*
 * An ability's ID and recharge; recargaFull sets the current recharge to its maximum.
 */
using UnityEngine;

[System.Serializable]
public class Habilidad
{
	public int iiID;
	public bool active;
	public float recargaMaxima;
	public float recargaActual;

	public void recargaFull()
	{
		recargaActual = recargaMaxima;
	}
}
