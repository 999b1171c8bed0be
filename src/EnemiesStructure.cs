/*
 * Groups four enemy prefabs, the boss's among them, in one serializable value.
 */
using UnityEngine;

[System.Serializable]
public class EnemiesStructure {
	public GameObject pEnemigoBase;
	public GameObject pEnemigoArquero;
	public GameObject pEnemigoCobarde;
	public GameObject pEnemigoBoss;
}
