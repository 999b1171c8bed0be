using UnityEngine;

/// <summary>
/// Scenery details, indexed by their value in a map's details layer.
/// </summary>
[System.Serializable]
public class DetailsStructure {
	public GameObject[] detalles;

	public GameObject getDetalle(int value)
	{
		return (GameObject)Object.Instantiate(detalles[value]);
	}
}
