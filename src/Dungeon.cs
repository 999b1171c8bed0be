/*
 * Holds the generated floors and shared assets as static state. generate seeds RandomLogic.r from
 * seed, then builds one Floor per entry of baseRoomsInLevel. Each floor takes its material and
 * enemy structure from the arrays at the same index, so those arrays must hold at least as many
 * entries before generate runs.
 */
using UnityEngine;
using System;

public static class Dungeon {
	public static Floor[] niveles;
	public static string seed;
	public static MaterialStructure[] materialStructures;
	public static MaterialStructure materialStructureItem;
	public static MaterialStructure materialStructureHabilidad;
	public static MaterialStructure materialStructureBoss;
	public static EnemiesStructure[] enemiesStructures;
	public static GameObject goCartelWanted;
	public static GameObject goDetalleEscenario;
	public static GameObject goInstrucciones;

	public static int[] baseRoomsInLevel = {10, 10, 15};

	public static void generate()
	{
		createRandomObject();
		
		niveles = new Floor[baseRoomsInLevel.Length];
		for(int i=0; i < baseRoomsInLevel.Length; i++)
		{
			niveles[i] = new Floor();
			niveles[i].floorSize = baseRoomsInLevel[i];
			niveles[i].hasHability = true;
			niveles[i].hasItem = true;
			// Every floor has a skill and an item; only floors after the first have a shop.
			niveles[i].hasShop = i>0;
			niveles[i].materialStructure = materialStructures[i];
			niveles[i].enemiesStructure = enemiesStructures[i];
			niveles[i].generate();
		}
	}
	
	private static void createRandomObject()
	{
		// An empty seed is replaced by the current time as text; the seed string's hash then seeds
		// the shared generator.
		if(seed == string.Empty)
		{
			seed = System.DateTime.Now.ToString();
			Debug.Log(seed);
		}
		
		Debug.Log("SEED: "+ seed.GetHashCode());
		RandomLogic.r = new System.Random(seed.GetHashCode());
	}
}
