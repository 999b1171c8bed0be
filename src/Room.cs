/*
 * One room of a floor's layout: grid position, type, which sides have doors and the type beyond
 * each, its tile name, rotation and any item or ability.
 */
using UnityEngine;

public class Room {
	public const int TIPO_SALA_BASE = (int)RoomType.TIPO_SALA_BASE;
	public const int TIPO_SALA_START = (int)RoomType.TIPO_SALA_START;
	public const int TIPO_SALA_BOSS = (int)RoomType.TIPO_SALA_BOSS;
	public const int TIPO_SALA_ITEM = (int)RoomType.TIPO_SALA_ITEM;
	public const int TIPO_SALA_HAB = (int)RoomType.TIPO_SALA_HAB;
	public const int TIPO_SALA_EMPTY = (int)RoomType.TIPO_SALA_EMPTY;

	public int tipo;
	public Vector2 position;
	public bool DoorN;
	public bool DoorS;
	public bool DoorE;
	public bool DoorW;
	/// <summary>
	/// Floor sets each of these together with the matching Door flag.
	/// </summary>
	public int tipoSalaN;
	public int tipoSalaS;
	public int tipoSalaE;
	public int tipoSalaW;
	public string tile;
	public Item item;
	public Habilidad habilidad;
	public float rotationInThisRoom;
}
