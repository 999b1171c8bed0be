using UnityEngine;

/// <summary>
/// The look and sound of a floor. Materials are chosen by tile value; values past the end of an
/// array take its first material.
/// </summary>
[System.Serializable]
public class MaterialStructure {
	public Material[] materialesSuelo;
	public Material[] materialesParedArriba;
	public Material[] materialesParedAbajo;
	public AudioClip musicaFondoNivel;
	public AudioClip sonidoAmbientalNivel;
	public GameObject goAltar;
	public GameObject goMesa;
	public DetailsStructure details;

	public Material getMaterialFloor(int value)
	{
		return elige(materialesSuelo, value);
	}

	public Material getMaterialWallTop(int value)
	{
		return elige(materialesParedArriba, value);
	}

	public Material getMaterialWallBottom(int value)
	{
		return elige(materialesParedAbajo, value);
	}

	private static Material elige(Material[] materiales, int value)
	{
		return value < materiales.Length ? materiales[value] : materiales[0];
	}
}
