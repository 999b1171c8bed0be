/*
 * Checks the scene BuildLevel makes from the generated data. Room objects must be placed and
 * doored as the dungeon says, with enemies taken from each tile's enemy layer. It also covers door
 * materials, floor blocks, doors closing while enemies remain, block visibility as the player
 * crosses rooms, and the boss room and the exit to the next floor. Sala maps a Room to its built
 * object through BuildLevel's position table, and Una picks the first room of a type on floor 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Sala(Room r) => (GameObject)GameObject.Find("BuildLevel").GetComponent<BuildLevel>().hashRoomsWithPositons[r.position];
	static Room Una(int tipo) => Dungeon.niveles[0].rooms.First(r => r.tipo == tipo);
	static int Cuenta(int[,] m, int v) => m.Cast<int>().Count(x => x == v);
	/// <summary>
	/// Instantiated prefabs carry the (Clone) suffix, so child names are matched with it.
	/// </summary>
	static bool Tiene(GameObject g, string n) => g.GetComponentsInChildren<Transform>().Any(t => t.name == n + "(Clone)");
	static Collider[] Puertas(GameObject g) => g.GetComponent<RoomBlocker>().listDoors.SelectMany(p => p.GetComponentsInChildren<Collider>()).ToArray();
	static AnimCube[] Cubos(GameObject g) => g.GetComponentsInChildren<AnimCube>();

	[Fact]
	public void BuildLevelConstruyeElPiso1ComoLaMazmorraYSusMapas()
	{
		Juego.Nivel1();
		foreach (Room r in Dungeon.niveles[0].rooms)
		{
			GameObject go = Sala(r);
			RoomBlocker rb = go.GetComponent<RoomBlocker>();
			// Rooms sit 15 units apart, offset by 15, at height -0.5. The room at (1, -2) lands at
			// (30, -0.5, -15).
			Assert.Equal(new Vector3(15 + 15 * r.position.x, -0.5f, 15 + 15 * r.position.y), go.transform.position);
			Assert.Equal(new[] { r.DoorN, r.DoorS, r.DoorE, r.DoorW }.Count(d => d), rb.listDoors.Count);
			if (r.tipo != Room.TIPO_SALA_BASE) continue;
			int[,] m = TMXReader.getMap(r.tile, TMXReader.ENEMIES);
			RoomEnemyControl[] en = go.GetComponentsInChildren<RoomEnemyControl>();
			// A 15 × 15 map has 225 cells, and each nonzero cell of the enemy layer yields one
			// enemy.
			Assert.Equal(225 - Cuenta(m, 0), en.Length);
			Assert.Equal(en.Length, rb.enemyCount);
			// Each enemy's rounded local x and z index a nonzero cell, so the enemy layer is read
			// as [x, z].
			Assert.All(en, e => Assert.NotEqual(0, m[Mathf.RoundToInt(e.transform.localPosition.x), Mathf.RoundToInt(e.transform.localPosition.z)]));
		}
		GameObject jefe = Sala(Una(Room.TIPO_SALA_BOSS)), inicio = Sala(Una(Room.TIPO_SALA_START));
		Assert.Same(Una(Room.TIPO_SALA_BOSS).item, jefe.GetComponentInChildren<IsBoss>().itemLoot);
		// The boss room counts its boss as its single enemy.
		Assert.Equal(1, jefe.GetComponent<RoomBlocker>().enemyCount);
		Assert.True(Tiene(Sala(Una(Room.TIPO_SALA_ITEM)), "altar") && Tiene(Sala(Una(Room.TIPO_SALA_ITEM)), "item"));
		Assert.True(Tiene(Sala(Una(Room.TIPO_SALA_HAB)), "libro") && Tiene(Sala(Una(Room.TIPO_SALA_HAB)), "mesa"));
		Assert.True(Tiene(inicio, "instrucciones") && Tiene(inicio, "cartelWanted"));
	}

	[Fact]
	public void SinMazmorraLevelpCargaElLoader()
	{
		Engine.Reset();
		Scenes.Register("42");
		// With the scenes registered but no dungeon generated, loading levelp falls back to the
		// loader within two frames.
		Dungeon.niveles = null;
		Application.LoadLevel("levelp");
		Scenes.Run(2);
		Assert.Equal("loader", Application.loadedLevelName);
	}

	[Fact]
	public void SueloSegunHuecosYColumnasYPuertasSegunLaSalaDeDetras()
	{
		Juego.Nivel1();
		Assert.Equal(new int[15, 15], TMXReader.getMap("tileBOSS", TMXReader.ENEMIES));
		// Cell [10, 3] of tile1's floor layer is a column block.
		Assert.Equal(TMXReader.bloqueColumna, TMXReader.getMap("tile1", TMXReader.FLOOR)[10, 3]);
		foreach (Room r in Dungeon.niveles[0].rooms)
			foreach (GameObject p in Sala(r).GetComponent<RoomBlocker>().listDoors)
			{
				MaterializaPuerta mp = p.GetComponent<MaterializaPuerta>();
				// The door's orientation letter picks the neighbour type in N, E, S, W order.
				int detras = new[] { r.tipoSalaN, r.tipoSalaE, r.tipoSalaS, r.tipoSalaW }["NESW".IndexOf(mp.orientacion)];
				// A room of a type above START colours its own doors. Otherwise the door takes the
				// type behind it if that is above START, and BASE if not.
				int tipo = r.tipo > Room.TIPO_SALA_START ? r.tipo : detras > Room.TIPO_SALA_START ? detras : Room.TIPO_SALA_BASE;
				Assert.Equal(tipo, mp.tipo);
				// The first cube's material must be the exact instance from the door's table for
				// that type.
				Assert.Same(mp.materiales[tipo], mp.GoCube1.GetComponent<Renderer>().material);
			}
		// Enemies and details are read as [x, z], the floor as [z, x]: none stands on a hole or a column.
		var mapas = Enumerable.Range(1, Config.tileCount).Select(n => Config.tileNameBase + n)
			.Concat(Enumerable.Range(1, Config.tileEnemyCount).Select(n => Config.tileEnemyNameBase + n))
			.Concat(Enumerable.Range(1, Config.tileFloorCount).Select(n => Config.tileFloorNameBase + n))
			.Concat(new[] { Config.tileSpecialBoss, Config.tileSpecialHab, Config.tileSpecialItem });
		foreach (string mapa in mapas)
			foreach (string capa in new[] { TMXReader.ENEMIES, TMXReader.DETAILS })
			{
				int[,] piso = TMXReader.getMap(mapa, TMXReader.FLOOR), m = TMXReader.getMap(mapa, capa);
				for (int x = 0; x < 15; x++)
					for (int z = 0; z < 15; z++)
						Assert.True(m[x, z] == 0 || piso[z, x] == 0 || piso[z, x] == TMXReader.bloqueEspecial, mapa + " " + capa);
			}
		// tile1: 4 holes, 2 columns.
		roomBuilder rb = ((GameObject)Object.Instantiate(Scenes.room)).GetComponent<roomBuilder>();
		rb.resourceFloorMap = "tile1";
		rb.mat = Dungeon.materialStructures[0];
		// A standalone room builder is pointed at tile1 and built outside any level.
		rb.build();
		var suelo = rb.transform.Find("roomFloor").Cast<Transform>().Where(t => t.GetComponent<AnimCube>() != null).ToList();
		// 225 cells minus tile1's 4 holes leave 221 floor blocks, and the 2 columns each carry a
		// second AnimCube.
		Assert.Equal(221, suelo.Count);
		Assert.Equal(2, suelo.Count(c => Cubos(c.gameObject).Length == 2));
	}

	[Fact]
	public void PuertasSeCierranConEnemigosYSeAbrenSinEllos()
	{
		Juego.Nivel1();
		GameObject inicio = Sala(Una(Room.TIPO_SALA_START));
		Juego.Toca(inicio);
		// Entering the start room leaves its door colliders disabled.
		Assert.All(Puertas(inicio), c => Assert.False(c.enabled));
		GameObject s = Dungeon.niveles[0].rooms.Select(Sala).First(g => g.GetComponent<RoomBlocker>().enemyCount > 0);
		// Entering the first room with enemies enables all its door colliders.
		Juego.Toca(s);
		Assert.All(Puertas(s), c => Assert.True(c.enabled));
		foreach (RoomEnemyControl e in s.GetComponentsInChildren<RoomEnemyControl>()) Object.Destroy(e.gameObject);
		Scenes.Run(2);
		// Destroying its enemies drops the count to 0 within two frames, and the doors disable
		// again.
		Assert.Equal(0, s.GetComponent<RoomBlocker>().enemyCount);
		Assert.All(Puertas(s), c => Assert.False(c.enabled));
	}

	/// <summary>
	/// Adds the outside blocks the room keeps visible to its own cubes.
	/// </summary>
	static AnimCube[] Bloques(GameObject g) => Cubos(g).Concat(g.GetComponent<RoomBlocker>().bloquesDeFueraVisibles.Select(b => b.GetComponent<AnimCube>())).ToArray();
	// At rest and drawn. (A column's top block rides on its floor block, so its own resting place is not kept.)
	static bool Visible(AnimCube c) => c.GetComponent<MeshRenderer>().enabled && !c.moving;

	[Fact]
	public void BloquesVisiblesMientrasElJugadorEstaDentro()
	{
		Juego.Nivel1();
		// Every enemy is destroyed first, so each room is empty during the walk.
		foreach (RoomEnemyControl e in Object.FindObjectsOfType<RoomEnemyControl>()) Object.Destroy(e.gameObject);
		Room r = Una(Room.TIPO_SALA_START);
		// The step to a neighbour through a door, tried N, S, E, then W by default.
		Vector2 paso = r.DoorN ? new Vector2(0, 1) : r.DoorS ? new Vector2(0, -1) : r.DoorE ? new Vector2(1, 0) : new Vector2(-1, 0);
		GameObject inicio = Sala(r), vecina = Sala(Dungeon.niveles[0].rooms.First(v => v.position == r.position + paso));
		Assert.All(Cubos(inicio), c => Assert.True(Visible(c)));
		// At the start, the start room's cubes are shown at rest and the neighbour's are hidden.
		Assert.All(Cubos(vecina), c => Assert.False(c.GetComponent<MeshRenderer>().enabled));
		// Through the door, Unity sends the new room's Enter before the old room's Exit.
		Juego.Toca(vecina);
		Juego.Toca(inicio, "OnTriggerExit");
		// A thousand frames give every block animation time to settle.
		Scenes.Run(1000);
		Assert.All(Bloques(vecina), c => Assert.True(Visible(c)));
		// And back, in the other order.
		Juego.Toca(vecina, "OnTriggerExit");
		Juego.Toca(inicio);
		Scenes.Run(1000);
		Assert.All(Bloques(inicio), c => Assert.True(Visible(c)));
		// The neighbour's blocks outside the start room's visible set end hidden and still.
		Assert.All(Cubos(vecina).Except(Bloques(inicio)), c => Assert.False(c.GetComponent<MeshRenderer>().enabled || c.moving));
	}

	[Fact]
	public void JefeActivaSuMusicaYLaSalidaCargaElPiso2()
	{
		Juego.Nivel1();
		Juego.Toca(Sala(Una(Room.TIPO_SALA_BOSS)));
		MusicController mc = Object.FindObjectOfType<MusicController>();
		// Entering the boss room starts the boss intro clip and switches the engine snapshot to
		// the boss one.
		Assert.True(mc.audioSourceBoss.isPlaying);
		Assert.Same(mc.clipStartBossMusic, mc.audioSourceBoss.clip);
		Assert.Same(Scenes.snapBoss, Engine.Snapshot);
		Juego.Toca(Sala(Una(Room.TIPO_SALA_EMPTY)));
		// Entering the empty room loads level2 within two frames, built from floor 2 with one
		// object per room.
		Scenes.Run(2);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Same(Dungeon.niveles[1], GameObject.Find("BuildLevel").GetComponent<BuildLevel>().thisFloor);
		Assert.Equal(Dungeon.niveles[1].rooms.Count, GameObject.Find("BuildLevel").GetComponent<BuildLevel>().hashRoomsWithPositons.Count);
	}
}
