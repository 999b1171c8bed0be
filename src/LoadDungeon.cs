using UnityEngine;

/// <summary>
/// The start, in the "loader" scene. It works in its first Update, after the repositories have
/// loaded their pools in Start.
/// </summary>
public class LoadDungeon : MonoBehaviour {

	// Empty: Dungeon seeds from the clock.
	public string seed = "";
	public MaterialStructure[] materialStructures;
	public MaterialStructure materialStructureItem;
	public MaterialStructure materialStructureHabilidad;
	public MaterialStructure materialStructureBoss;
	public EnemiesStructure[] enemiesStructures;
	public GameObject goCartelWanted;
	public GameObject goDetalleEscenario;
	public GameObject goInstrucciones;

	void Update () {
		Dungeon.seed = seed;
		Dungeon.materialStructures = materialStructures;
		Dungeon.materialStructureItem = materialStructureItem;
		Dungeon.materialStructureHabilidad = materialStructureHabilidad;
		Dungeon.materialStructureBoss = materialStructureBoss;
		Dungeon.enemiesStructures = enemiesStructures;
		Dungeon.goCartelWanted = goCartelWanted;
		Dungeon.goDetalleEscenario = goDetalleEscenario;
		Dungeon.goInstrucciones = goInstrucciones;
		Dungeon.generate();
		// Only once.
		enabled = false;
		Application.LoadLevel("levelp");
	}
}
