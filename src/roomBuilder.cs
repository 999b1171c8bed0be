/*
 * Builds one dungeon room from copies of c when build() is called. It loads a floor grid and four
 * wall grids, stacks wall cubes above the north and east edges (except for two room types) and
 * below the south and west edges, places up to four door prefabs, then lays the floor.
 * materializaCubo colors each cube from the floor grid, the door flags and the door components
 * already placed, so doors must exist before the floor. Floor-level cubes are collected in four
 * visibility lists and doors in the RoomBlocker's list. Last, the room object is moved next to
 * positionInDungeon and turned 180° about y.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class roomBuilder : MonoBehaviour {

	public Vector3 positionInDungeon = new Vector3(0,0,0);
	public int tipoSala;
	private string FLOOR = "FLOOR";
	private string WALLN = "WALLN";
	private string WALLS = "WALLS";
	private string WALLE = "WALLE";
	private string WALLW = "WALLW";
	public GameObject c;
	public GameObject invisibleObstacle;
	public GameObject doorPrefab;
	/// <summary>
	/// Side length in cells of the square floor grid; every loop and edge test works on cells
	/// 0..floorSize-1 along x and z.
	/// </summary>
	public int floorSize;
	/// <summary>
	/// Number of north and east wall rows stacked upward from y=1; a cube at this height gets the
	/// top wall material, and half of it sets the height of the door gap.
	/// </summary>
	public int wallHeight;
	/// <summary>
	/// Number of south and west wall rows stacked downward from y=-1.
	/// </summary>
	public int wallMin;
	public int visibleFromDoorAncho = 3;
    public int visibleFromDoorLargo = 3;
    /// <summary>
    /// Width in cells of the floor ring next to each edge that gets the special floor material; it
    /// also widens the clearing zones beside doors.
    /// </summary>
    public int radioBloquesEspecialesPared = 1;

    public string resourceFloorMap;
    public string resourceWallNMap;
    public string resourceWallSMap;
    public string resourceWallEMap;
    public string resourceWallWMap;
    public MaterialStructure mat;
    public bool doorN;
    public bool doorS;
    public bool doorE;
    public bool doorW;
    public int tipoSalaN;
    public int tipoSalaS;
    public int tipoSalaE;
    public int tipoSalaW;

    /// <summary>
    /// Indexed [z, x]: the first index is the row along z and the second the column along x, as
    /// instanciaSuelo walks them.
    /// </summary>
    public int[,] floorData;
	/// <summary>
	/// North, south and east grids are read as [height row, cell along the wall]; the west loop
	/// reads its grid as [cell along z, depth row].
	/// </summary>
	public int[,] wallNData;
	public int[,] wallSData;
	public int[,] wallEData;
	public int[,] wallWData;

	/// <summary>
	/// Only cubes at y=0 are added, and each such cube goes into all four lists.
	/// </summary>
	public List<GameObject> cubosVisiblesNorteDentro;
	public List<GameObject> cubosVisiblesSurDentro;
	public List<GameObject> cubosVisiblesEsteDentro;
	public List<GameObject> cubosVisiblesOesteDentro;

	private RoomBlocker roomBlocker;
	public LayerMask LayerParedes;

	/// <summary>
	/// Set when the door on that side is built, and read by materializaCuboPuerta for the floor
	/// cells beside it; a field stays unset when that side has no door.
	/// </summary>
	private MaterializaPuerta mpDoorN;
	private MaterializaPuerta mpDoorS;
	private MaterializaPuerta mpDoorE;
	private MaterializaPuerta mpDoorO;

	public float rotationInThisRoom;

	void Start () {
	}

	/// <summary>
	/// initialize must run first because it creates the lists that materializaCubo fills;
	/// getDataFromTiles must run next because it fills the grids that hayCubo and getMuescaSuelo
	/// read.
	/// </summary>
	public void build(){
		initialize();
	    getDataFromTiles();
	    buildRoom();
     }

   /// <summary>
   /// The visibility lists and roomBlocker.listDoors are replaced here, so a second build() drops
   /// references to the cubes made before. The object must carry a RoomBlocker, or initialize throws.
   /// </summary>
   private void initialize() {
		cubosVisiblesNorteDentro = new List<GameObject>();
		cubosVisiblesSurDentro = new List<GameObject>();
		cubosVisiblesEsteDentro = new List<GameObject>();
		cubosVisiblesOesteDentro = new List<GameObject>();
		roomBlocker = this.gameObject.GetComponent<RoomBlocker>();
		roomBlocker.listDoors = new List<GameObject>();
	}

   /// <summary>
   /// Every cube is instantiated at its grid coordinates in world space and then parented, which
   /// keeps that world position, so materializaCubo can test positions against 0..floorSize-1 until
   /// the room is moved at the end.
   /// </summary>
   private void buildRoom () {
		Vector3 pos = new Vector3(0,0,0); 
		GameObject wallsFloor = new GameObject();
		wallsFloor.name = "wallsFloor";
		wallsFloor.transform.parent=this.gameObject.transform;

		GameObject wallsN = new GameObject();
		wallsN.name = "wallN";
		wallsN.transform.parent=wallsFloor.transform;

		GameObject wallsS = new GameObject();
		wallsS.name = "wallS";
		wallsS.transform.parent=wallsFloor.transform;

		GameObject wallsE = new GameObject();
		wallsE.name = "wallE";
		wallsE.transform.parent=wallsFloor.transform;

		GameObject wallsW = new GameObject();
		wallsW.name = "wallW";
		wallsW.transform.parent=wallsFloor.transform;


		GameObject cube;
		// The north wall is skipped for TIPO_SALA_HAB and TIPO_SALA_ITEM rooms; each column j
		// rises from y=1 on the z that getMuescaSuelo finds just before the first floor cell in
		// that column.
		if(tipoSala != Room.TIPO_SALA_HAB && tipoSala != Room.TIPO_SALA_ITEM){
		pos.z = 0;
			for(int i=0; i<wallHeight; i++){
				pos.y = i+ 1;
				for(int j=0; j<floorSize; j++){
					pos.x = j;
				    pos.z = getMuescaSuelo(WALLN, pos.x);
					// With a north door the three middle columns lose their lower rows: for
					// floorSize 10 and wallHeight 4, columns 4–6 stay empty for i=0..2, and that
					// gap is where the door at x=4 stands.
					if(hayCubo(WALLN, i,j)){
						cube = Instantiate( c, pos, Quaternion.identity) as GameObject;
						cube.transform.parent = wallsN.transform;
						materializaCubo(cube);
					}
				}
			}
		}

		// The south wall hangs below the floor, from y=-1 down to -wallMin; each column sits on
		// the z of the last floor cell in that column, so the starting z set here is overwritten.
		pos.z = floorSize-1;
 		for (int i=0; i<wallMin; i++){
			pos.y = -i -1;
			for (int j=0; j<floorSize; j++){
				pos.x = j;
				pos.z = getMuescaSuelo(WALLS, pos.x);
				if(hayCubo(WALLS, i,j)){
					cube = Instantiate( c, pos, Quaternion.identity) as GameObject;
					cube.transform.parent = wallsS.transform;
					materializaCubo(cube);
				}
			}
		}

		// The east wall mirrors the north one along x: j walks z, and x is one column before the
		// first floor cell in row j; the same two room types skip it.
		if(tipoSala != Room.TIPO_SALA_HAB && tipoSala != Room.TIPO_SALA_ITEM){
 			pos.x = 0;
		       for (int i = 0; i<wallHeight; i++){
				pos.y = i+ 1;
				for (int j= 0; j<floorSize; j++){
					if(hayCubo(WALLE, i,j)){
						pos.z = j;
				        pos.x = getMuescaSuelo(WALLE, pos.z);
						cube = Instantiate( c, pos, Quaternion.identity) as GameObject;
						cube.transform.parent = wallsE.transform;
						materializaCubo(cube);
					}
				}
			}
		}


 		// The west wall also hangs below the floor and sits on the x of the last floor cell in
 		// each row i.
 		for (int i = 0; i<floorSize; i++){
			pos.z = i;
			pos.x = getMuescaSuelo(WALLW, pos.z);
			for (int j=0; j<wallMin; j++){
				pos.y = -j - 1;

				if(hayCubo(WALLW, i,j)){
					cube = Instantiate( c, pos, Quaternion.identity) as GameObject;
					cube.transform.parent = wallsW.transform;
					materializaCubo(cube);
				}
			}
		}

		// CREA LAS PUERTAS
		if(doorN && doorPrefab!=null) {
			// Each door stands at y=1 on the middle cell of its edge, (floorSize-1)/2 with integer
			// division (4 for floorSize 10); no door is placed when doorPrefab is null.
			pos.y = 1;
			pos.z = 0;
			pos.x = (floorSize-1)/2;
			cube = Instantiate( doorPrefab, pos, Quaternion.identity) as GameObject;
			cube.transform.parent = wallsN.transform;
			this.mpDoorN = cube.GetComponent<MaterializaPuerta>();
			// North and east doors are set fullVisible; south and west doors are not.
			mpDoorN.fullVisible = true;
			// All four doors follow the same type rule: a room that is neither BASE nor START
			// gives the door its own type. Otherwise the door takes the type of the neighbour on
			// that side, and falls back to BASE when that neighbour is BASE or START too. For
			// example, a START room next to an ITEM room gets an ITEM door.
			if(tipoSala != Room.TIPO_SALA_BASE && tipoSala != Room.TIPO_SALA_START){
				mpDoorN.tipo = tipoSala;
			}else{
				if(tipoSalaN != Room.TIPO_SALA_BASE && tipoSalaN != Room.TIPO_SALA_START){
					mpDoorN.tipo = tipoSalaN;
				}else{
					mpDoorN.tipo = Room.TIPO_SALA_BASE;
				}
			}
			mpDoorN.orientacion = "N";
			mpDoorN.materializa();
			// Every door built is added to roomBlocker.listDoors, the list that initialize
			// recreated.
			roomBlocker.listDoors.Add(cube);
		}

		if(doorE && doorPrefab!=null) {
			pos.y = 1;
			pos.x = 0;
			pos.z = (floorSize-1)/2;
			cube = Instantiate( doorPrefab, pos, Quaternion.identity) as GameObject;
			// East and west doors are turned 90° about y so they lie along a z edge.
			cube.transform.Rotate(new Vector3(0, 90, 0));
			cube.transform.parent = wallsE.transform;
            this.mpDoorE = cube.GetComponent<MaterializaPuerta>();
			mpDoorE.fullVisible = true;
			if(tipoSala != Room.TIPO_SALA_BASE && tipoSala != Room.TIPO_SALA_START){
				mpDoorE.tipo = tipoSala;
			}else{
				if(tipoSalaE != Room.TIPO_SALA_BASE && tipoSalaE != Room.TIPO_SALA_START){
					mpDoorE.tipo = tipoSalaE;
				}else{
					mpDoorE.tipo = Room.TIPO_SALA_BASE;
				}
			}
			mpDoorE.orientacion = "E";
			mpDoorE.materializa();
			roomBlocker.listDoors.Add(cube);
		}
		if(doorS && doorPrefab!=null){
		    pos.y = 1;
			pos.z = floorSize-1;
			pos.x = (floorSize-1)/2;
			cube = Instantiate( doorPrefab, pos, Quaternion.identity) as GameObject;
			cube.transform.parent = wallsS.transform;
            this.mpDoorS = cube.GetComponent<MaterializaPuerta>();
			mpDoorS.fullVisible = false;
			if(tipoSala != Room.TIPO_SALA_BASE && tipoSala != Room.TIPO_SALA_START){
				mpDoorS.tipo = tipoSala;
			}else{
				if(tipoSalaS != Room.TIPO_SALA_BASE && tipoSalaS != Room.TIPO_SALA_START){
					mpDoorS.tipo = tipoSalaS;
				}else{
					mpDoorS.tipo = Room.TIPO_SALA_BASE;
				}
			}
			mpDoorS.orientacion = "S";
			mpDoorS.materializa();
			roomBlocker.listDoors.Add(cube);
		}
		//puerta W
		if(doorW && doorPrefab!=null){
		    pos.y = 1;
			pos.x = floorSize-1;
			pos.z = (floorSize-1)/2;
			cube = Instantiate( doorPrefab, pos, Quaternion.identity) as GameObject;
			cube.transform.Rotate(new Vector3(0, 90, 0));
			// On the west door, every child except the one named "empujador" is turned back by
			// -90°, which undoes the root's turn for those children.
			foreach( Transform t in cube.transform ){
                if(t.gameObject.name != "empujador" ){
                    t.Rotate(new Vector3(0, -90, 0));
                }
            }
			cube.transform.parent = wallsW.transform;
            this.mpDoorO = cube.GetComponent<MaterializaPuerta>();
			mpDoorO.fullVisible = false;
			if(tipoSala != Room.TIPO_SALA_BASE && tipoSala != Room.TIPO_SALA_START){
				mpDoorO.tipo = tipoSala;
			}else{
				if(tipoSalaW != Room.TIPO_SALA_BASE && tipoSalaW != Room.TIPO_SALA_START){
					mpDoorO.tipo = tipoSalaW;
				}else{
					mpDoorO.tipo = Room.TIPO_SALA_BASE;
				}
			}
			mpDoorO.orientacion = "W";
			mpDoorO.materializa();
			roomBlocker.listDoors.Add(cube);
		}


		// The floor is laid after the doors because materializaCuboPuerta copies materials from
		// the door components. It is laid before the move below because the edge tests compare
		// unmoved grid positions.
		instanciaSuelo();
		// The pivot lands floorSize past positionInDungeon on x and z: floorSize 10 and
		// positionInDungeon (20,0,30) give (30,-0.5,40); the children keep their offsets from the
		// room object while it moves and turns.
		this.gameObject.transform.position = new Vector3((floorSize) + positionInDungeon.x, -0.5f, (floorSize) + positionInDungeon.z);
 		this.gameObject.transform.Rotate(new Vector3(0, 180, 0)); // se rota despues del suelo
	}

	/// <summary>
	/// Walks every cell with z as row i and x as column j. A filled cell gets a cube at y=0; an
	/// empty cell gets only an invisible obstacle, when one is set.
	/// </summary>
	private void instanciaSuelo(){
		GameObject floors = new GameObject();
		floors.name = "roomFloor";
		floors.transform.parent=this.gameObject.transform;

		Vector3 pos = new Vector3(0,0,0);
		GameObject cubeFloor;
		for (int i = 0; i<floorSize; i++){
			pos.z = i;
			for (int j=0; j<floorSize; j++){
				pos.x = j;
					if(hayCubo(FLOOR, i,j)){
						cubeFloor = Instantiate( c, pos, Quaternion.identity) as GameObject;
						cubeFloor.transform.parent = floors.transform;
						materializaCubo(cubeFloor);
						// A column cell gets a second cube one unit up, parented to the floor
						// cube. At y=1 materializaCubo never clears it, so it takes a wall
						// material and the Ignore Raycast layer, with an invisible obstacle on it
						// when one is set.
						if(floorData[i,j]== TMXReader.bloqueColumna){
							GameObject cubeColumn = Instantiate( c, pos + Vector3.up, Quaternion.identity) as GameObject;
							cubeColumn.transform.parent = cubeFloor.transform;
							materializaCubo(cubeColumn);
							if(this.invisibleObstacle != null){
								cubeFloor = Instantiate( invisibleObstacle, cubeColumn.transform.position, Quaternion.identity) as GameObject;
								cubeFloor.transform.parent = cubeColumn.transform;
							}
						}
					}else{
							if(this.invisibleObstacle != null){
								cubeFloor  = Instantiate( invisibleObstacle, pos, Quaternion.identity) as GameObject;
								cubeFloor.transform.parent = floors.transform;
							}
					}
			}
		}
	}

	/// <summary>
	/// Starts from true and returns false when the zone's grid holds TMXReader.bloqueVacio at [x,
	/// y], where x and y are grid indices, not world axes. Only the north and east walls also open
	/// a door gap: the three cells around floorSize/2 in rows up to wallHeight/2. An unknown zone
	/// string returns true.
	/// </summary>
	private bool hayCubo(string zone, int x, int y){
		bool ret = true;
		if(zone == FLOOR && floorData[x,y]== TMXReader.bloqueVacio){
			ret = false;
		}
		if(zone == WALLN ){
			if(wallNData[x,y] == TMXReader.bloqueVacio){
				ret = false;
			}else{
				if(doorN){
					if (y == floorSize/2 - 1 || y == floorSize/2 + 1 || y == floorSize/2) {
						if(x <= wallHeight/2){
							ret = false;
						}
					}
				}
			}
		}

		if(zone == WALLE ){
			if(wallEData[x,y] == TMXReader.bloqueVacio){
				ret = false;
			}else{
				if(doorE){
					if (y == floorSize/2 - 1 || y == floorSize/2 + 1 || y == floorSize/2) {
						if(x <= wallHeight/2){
							ret = false;
						}
					}
				}
			}
		}

		if(zone == WALLS && wallSData[x,y]==TMXReader.bloqueVacio){
			ret = false;
		}

		if(zone == WALLW && wallWData[x,y]==TMXReader.bloqueVacio){
			ret = false;
		}

		return ret;
	}

	/// <summary>
	/// Marks a cube as floor to recolor (borrar) or as wall, then gives it a material; only cubes
	/// at y=0 can be marked borrar, so every wall cube takes a wall material.
	/// </summary>
	private void materializaCubo(GameObject cubo){
		bool borrar = false;
		Vector3 posCubo = cubo.transform.position;
		if(posCubo.y == 0 && posCubo.x>0 && posCubo.x<floorSize-1 && posCubo.z>0 && posCubo.z<floorSize-1 ) borrar = true;

		// Interior floor cells, strictly inside the edge ring, are always marked borrar.
		if(posCubo.y == 0 && posCubo.x>0 && posCubo.x<floorSize-1 && posCubo.z>0 && posCubo.z<floorSize-1 ){
			borrar = true;
		}else
		if(posCubo.y == 0){
			//el suelo no se borra aunque esté en el rango, ahora se borrara si hay puerta mas lejos del radio
			if(doorN && posCubo.z <= 1 && posCubo.x < ((floorSize+1) /2) + radioBloquesEspecialesPared && posCubo.x > ((floorSize-1) /2) -2) {
				// Edge cells near a door are cleared as well. For floorSize 10 and radius 1, a
				// north door clears z≤1 with x 3–5, a south door z≥8 with x 3–5, an east door x≤1
				// with z 3–5, and a west door x≥8 with z 3–5.
				borrar= true;
			}else
			if(doorS && posCubo.z >= floorSize -1 -radioBloquesEspecialesPared && posCubo.x < ((floorSize+1) /2)+1  && posCubo.x > ((floorSize-1) /2) - 2) {
				borrar= true;
			}else
			if(doorE && posCubo.x <= 1 && posCubo.z < ((floorSize+1) /2)+radioBloquesEspecialesPared && posCubo.z > ((floorSize-1) /2) -2) {
				borrar= true;
			}else
			if(doorW && posCubo.x >= floorSize -1 - radioBloquesEspecialesPared && posCubo.z < ((floorSize+1) /2)+1 && posCubo.z > ((floorSize-1) /2) -2) {
				borrar= true;
			}else{
				// Any other edge cell keeps borrar false, so it takes a wall material, and it gets
				// an invisible obstacle child when one is set.
				borrar = false;
				if(this.invisibleObstacle != null){
					GameObject cubeFloor  = Instantiate( invisibleObstacle, posCubo, Quaternion.identity) as GameObject;
					cubeFloor.transform.parent = cubo.transform;
				}
			}
		}else
		if(posCubo.y == 1){
			//los cubos ya estan quitados por la altura
			borrar = false;
		}else
		{
			borrar = false;
		}

		// Recoloring tries the periphery material first, then the door materials, and otherwise
		// uses the floor material picked by the floor grid value at [z, x]; the first helper that
		// returns true keeps its material.
		if(borrar){
			// mire si es periferia
			if(materializaCuboPeriferia(cubo, posCubo)){
			}else
			//Miro si es puerta
			if(materializaCuboPuerta(cubo, posCubo)){
			}else{
			cubo.GetComponent<Renderer>().material=mat.getMaterialFloor(floorData[(int)posCubo.z,(int)posCubo.x]);

			}
		}else{
			// Cubes at y equal to wallHeight, at y=0, or with x and z both in 1..floorSize-1 get
			// the top wall material, and all others the bottom one. Both lookups index floorData
			// at [z, x], so x and z must lie in 0..floorSize-1.
			if(posCubo.y == wallHeight || posCubo.y == 0 || ((posCubo.z > 0 && posCubo.z < floorSize) && (posCubo.x >0 && posCubo.x < floorSize)) ){
				cubo.GetComponent<Renderer>().material=mat.getMaterialWallTop(floorData[(int)posCubo.z,(int)posCubo.x]);
			}else{
				cubo.GetComponent<Renderer>().material=mat.getMaterialWallBottom(floorData[(int)posCubo.z,(int)posCubo.x]);
			}
		}

		// Only cubes at y=0 join the visibility lists; every other cube moves to the Ignore
		// Raycast layer.
		if(cubo.transform.position.y == 0){
			anadeCuboACubosVisiblesDesdeFuera(cubo);
		}else{
			cubo.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
	}

	/// <summary>
	/// Finds where a wall meets the floor along one grid line by scanning floorData for a non-empty
	/// cell. North and east scan upward from index 0 and return the index just before the first
	/// floor cell, or 0 if that cell is at 0. South and west scan downward from floorSize-1 and
	/// return the index of the last floor cell itself. A line with no floor returns floorSize.
	/// </summary>
	private float getMuescaSuelo(string zone, float pos){
		int posInt =(int) pos;
		int ret = 0;
		bool encontrado = false;

		if(zone == WALLW){
			// For example, with floorSize 10 and row 3 holding floor only in columns 2–7, WALLW
			// returns 7 and WALLE returns 1.
			while(!encontrado && ret < floorSize){
					int x = floorSize - ret -1;
					if(floorData[posInt, x] != TMXReader.bloqueVacio){
						encontrado = true;
						ret = x;
					}else{
						ret ++;
					}
			}
		}

		if(zone == WALLS){
			while(!encontrado && ret < floorSize){
				int y = floorSize - ret -1;
				if(floorData[y, posInt] != TMXReader.bloqueVacio){
					encontrado = true;
					ret = y;
				}else{
					ret ++;
				}
			}
		}

		if(zone == WALLN){
			while(!encontrado && ret < floorSize){
				if(floorData[ret , posInt] != TMXReader.bloqueVacio){
					encontrado = true;
					if(ret>0){
						ret --;
					}
				}else{
					ret ++;
				}
			}
		}

		if(zone == WALLE){
			while(!encontrado && ret < floorSize){
				if(floorData[posInt , ret] != TMXReader.bloqueVacio){
					encontrado = true;
					if(ret>0){
						ret --;
					}
				}else{
					ret ++;
				}
			}
		}
		return ret;
	}

	//GET MAPS
	private void getDataFromTiles (){
		// Each grid, walls included, comes from TMXReader.getMap in TMXReader.FLOOR mode when its
		// resource name is set. A null or empty name falls back to a floorSize by floorSize matrix
		// from MapUtils.createEmptyMatrix. A loaded grid must cover every index the build loops
		// use.
		if(resourceFloorMap != null && resourceFloorMap != string.Empty){
			floorData = TMXReader.getMap(resourceFloorMap, TMXReader.FLOOR);
		}else{
			floorData = MapUtils.createEmptyMatrix(floorSize, floorSize, 0);
		}
		if(resourceWallNMap != null && resourceWallNMap != string.Empty){
			wallNData = TMXReader.getMap(resourceWallNMap , TMXReader.FLOOR);
		}else{
			wallNData = MapUtils.createEmptyMatrix(floorSize, floorSize, 0);
		}
		if(resourceWallSMap != null && resourceWallSMap != string.Empty){
			wallSData = TMXReader.getMap(resourceWallSMap , TMXReader.FLOOR);
		}else{
			wallSData = MapUtils.createEmptyMatrix(floorSize, floorSize, 0);
		}
		if(resourceWallEMap != null && resourceWallEMap != string.Empty){
			wallEData = TMXReader.getMap(resourceWallEMap, TMXReader.FLOOR);
		}else{
			wallEData = MapUtils.createEmptyMatrix(floorSize, floorSize, 0);
		}
		if(resourceWallWMap != null && resourceWallWMap != string.Empty){
			wallWData = TMXReader.getMap(resourceWallWMap , TMXReader.FLOOR);
		}else{
			wallWData = MapUtils.createEmptyMatrix(floorSize, floorSize, 0);
		}
	}

	void anadeCuboACubosVisiblesDesdeFuera(GameObject cube) {
		// Anade el cubo a todas las visiones
		cubosVisiblesNorteDentro.Add(cube);
		cubosVisiblesSurDentro.Add(cube);
		cubosVisiblesEsteDentro.Add(cube);
		cubosVisiblesOesteDentro.Add(cube);
	}

	/// <summary>
	/// Returns true when the cube lies within radioBloquesEspecialesPared of any edge, after giving
	/// it the floor material for TMXReader.bloqueEspecial. Next to a door the result turns false
	/// while that material stays set, so the caller's next step replaces it. For floorSize 10 and
	/// radius 1, a north door exempts z≤1 with x 3–5.
	/// </summary>
	private bool materializaCuboPeriferia(GameObject _cubo, Vector3 _p){
		bool ret = false;
		if(_p.x <= radioBloquesEspecialesPared || _p.z <= radioBloquesEspecialesPared
			 || _p.x >= floorSize -1 - radioBloquesEspecialesPared || _p.z >= floorSize -1 - radioBloquesEspecialesPared  ) {
		 	ret = true;
		 	_cubo.GetComponent<Renderer>().material=mat.getMaterialFloor(TMXReader.bloqueEspecial);
		 	if(doorN &&  _p.z <= radioBloquesEspecialesPared && _p.x <= (floorSize+1) /2  && _p.x >= (floorSize+1) /2 - 2) {
				ret= false;
			}
		 	if(doorS &&  _p.z >= floorSize -1 - radioBloquesEspecialesPared && _p.x <= (floorSize+1) /2 &&  _p.x >= (floorSize+1) /2 - 2) {
				ret= false;
			}
		 	if(doorW &&  _p.x >= floorSize -1 - radioBloquesEspecialesPared && _p.z <= (floorSize+1) /2 &&  _p.z >= (floorSize+1) /2 - 2) {
				ret= false;
			}
		 	if(doorE &&  _p.x <= radioBloquesEspecialesPared && _p.z <= (floorSize+1) /2 &&  _p.z >= (floorSize+1) /2 - 2) {
				ret= false;
			}
		}
		return ret;
	}

	/// <summary>
	/// Returns true for any cube on an edge that has a door, and gives the three middle cells the
	/// materials of that door's GoCube1, GoCube5 and GoCube3 (x or z of 5, 4 and 3 for floorSize
	/// 10). Other cells on that edge keep their material. The door on that side must already be
	/// built, since its mpDoor field is read here.
	/// </summary>
	private bool materializaCuboPuerta(GameObject _cubo, Vector3 _p){
		bool ret = false;
		if(doorN && _p.z == 0 ){
			{
				ret = true;
				if(_p.x == (floorSize+1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorN.GoCube1.GetComponent<Renderer>().material;
				}else
				if(_p.x == (floorSize-1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorN.GoCube5.GetComponent<Renderer>().material;
				}else
				if(_p.x == (floorSize-1) /2 - 1){
					_cubo.GetComponent<Renderer>().material= mpDoorN.GoCube3.GetComponent<Renderer>().material;
				}
			}
		}
		if(doorS && _p.z == floorSize -1){
			{
				ret = true;
				if(_p.x == (floorSize+1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorS.GoCube1.GetComponent<Renderer>().material;
				}else
				if(_p.x == (floorSize-1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorS.GoCube5.GetComponent<Renderer>().material;
				}else
				if(_p.x == (floorSize-1) /2 -1){
					_cubo.GetComponent<Renderer>().material= mpDoorS.GoCube3.GetComponent<Renderer>().material;
				}
			}
		}
		if(doorE && _p.x == 0){
			{
				ret = true;
				if(_p.z == (floorSize+1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorE.GoCube1.GetComponent<Renderer>().material;
				}else
				if(_p.z == (floorSize-1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorE.GoCube5.GetComponent<Renderer>().material;
				}else
				if(_p.z == (floorSize-1) /2 -1){
					_cubo.GetComponent<Renderer>().material= mpDoorE.GoCube3.GetComponent<Renderer>().material;
				}
			}
		}
		if(doorW && _p.x == floorSize - 1){
			{
				ret = true;
				if(_p.z == (floorSize+1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorO.GoCube1.GetComponent<Renderer>().material;
				}else
				if(_p.z == (floorSize-1) /2 ){
					_cubo.GetComponent<Renderer>().material= mpDoorO.GoCube5.GetComponent<Renderer>().material;
				}else
				if(_p.z == (floorSize-1) /2 -1){
					_cubo.GetComponent<Renderer>().material= mpDoorO.GoCube3.GetComponent<Renderer>().material;
				}
			}
		}
		return ret;
	}

}
