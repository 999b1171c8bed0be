using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One floor of the dungeon. generate draws only from RandomLogic, so one seed gives one layout.
/// </summary>
public class Floor {
	public int floorSize;
	public bool hasHability;
	public bool hasItem;
	public bool hasShop;
	public MaterialStructure materialStructure;
	public EnemiesStructure enemiesStructure;
	public List<Room> rooms;

	// N, E, S, O: the opposite of direction d is (d+2)%4. North is +y and east is +x.
	private static Vector2[] direcciones = {new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0)};

	public void generate()
	{
		rooms = new List<Room>();
		nuevaSala(Room.TIPO_SALA_START, new Vector2(0, 0));
		for(int i=0; i < floorSize; i++)
		{
			colocaJunto(Room.TIPO_SALA_BASE, rooms);
		}
		Room boss = colocaJunto(Room.TIPO_SALA_BOSS, candidatas(Room.TIPO_SALA_BOSS));
		colocaJunto(Room.TIPO_SALA_EMPTY, new List<Room>{boss});
		if(hasItem)
		{
			colocaJunto(Room.TIPO_SALA_ITEM, candidatas(Room.TIPO_SALA_ITEM));
		}
		if(hasHability)
		{
			colocaJunto(Room.TIPO_SALA_HAB, candidatas(Room.TIPO_SALA_HAB));
		}
	}

	/// <summary>
	/// Base rooms with space for a room of this tipo beside them; on tiny floors where none has
	/// it, the start room, and failing that any room.
	/// </summary>
	private List<Room> candidatas(int tipo)
	{
		List<Room> lista = rooms.FindAll(r => r.tipo == Room.TIPO_SALA_BASE && tieneHueco(r, tipo));
		if(lista.Count == 0)
		{
			lista = rooms.FindAll(r => r.tipo == Room.TIPO_SALA_START && tieneHueco(r, tipo));
		}
		return lista.Count > 0 ? lista : rooms.FindAll(r => tieneHueco(r, tipo));
	}

	private bool tieneHueco(Room r, int tipo)
	{
		for(int d=0; d < 4; d++)
		{
			if(hueco(r, d, tipo))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The cell beside r in direction d is free; for the boss the next cell in line is free too,
	/// so the exit always fits beside it.
	/// </summary>
	private bool hueco(Room r, int d, int tipo)
	{
		Vector2 pos = r.position + direcciones[d];
		return libre(pos) && (tipo != Room.TIPO_SALA_BOSS || libre(pos + direcciones[d]));
	}

	private bool libre(Vector2 pos)
	{
		return !rooms.Exists(r => r.position == pos);
	}

	/// <summary>
	/// Places a room of this tipo beside a random candidate, joined to it only.
	/// </summary>
	private Room colocaJunto(int tipo, List<Room> lista)
	{
		while(true)
		{
			Room vecina = lista[RandomLogic.next(0, lista.Count)];
			int d = RandomLogic.next(0, 4);
			if(hueco(vecina, d, tipo))
			{
				Room sala = nuevaSala(tipo, vecina.position + direcciones[d]);
				ponPuerta(vecina, d, sala.tipo);
				ponPuerta(sala, (d+2)%4, vecina.tipo);
				return sala;
			}
		}
	}

	private void ponPuerta(Room r, int d, int tipoVecina)
	{
		switch(d)
		{
			case 0: r.DoorN = true; r.tipoSalaN = tipoVecina; break;
			case 1: r.DoorE = true; r.tipoSalaE = tipoVecina; break;
			case 2: r.DoorS = true; r.tipoSalaS = tipoVecina; break;
			default: r.DoorW = true; r.tipoSalaW = tipoVecina; break;
		}
	}

	private Room nuevaSala(int tipo, Vector2 pos)
	{
		Room sala = new Room();
		sala.tipo = tipo;
		sala.position = pos;
		sala.rotationInThisRoom = RandomLogic.next(0, 4)*90;
		switch(tipo)
		{
			case Room.TIPO_SALA_START:
			case Room.TIPO_SALA_EMPTY:
				sala.tile = Config.tileFloorNameBase + RandomLogic.next(1, Config.tileFloorCount+1);
				break;
			case Room.TIPO_SALA_BOSS:
				sala.tile = Config.tileSpecialBoss;
				sala.item = RepositoryItems.getNextItem();
				break;
			case Room.TIPO_SALA_ITEM:
				sala.tile = Config.tileSpecialItem;
				sala.item = RepositoryItems.getNextItem();
				break;
			case Room.TIPO_SALA_HAB:
				sala.tile = Config.tileSpecialHab;
				sala.habilidad = RepositoryHabilities.getNextHabilidad();
				break;
			default:
				// About half the base rooms hold enemies.
				if(RandomLogic.dado())
				{
					sala.tile = Config.tileEnemyNameBase + RandomLogic.next(1, Config.tileEnemyCount+1);
				}
				else
				{
					sala.tile = Config.tileNameBase + RandomLogic.next(1, Config.tileCount+1);
				}
				break;
		}
		rooms.Add(sala);
		return sala;
	}
}
