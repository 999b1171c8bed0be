// The start: loads the "loader" scene with the seed given, runs frames, and prints what the
// game's own code built: the dungeon's floors and rooms, then floor 1 as built.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printable names indexed by the int tipo of a room or of the room beyond a door; the array's
	/// order sets which name each value prints.
	/// </summary>
	static readonly string[] Tipos = { "BASE", "START", "BOSS", "ITEM", "HAB", "EMPTY" };

	public static int Main(string[] args)
	{
		// With no argument an empty seed goes through Scenes.Loader into LoadDungeon.seed.
		Scenes.Start(args.Length > 0 ? args[0] : "");
		// Exit code 1 when generation never filled Dungeon.niveles or no level scene made its
		// BuildLevel object.
		if (Dungeon.niveles == null || GameObject.Find("BuildLevel") == null)
		{
			Console.Error.WriteLine("The dungeon was not generated.");
			return 1;
		}
		Console.WriteLine();
		for (int n = 0; n < Dungeon.niveles.Length; n++)
		{
			Console.WriteLine("Floor " + (n + 1) + ": " + Dungeon.niveles[n].rooms.Count + " rooms");
			foreach (Room r in Dungeon.niveles[n].rooms)
			{
				// Each door shows its side and the neighbour's type, e.g. a north door to the boss
				// room prints "NBOSS ".
				string doors = (r.DoorN ? "N" + Tipos[r.tipoSalaN] + " " : "") + (r.DoorS ? "S" + Tipos[r.tipoSalaS] + " " : "")
					+ (r.DoorE ? "E" + Tipos[r.tipoSalaE] + " " : "") + (r.DoorW ? "W" + Tipos[r.tipoSalaW] + " " : "");
				// An item is shown in preference to an ability.
				string contents = r.item != null ? " item " + r.item.name : (r.habilidad != null ? " ability " + r.habilidad.iiID : "");
				Console.WriteLine("  " + Tipos[r.tipo].PadRight(5) + " " + r.position + "  doors " + doors.PadRight(24) + " " + r.tile + " rot " + r.rotationInThisRoom + contents);
			}
		}
		Console.WriteLine();
		Console.WriteLine("Floor 1 as built (scene " + Application.loadedLevelName + "):");
		// Each direct child of BuildLevel is read as a built room and must carry a RoomBlocker,
		// whose door list and enemyCount are printed.
		foreach (Transform t in GameObject.Find("BuildLevel").transform)
		{
			roomBuilder rb = t.GetComponent<roomBuilder>();
			RoomBlocker blocker = t.GetComponent<RoomBlocker>();
			int cubes = t.GetComponentsInChildren<AnimCube>().Length;
			string enemies = string.Join(" ", t.GetComponentsInChildren<RoomEnemyControl>().Select(e => e.name.Replace("(Clone)", "")));
			// The room's own Transform is included; names are kept by the prefixes of the prop
			// prefabs made in Scenes.
			string extras = string.Join(" ", t.GetComponentsInChildren<Transform>().Select(c => c.name)
				.Where(n => n.StartsWith("item") || n.StartsWith("libro") || n.StartsWith("altar") || n.StartsWith("mesa") || n.StartsWith("cartel") || n.StartsWith("instrucciones")).Select(n => n.Replace("(Clone)", "")));
			Console.WriteLine("  " + t.name.PadRight(18) + " at " + t.position + "  doors " + blocker.listDoors.Count + "  cubes " + cubes
				+ "  enemies [" + enemies + "] enemyCount " + blocker.enemyCount + (extras.Length > 0 ? "  " + extras : ""));
		}
		return 0;
	}
}
