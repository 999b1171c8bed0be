/*
 * Turns one generated floor from Dungeon.niveles into scene objects when the scene starts, or
 * loads the "loader" scene if no floors exist yet. BuildRooms instantiates a room prefab per Room
 * and configures its roomBuilder with grid position, material, doors, neighbour types and tile
 * map. It spawns enemies, pickups, the boss, signs and details under the room, calls build, and
 * records the room in hashRoomsWithPositons by grid position. PostProcessRooms runs only after
 * every room is built, because it fills each room's RoomBlocker with the inward-facing visible
 * cubes of its four neighbours, looked up in that table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildLevel : MonoBehaviour {

	public int level;
	public Floor thisFloor;
	public GameObject RoomBasePrefab;
	private roomBuilder rb;
	private VisibleIfPlayerIsIn visibleController;
	public GameObject[] prefabsEnemigos;

	private GameObject goPlayer;

	public Hashtable hashRoomsWithPositons;

	void Start () {
		if(Dungeon.niveles == null)
		{
			Application.LoadLevel("loader");
		}
		else if(Dungeon.niveles.Length> 0 && Dungeon.niveles.Length > (level-1))
		{
			// The player object is looked up by name once and handed to every spawned enemy and
			// boss as its target.
			goPlayer = GameObject.Find("player");
			hashRoomsWithPositons = new Hashtable();
			thisFloor =  Dungeon.niveles[level-1];
			BuildRooms();
			PostProcessRooms();
		}
	}

	void Update()
	{

	}

	void BuildRooms()
	{
		foreach(Room r in thisFloor.rooms)
		{
			GameObject go = (GameObject)Instantiate(RoomBasePrefab);
			
			string tipoString;
			switch(r.tipo)
			{
				case Room.TIPO_SALA_BOSS: tipoString = "Boss"; break;
				case Room.TIPO_SALA_HAB: tipoString = "Habilidad"; break;
				case Room.TIPO_SALA_ITEM: tipoString = "Item"; break;
				case Room.TIPO_SALA_START: tipoString = "Start"; break;
				// A room type of -1 is labelled Exit; any type not listed falls back to Base.
				case -1: tipoString = "Exit"; break;
				default: tipoString = "Base"; break;
			}
			go.name = "room - "+tipoString;
			
			go.transform.parent = gameObject.transform;
			rb = go.GetComponent<roomBuilder>();
			
			visibleController = go.GetComponent<VisibleIfPlayerIsIn>();
			
			rb.tipoSala = r.tipo;
			// Each grid cell is 15 units wide: grid position (2, 3) becomes (30, 0, 45).
			rb.positionInDungeon = new Vector3(15*r.position.x, 0, 15*r.position.y);
			
			visibleController.def = r.tipo == Room.TIPO_SALA_START;
			
			if(r.tipo == Room.TIPO_SALA_EMPTY)
			{
				go.AddComponent<TriggerNextLevel>();
			}
			
			if(r.tipo == Room.TIPO_SALA_BOSS)
			{
				go.AddComponent<ActivateBossMusic>();
				GameObject go_zona_reverb = new GameObject("reverberador");
				go_zona_reverb.transform.parent = go.transform;
				// The reverb zone sits at the centre of the 15-unit room, and with both radii at
				// 7.5 it reaches the middle of each wall.
				go_zona_reverb.transform.localPosition = new Vector3(7.5f, 0, 7.5f);
				AudioReverbZone ardz = go_zona_reverb.AddComponent<AudioReverbZone>();
				ardz.reverbPreset = AudioReverbPreset.Cave;
				ardz.minDistance = 15f/2;
				ardz.maxDistance = ardz.minDistance;
			}
			
			if(r.tipo == Room.TIPO_SALA_ITEM)
			{
				rb.mat = Dungeon.materialStructureItem;
			}
			else if(r.tipo == Room.TIPO_SALA_HAB)
			{
				rb.mat = Dungeon.materialStructureHabilidad;
			}
			else if(r.tipo == Room.TIPO_SALA_BOSS)
			{
				rb.mat = Dungeon.materialStructureBoss;
			}
			else
			{
				rb.mat = thisFloor.materialStructure;
			}
			
			rb.doorN = r.DoorN; rb.doorS = r.DoorS; rb.doorE = r.DoorE; rb.doorW = r.DoorW;
			
			rb.tipoSalaN = r.tipoSalaN;
			rb.tipoSalaS = r.tipoSalaS;
			rb.tipoSalaE = r.tipoSalaE;
			rb.tipoSalaW = r.tipoSalaW;
			rb.resourceFloorMap = r.tile;
			
			// Item, skill book and signs go under this child; enemies, the boss and details get
			// their own children of the room itself.
			GameObject goElementosSala = new GameObject("elementosSala");
			goElementosSala.transform.SetParent(go.transform);
			
			instanciarEnemigos(r, go);
			instanciarItem(r, goElementosSala);
			instanciarHabilidad(r, goElementosSala);
			instanciarBoss(r, go);
			instanciarCarteles(r, goElementosSala);
			instanciarDetallesSala(r, go);
			
			// Everything build reads is assigned before this call, and the spawned objects are
			// already parented to the room.
			rb.rotationInThisRoom = r.rotationInThisRoom;
			rb.build();
			
			// Hashtable.Add throws an ArgumentException if two rooms share a grid position.
			hashRoomsWithPositons.Add(r.position, go);
		}
	}

	void PostProcessRooms()
	{
		foreach(DictionaryEntry de in hashRoomsWithPositons)
		{
			// Keys are boxed Vector2 values. Lookups with a freshly built Vector2 still match
			// because Vector2 compares by value, and a missing key yields null.
			Vector2 position = (Vector2)de.Key;
			GameObject go = (GameObject)de.Value;
			asignaBloquesVisiblesFuera(position, go);
		}
	}

	/// <summary>
	/// Each neighbour contributes its cubes on the side facing this room: the room at +y gives its
	/// south list, -y its north list, +x its west list and -x its east list.
	/// </summary>
	void asignaBloquesVisiblesFuera(Vector2 _position, GameObject _go)
	{
		RoomBlocker rBlocker = _go.GetComponent<RoomBlocker>();
		// The list is replaced, not appended to, so a room with no neighbours ends up with an
		// empty list.
		rBlocker.bloquesDeFueraVisibles = new List<GameObject>();
		
		Vector2 key = _position + new Vector2(0, 1);
		GameObject go = (GameObject)hashRoomsWithPositons[key];
		roomBuilder _rb;
		if(go != null)
		{
			_rb = go.GetComponent<roomBuilder>();
			rBlocker.bloquesDeFueraVisibles.AddRange(_rb.cubosVisiblesSurDentro);
		}
		
		key = _position + new Vector2(0, -1);
		go = (GameObject)hashRoomsWithPositons[key];
		if(go != null)
		{
			_rb = go.GetComponent<roomBuilder>();
			rBlocker.bloquesDeFueraVisibles.AddRange(_rb.cubosVisiblesNorteDentro);
		}
		
		key = _position + new Vector2(1, 0);
		go = (GameObject)hashRoomsWithPositons[key];
		if(go != null)
		{
			_rb = go.GetComponent<roomBuilder>();
			rBlocker.bloquesDeFueraVisibles.AddRange(_rb.cubosVisiblesOesteDentro);
		}
		
		key = _position + new Vector2(-1, 0);
		go = (GameObject)hashRoomsWithPositons[key];
		if(go != null)
		{
			_rb = go.GetComponent<roomBuilder>();
			rBlocker.bloquesDeFueraVisibles.AddRange(_rb.cubosVisiblesEsteDentro);
		}
	}

	void instanciarItem(Room _r, GameObject _go)
	{
		if(_r.tipo == Room.TIPO_SALA_ITEM)
		{
			GameObject goItem = RepositoryItems.modeloItemConstruido(_r.item);
			// Positions around 7 to 7.6 put objects near the middle of a 15-unit room; they are
			// written before SetParent, which keeps the world position by default.
			goItem.transform.position = new Vector3(7, goItem.transform.position.y, 7);
			goItem.transform.SetParent(_go.transform);
			// The pickup turns by rotationInThisRoom degrees about the vertical axis; the altar is
			// not rotated.
			goItem.transform.Rotate(Vector3.up*_r.rotationInThisRoom);

			GameObject goAltar = (GameObject)Instantiate(Dungeon.materialStructureItem.goAltar);
			goAltar.transform.position = new Vector3(7, goAltar.transform.position.y, 7);
			goAltar.transform.SetParent(_go.transform);
		}
	}

	void instanciarCarteles(Room r, GameObject _go)
	{
		bool colocar = false;
		Vector3 colocacion;
		int sitio = -1;
		// The start room always gets the instructions board and a poster at spot 0. A base room
		// gets a poster when RandomLogic.dado(30) returns true, and other types get none.
		if(r.tipo == Room.TIPO_SALA_START)
		{
			colocar = true;
			sitio = 0;
			GameObject goInstrucciones = (GameObject)Instantiate(Dungeon.goInstrucciones);
			goInstrucciones.transform.SetParent(_go.transform);
			goInstrucciones.transform.position = new Vector3(11.5f, goInstrucciones.transform.position.y, 0.6f);
			goInstrucciones.transform.Rotate(new Vector3(0, 180, 0));
		}
		else if(r.tipo == Room.TIPO_SALA_BASE)
		{
			colocar = RandomLogic.dado(30);
		}
		
		if(colocar)
		{
			GameObject goCartelWanted = (GameObject)Instantiate(Dungeon.goCartelWanted);
			goCartelWanted.transform.SetParent(_go.transform);
			if(sitio == -1)
			{
				// Random.Range with int arguments excludes the upper bound, so spots 0 to 3 are
				// equally likely.
				sitio = Random.Range(0, 4);
			}
			// Spots 0 and 1 lie along the wall at z = 0.6; spots 2 and 3 lie along the wall at x =
			// 0.6 and are turned 90 degrees.
			if(sitio == 0)
			{
				colocacion = new Vector3(3.5f, goCartelWanted.transform.position.y, 0.6f);
				goCartelWanted.transform.position = colocacion;
			}
			else if(sitio == 1)
			{
				colocacion = new Vector3(11.5f, goCartelWanted.transform.position.y, 0.6f);
				goCartelWanted.transform.position = colocacion;
			}
			else if(sitio == 2)
			{
				colocacion = new Vector3(0.6f, goCartelWanted.transform.position.y, 3.5f);
				goCartelWanted.transform.position = colocacion;
				goCartelWanted.transform.Rotate(new Vector3(0, 90, 0));
			}
			else if(sitio == 3)
			{
				colocacion = new Vector3(0.6f, goCartelWanted.transform.position.y, 11.5f);
				goCartelWanted.transform.position = colocacion;
				goCartelWanted.transform.Rotate(new Vector3(0, 90, 0));
			}
		}
	}

	void instanciarBoss(Room _r, GameObject _go)
	{
		if(_r.tipo == Room.TIPO_SALA_BOSS)
		{
			GameObject goEnemies = new GameObject("enemiesRoom");
			goEnemies.transform.SetParent(_go.transform);
			
			GameObject goBoss;
			goBoss = (GameObject)Instantiate(thisFloor.enemiesStructure.pEnemigoBoss);
			goBoss.transform.position = new Vector3(7.5f, goBoss.transform.position.y, 7.5f);
			goBoss.transform.SetParent(goEnemies.transform);
			IsBoss ib = goBoss.GetComponent<IsBoss>();
			ib.itemLoot = _r.item;
			IABoss01 iaboss01 = goBoss.GetComponent<IABoss01>();
			if(iaboss01 != null)
			{
				iaboss01.destiny = goPlayer.transform;
			}
			
			SmoothLookAt slookAt = goBoss.GetComponent<SmoothLookAt>();
			if(slookAt != null)
			{
				slookAt.target = goPlayer.transform;
			}
			
			RoomBlocker rBlocker = _go.GetComponent<RoomBlocker>();
			// The boss is the room's only counted enemy.
			rBlocker.enemyCount = 1;
			
			RoomEnemyControl reControl = goBoss.GetComponent<RoomEnemyControl>();
			reControl.setRoom(_go);
		}
	}

	void instanciarHabilidad(Room _r, GameObject _go)
	{
		// A skill book is placed in any room that carries a habilidad, but the table is added only
		// for skill-type rooms.
		if(_r.habilidad != null)
		{
			GameObject goModeloHabilidad = RepositoryHabilities.modeloLibroConstruido(_r.habilidad);
			goModeloHabilidad.transform.position = new Vector3(7.6f, goModeloHabilidad.transform.position.y, 7.6f);
			goModeloHabilidad.transform.SetParent(_go.transform);
			goModeloHabilidad.transform.Rotate(Vector3.up*_r.rotationInThisRoom);
		}

		if(_r.tipo == Room.TIPO_SALA_HAB)
		{
			GameObject goMesa = (GameObject)Instantiate(Dungeon.materialStructureHabilidad.goMesa);
			goMesa.transform.position = new Vector3(7.5f, goMesa.transform.position.y, 7.5f);
			goMesa.transform.SetParent(_go.transform);
			goMesa.transform.Rotate(Vector3.up*_r.rotationInThisRoom);
		}
	}

	void instanciarDetallesSala(Room _r, GameObject _go)
	{
		int[,] detalles = TMXReader.getMap(_r.tile, TMXReader.DETAILS);
		GameObject goDetails = new GameObject("detailsRoom");
		goDetails.transform.SetParent(_go.transform);
		
		// Only the first dimension is read, so the map is walked as a square width-by-width grid;
		// a cell value of 0 or less means no detail.
		int width = detalles.GetLength(0);
		for(int x=0; x < width; x++)
		{
			for(int z=0; z < width; z++)
			{
				if(detalles[x, z] > 0)
				{
					GameObject goDetalle = thisFloor.materialStructure.details.getDetalle(detalles[x, z]);
					goDetalle.transform.SetParent(goDetails.transform);
					// Rocks are shifted by half a unit to sit in the centre of their cell; other
					// details sit on the cell corner.
					if(detalles[x, z] == TMXReader.detalleRocas)
					{
						goDetalle.transform.position = new Vector3(x+0.5f, 0.5f, z+0.5f);
					}
					else
					{
						goDetalle.transform.position = new Vector3(x, 0.5f, z);
					}
				}
			}
		}
	}

	void instanciarEnemigos(Room _r, GameObject _go)
	{
		// Only base rooms with a tile map get map-placed enemies; boss rooms are handled by
		// instanciarBoss.
		if(_r.tipo == Room.TIPO_SALA_BASE && _r.tile != null)
		{
			int[,] enemigos = TMXReader.getMap(_r.tile, TMXReader.ENEMIES);
			GameObject goEnemies = new GameObject("enemiesRoom");
			goEnemies.transform.SetParent(_go.transform);
			
			int width = enemigos.GetLength(0);
			int enemigosInstanciados = 0;
			GameObject go = null;
			for(int x=0; x < width; x++)
			{
				for(int z=0; z < width; z++)
				{
					go = null;
					// Each cell's value is checked against the three enemy codes. Every match
					// registers the room with the enemy's RoomEnemyControl and points the enemy at
					// the player.
					if(enemigos[x, z] == TMXReader.enemigoBase)
					{
						go = (GameObject)Instantiate(thisFloor.enemiesStructure.pEnemigoBase);
						SmoothLookAt slookAt = go.GetComponent<SmoothLookAt>();
						RoomEnemyControl reControl = go.GetComponent<RoomEnemyControl>();
						reControl.setRoom(_go);
						IAEnemigoBase iaEnemigoBase = go.GetComponent<IAEnemigoBase>();
						iaEnemigoBase.goDestino = goPlayer;
						slookAt.target = goPlayer.transform;
						enemigosInstanciados++;
					}
					if(enemigos[x, z] == TMXReader.enemigoArquero)
					{
						go = (GameObject)Instantiate(thisFloor.enemiesStructure.pEnemigoArquero);
						SmoothLookAt slookAt = go.GetComponent<SmoothLookAt>();
						slookAt.target = goPlayer.transform;
						RoomEnemyControl reControl = go.GetComponent<RoomEnemyControl>();
						reControl.setRoom(_go);
						enemigosInstanciados++;
					}
					if(enemigos[x, z] == TMXReader.enemigoCobarde)
					{
						go = (GameObject)Instantiate(thisFloor.enemiesStructure.pEnemigoCobarde);
						SmoothLookAt slookAt = go.GetComponent<SmoothLookAt>();
						slookAt.target = goPlayer.transform;
						IAEnemigoCobarde iaEnemigoCobarde = go.GetComponent<IAEnemigoCobarde>();
						iaEnemigoCobarde.destiny = goPlayer.transform;
						RoomEnemyControl reControl = go.GetComponent<RoomEnemyControl>();
						reControl.setRoom(_go);
						enemigosInstanciados++;
					}
					
					if(go != null)
					{
						go.transform.SetParent(goEnemies.transform);
						// Enemies keep the prefab's height and take the cell's x and z as their
						// position.
						go.transform.position = new Vector3(x, go.transform.position.y, z);
					}
				}
			}
			
			// With no enemies, the RoomBlocker's enemyCount is left unchanged.
			if(enemigosInstanciados>0)
			{
				RoomBlocker rBlocker = _go.GetComponent<RoomBlocker>();
				rBlocker.enemyCount = enemigosInstanciados;
			}
		}
	}
}
