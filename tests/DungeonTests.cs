/*
 * Checks the generated dungeon data: three floors of rooms on a grid, with their doors, contents,
 * tiles and connectivity. It also checks that a seed reproduces the same dungeon and how the item
 * and ability pools hand out entries. Dir lists the N, E, S, W grid steps in the same order in
 * which Puertas returns each room's door flag and neighbour type. So for a side d, the side (d +
 * 2) % 4 is the opposite one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	static readonly Vector2[] Dir = { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) };
	/// <summary>
	/// Tile-name patterns indexed by room type 0 to 5; types 1 and 5 share the floor-tile pattern.
	/// </summary>
	static readonly string[] Tiles = { "^tile([1-9]|1[0-6]|Enemies[1-8])$", "^tileFloor[1-3]$", "^tileBOSS$", "^tileITEM$", "^tileHAB$", "^tileFloor[1-3]$" };

	static (bool, int)[] Puertas(Room r) => new[] { (r.DoorN, r.tipoSalaN), (r.DoorE, r.tipoSalaE), (r.DoorS, r.tipoSalaS), (r.DoorW, r.tipoSalaW) };

	[Fact]
	public void LoaderGeneraTresPisosYPasaALevelp()
	{
		Juego.Nivel1();
		Assert.Equal("levelp", Application.loadedLevelName);
		Assert.Equal(3, Dungeon.niveles.Length);
		for (int i = 0; i < 3; i++)
		{
			List<Room> rs = Dungeon.niveles[i].rooms;
			// ToDictionary throws on a duplicate key, so building en already requires distinct
			// positions.
			var en = rs.ToDictionary(r => r.position);
			// Type 0 occurs as often as the floor's base room count, and each other type occurs
			// exactly once.
			Assert.Equal(new[] { Dungeon.baseRoomsInLevel[i], 1, 1, 1, 1, 1 }, Enumerable.Range(0, 6).Select(t => rs.Count(r => r.tipo == t)));
			Assert.Equal(rs.Count, en.Count);
			Assert.Equal(Room.TIPO_SALA_START, en[new Vector2(0, 0)].tipo);
			// The empty room has exactly one door, and it leads to the boss room.
			Assert.Equal(new[] { Room.TIPO_SALA_BOSS }, Puertas(rs.Single(r => r.tipo == Room.TIPO_SALA_EMPTY)).Where(p => p.Item1).Select(p => p.Item2));
			foreach (Room r in rs)
			{
				for (int d = 0; d < 4; d++)
				{
					(bool puerta, int tipo) = Puertas(r)[d];
					// A door on side d exists exactly when a room lies one step that way with a
					// door on side (d + 2) % 4. For example, a north door at (0,0) needs a room at
					// (0,1) with a south door.
					Assert.Equal(puerta, en.TryGetValue(r.position + Dir[d], out Room v) && Puertas(v)[(d + 2) % 4].Item1);
					if (puerta) Assert.Equal(v.tipo, tipo);
				}
				// Only boss and item rooms carry an item, and only ability rooms carry an ability.
				Assert.Equal(r.tipo == Room.TIPO_SALA_BOSS || r.tipo == Room.TIPO_SALA_ITEM, r.item != null);
				Assert.Equal(r.tipo == Room.TIPO_SALA_HAB, r.habilidad != null);
				Assert.Contains(r.rotationInThisRoom, new float[] { 0, 90, 180, 270 });
				Assert.Matches(Tiles[r.tipo], r.tile);
				Assert.NotNull(Resources.Load<TextAsset>(r.tile));
			}
			// A breadth-first walk through doors from the start room must reach every room.
			var vistas = new HashSet<Room> { en[new Vector2(0, 0)] };
			var cola = new Queue<Room>(vistas);
			while (cola.Count > 0)
			{
				Room r = cola.Dequeue();
				for (int d = 0; d < 4; d++)
					if (Puertas(r)[d].Item1 && vistas.Add(en[r.position + Dir[d]])) cola.Enqueue(en[r.position + Dir[d]]);
			}
			Assert.Equal(rs.Count, vistas.Count);
		}
	}

	static string Mazmorra(string seed)
	{
		Juego.Nivel1(seed);
		// Flattens every room of all three floors into one string, so two runs compare whole.
		return string.Join(";", Dungeon.niveles.SelectMany(f => f.rooms).Select(r =>
			$"{r.tipo}{r.position}{r.DoorN}{r.DoorS}{r.DoorE}{r.DoorW}{r.tile}{r.rotationInThisRoom}{r.item?.name}{r.habilidad?.iiID}"));
	}

	// .NET string hashes differ between processes, so a seed repeats only within one.
	[Fact]
	public void MismaSemillaMismaMazmorraOtraSemillaOtra()
	{
		string a = Mazmorra("42");
		Assert.Equal(a, Mazmorra("42"));
		Assert.NotEqual(a, Mazmorra("7"));
	}

	[Fact]
	public void PoolsRepartenActivosSinRepetirYLosModelosLosLlevan()
	{
		Juego.Nivel1();
		List<Room> salas = Dungeon.niveles.SelectMany(f => f.rooms).ToList();
		List<Item> items = salas.Where(r => r.item != null).Select(r => r.item).ToList();
		// One boss room and one item room per floor give 6 items, all distinct and all active.
		Assert.Equal(6, items.Distinct().Count());
		Assert.All(items, i => Assert.True(i.active));
		List<Habilidad> habs = salas.Where(r => r.habilidad != null).Select(r => r.habilidad).ToList();
		Assert.Equal(3, habs.Distinct().Count());
		Assert.All(habs, h => Assert.True(h.active));
		Assert.Equal(5, RepositoryHabilities.completeData(new Habilidad { iiID = 5 }).iiID);
		Room item = salas.First(r => r.tipo == Room.TIPO_SALA_ITEM);
		GiveItem gi = Object.FindObjectOfType<GiveItem>();
		// The item room's model holds the very Item object from the data and shows that item's
		// sprite.
		Assert.Same(item.item, gi.item);
		Assert.Same(item.item.spriteItem, gi.GetComponent<SpriteRenderer>().sprite);
		Assert.Same(salas.First(r => r.tipo == Room.TIPO_SALA_HAB).habilidad, Object.FindObjectOfType<GiveHability>().habilidadEntrega);
	}

	[Fact]
	public void PoolSinActivosOAgotadoLanza()
	{
		Engine.Reset();
		RandomLogic.r = new System.Random(1);
		Item activo = new Item { active = true };
		RepositoryItems.cargaItems(new List<Item> { new Item(), activo });
		RepositoryHabilities.cargaHabilidades(new List<Habilidad> { new Habilidad { iiID = 1 } });
		// With a fixed Random, a pool of one inactive and one active item yields the active one.
		// It throws once none is left, and an ability pool whose only entry is not marked active
		// throws at once.
		Assert.Same(activo, RepositoryItems.getNextItem());
		Assert.Throws<System.ArgumentOutOfRangeException>(() => RepositoryItems.getNextItem());
		Assert.Throws<System.ArgumentOutOfRangeException>(() => RepositoryHabilities.getNextHabilidad());
	}
}
