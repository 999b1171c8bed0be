// The host's part, as Unity's editor would hold it: the prefabs and scenes the game's scripts
// expect (plain objects, blank materials and sprites, silent clips), in build order.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Prefabs made once by MakePrefabs and read by each scene builder below whenever that scene is
	/// built.
	/// </summary>
	public static GameObject cube, door, obstacle, room, enemigoBase, enemigoArquero, enemigoCobarde, boss;
	public static GameObject item, libro, altar, mesa, cartel, instrucciones, fadeCanvas;
	public static AudioMixerSnapshot snapDefault, snapDefaultPause, snapBoss, snapBossPause;
	public static AudioClip musicaFondo, sonidoAmbiental;

	/// <summary>Makes the prefabs and registers the scenes: "loader", one scene a floor, then the
	/// main menu and the intro.</summary>
	public static void Register(string seed)
	{
		// Prefabs come first, since the scene builders read these static fields; the loader
		// builder keeps the seed for LoadDungeon.
		MakePrefabs();
		Engine.AddScene("loader", () => Loader(seed));
		// "levelp" is floor 1, the scene LoadDungeon loads after generating; each level builder
		// passes its floor number to BuildLevel.
		Engine.AddScene("levelp", () => Level(1));
		Engine.AddScene("level2", () => Level(2));
		Engine.AddScene("level3", () => Level(3));
		Engine.AddScene("menuMain", MenuMain);
		Engine.AddScene("intro", Intro);
	}

	/// <summary>The start: the loader scene, then frames until floor 1 is built.</summary>
	public static void Start(string seed)
	{
		Register(seed);
		Application.LoadLevel("loader");
		// LoadDungeon generates in its first Update and then loads "levelp"; the loop stops there,
		// or after 10 frames if that never happens.
		for (int i = 0; i < 10 && Application.loadedLevelName != "levelp"; i++) Engine.Step();
		// Two more frames for the new floor-1 scene's scripts to run before Program reads it.
		Run(2);
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Step();
	}

	public static Material Mat(string name) { return new Material { name = name }; }
	/// <summary>
	/// Mono at 1000 samples a second, so the sample count equals milliseconds: 0.5 seconds gives
	/// 500 samples, and the cast drops any fraction of a millisecond.
	/// </summary>
	public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }

	/// <summary>
	/// A scene object, optionally parented, with components added in the order given.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Registers a new object with Engine.Prefab first, then adds components to the object it
	/// returns.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Engine.Prefab(new GameObject(name));
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static void MakePrefabs()
	{
		// The block prefab roomBuilder gets as c, with AnimCube's moveRelative set to (0, 10, 0).
		cube = Prefab("cubo", typeof(MeshRenderer), typeof(AnimCube));
		cube.GetComponent<AnimCube>().moveRelative = new Vector3(0, 10, 0);
		obstacle = Prefab("obstaculo", typeof(NavMeshObstacle));

		door = Prefab("puerta", typeof(MaterializaPuerta));
		MaterializaPuerta mp = door.GetComponent<MaterializaPuerta>();
		// Six materials, one for each room type, since MaterializaPuerta indexes them by the tipo
		// the door leads to.
		mp.materiales = new Material[6];
		for (int i = 0; i < 6; i++) mp.materiales[i] = Mat("puerta" + i);
		GameObject[] cubos = new GameObject[5];
		// Five child blocks; the first, third and fifth stay drawn on a door that is not
		// fullVisible.
		for (int i = 0; i < 5; i++) cubos[i] = Obj("cubo" + (i + 1), door.transform, typeof(MeshRenderer));
		mp.GoCube1 = cubos[0];
		mp.GoCube3 = cubos[2];
		mp.GoCube5 = cubos[4];
		// The empujador child's Collider starts off; RoomBlocker enables every Collider under a
		// door when it closes the room and disables them when it opens it.
		Obj("empujador", door.transform, typeof(Collider)).GetComponent<Collider>().enabled = false;

		// The Collider gives RoomBlocker's OnTriggerEnter something to fire on; roomBuilder gets
		// the block, obstacle and door prefabs and its sizes.
		room = Prefab("room", typeof(roomBuilder), typeof(RoomBlocker), typeof(VisibleIfPlayerIsIn), typeof(Collider));
		roomBuilder rb = room.GetComponent<roomBuilder>();
		rb.c = cube;
		rb.invisibleObstacle = obstacle;
		rb.doorPrefab = door;
		rb.floorSize = 15;
		rb.wallHeight = 4;
		rb.wallMin = 2;

		// Maximum health 40, 30, 30 and 200; the boss summons enemigoBase and stops at 2 units
		// instead of the 1.5 that Enemy sets.
		enemigoBase = Enemy("enemigoBase", 40, typeof(IAEnemigoBase));
		enemigoArquero = Enemy("enemigoArquero", 30, typeof(IAEnemigoArquero));
		enemigoCobarde = Enemy("enemigoCobarde", 30, typeof(IAEnemigoCobarde));
		boss = Enemy("boss", 200, typeof(IsBoss), typeof(IABoss01));
		boss.GetComponent<IABoss01>().prefabEnemyToInvoke = enemigoBase;
		boss.GetComponent<NavMeshAgent>().stoppingDistance = 2;

		item = Prefab("item", typeof(SpriteRenderer), typeof(GiveItem), typeof(AudioSource), typeof(Collider));
		item.GetComponent<AudioSource>().clip = Clip("cogerItem", 0.5f);
		libro = Prefab("libro", typeof(MeshRenderer), typeof(GiveHability), typeof(AudioSource), typeof(Collider));
		libro.GetComponent<AudioSource>().clip = Clip("cogerLibro", 0.5f);
		altar = Prefab("altar", typeof(MeshRenderer));
		mesa = Prefab("mesa", typeof(MeshRenderer));
		cartel = Prefab("cartelWanted", typeof(SpriteRenderer));
		instrucciones = Prefab("instrucciones", typeof(SpriteRenderer));
		// FadeImageUI finds its Image with GetComponentInChildren, which also searches its own
		// object, so the Image can sit beside it.
		fadeCanvas = Prefab("fadeCanvas", typeof(Image), typeof(FadeImageUI));

		snapDefault = new AudioMixerSnapshot { name = "Default" };
		snapDefaultPause = new AudioMixerSnapshot { name = "DefaultPause" };
		snapBoss = new AudioMixerSnapshot { name = "Boss" };
		snapBossPause = new AudioMixerSnapshot { name = "BossPause" };
		musicaFondo = Clip("musicaFondo", 60);
		sonidoAmbiental = Clip("sonidoAmbiental", 30);
	}

	static GameObject Enemy(string name, float salud, params Type[] ia)
	{
		GameObject go = Prefab(name);
		go.tag = "Enemy";
		// Rooms sit at y -0.5: placed in one, an enemy stands at the player's height.
		go.transform.position = new Vector3(0, 1.5f, 0);
		// Every enemy shares agent, obstacle, animator, collider, the six sounds and attributes;
		// the ia types are added last, after RoomEnemyControl.
		go.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
		go.AddComponent<NavMeshObstacle>();
		go.AddComponent<Animator>();
		go.AddComponent<Collider>();
		AddSounds(go);
		go.AddComponent<Atributos>().at = new Atributo { fSaludMaxima = salud, fAtaque = 1, fDefensa = 1, fVelocidad = 5 };
		go.AddComponent<SmoothLookAt>();
		go.AddComponent<RoomEnemyControl>();
		foreach (Type t in ia) go.AddComponent(t);
		return go;
	}

	/// <summary>Six sources in ActorSounds' order (steps, hits, shot, ability, damage, death).</summary>
	static void AddSounds(GameObject go)
	{
		// playOnAwake is off on all six, so none sounds when the object appears.
		for (int i = 0; i < 6; i++) go.AddComponent<AudioSource>().playOnAwake = false;
		ActorSounds s = go.AddComponent<ActorSounds>();
		s.soundPasos = new[] { Clip("paso1", 0.3f), Clip("paso2", 0.3f), Clip("paso3", 0.3f) };
		s.soundGolpea = new[] { Clip("golpe1", 0.4f), Clip("golpe2", 0.4f) };
		s.soundRecibeDano = Clip("dano", 0.4f);
		s.soundMuere = Clip("muerte", 1);
		s.soundDispara = Clip("disparo", 0.5f);
	}

	/// <summary>
	/// One floor look: four floor materials chosen by tile value, so a value of 4 or more falls
	/// back to the "Suelo" one, and one material each for wall top and bottom, used for every
	/// value.
	/// </summary>
	static MaterialStructure Structure(string nombre, GameObject[] detalles)
	{
		return new MaterialStructure
		{
			materialesSuelo = new[] { Mat(nombre + "Suelo"), Mat(nombre + "Hueco"), Mat(nombre + "Columna"), Mat(nombre + "Especial") },
			materialesParedArriba = new[] { Mat(nombre + "ParedArriba") },
			materialesParedAbajo = new[] { Mat(nombre + "ParedAbajo") },
			musicaFondoNivel = musicaFondo,
			sonidoAmbientalNivel = sonidoAmbiental,
			goAltar = altar,
			goMesa = mesa,
			details = new DetailsStructure { detalles = detalles }
		};
	}

	static void Loader(string seed)
	{
		List<Item> items = new List<Item>();
		string[] nombres = { "Espada", "Escudo", "Botas", "Amuleto", "Corazon", "Guantes", "Anillo roto" };
		// Seven items, each raising one attribute: e.g. Corazon adds 50 to maximum health, so its
		// getPowerUpText reads "+50 Salud"; indices 5 and 6 both add 3 to fDestreza.
		for (int i = 0; i < nombres.Length; i++)
		{
			Atributo a = new Atributo();
			if (i == 0) a.fAtaque = 2;
			if (i == 1) a.fDefensa = 3;
			if (i == 2) a.fVelocidad = 5;
			if (i == 3) a.fSuerte = 2;
			if (i == 4) a.fSaludMaxima = 50;
			if (i >= 5) a.fDestreza = 3;
			// Only the first six are active, so "Anillo roto" is flagged inactive.
			items.Add(new Item { name = nombres[i], Atributo = a, spriteItem = new Sprite { name = nombres[i] }, active = i < 6 });
		}
		LoadRepositoryItems lri = Obj("LoadRepositoryItems", null, typeof(LoadRepositoryItems)).GetComponent<LoadRepositoryItems>();
		lri.listaItems = items;
		lri.itemPrefab = item;

		List<Habilidad> habilidades = new List<Habilidad>();
		// IDs 1 to 5 with maximum recharge 10, 20, 30, 40 and 50; ID 5 is inactive, and the IDs
		// match the spell database made in Level.
		for (int i = 1; i <= 5; i++) habilidades.Add(new Habilidad { iiID = i, active = i < 5, recargaMaxima = 10 * i });
		LoadRepositoryHabilities lrh = Obj("LoadRepositoryHabilities", null, typeof(LoadRepositoryHabilities)).GetComponent<LoadRepositoryHabilities>();
		lrh.listaHabilidades = habilidades;
		lrh.prefabHabilidad = libro;

		// Indexed by a map's details value: index 0 holds no prefab, rocas and barril are 1 and 2.
		GameObject[] detalles = { null, Prefab("rocas", typeof(MeshRenderer)), Prefab("barril", typeof(MeshRenderer)) };
		LoadDungeon ld = Obj("LoadDungeon", null, typeof(LoadDungeon)).GetComponent<LoadDungeon>();
		ld.seed = seed;
		// Three general floor looks plus one each for item, ability and boss rooms; the three
		// enemy sets hold the same four prefabs.
		ld.materialStructures = new[] { Structure("piedra", detalles), Structure("cueva", detalles), Structure("cripta", detalles) };
		ld.materialStructureItem = Structure("item", detalles);
		ld.materialStructureHabilidad = Structure("habilidad", detalles);
		ld.materialStructureBoss = Structure("boss", detalles);
		ld.enemiesStructures = new EnemiesStructure[3];
		for (int i = 0; i < 3; i++)
			ld.enemiesStructures[i] = new EnemiesStructure { pEnemigoBase = enemigoBase, pEnemigoArquero = enemigoArquero, pEnemigoCobarde = enemigoCobarde, pEnemigoBoss = boss };
		ld.goCartelWanted = cartel;
		ld.goDetalleEscenario = detalles[1];
		ld.goInstrucciones = instrucciones;

		Music();
	}

	/// <summary>A MusicController with its boss source and background music as children.</summary>
	static void Music()
	{
		GameObject go = Obj("MusicController");
		// Only the boss source is handed to MusicController here; BackgroundMusic is made as a
		// child of it.
		AudioSource bossSource = Obj("BossMusic", go.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		Obj("BackgroundMusic", go.transform, typeof(AudioSource));
		MusicController mc = go.AddComponent<MusicController>();
		mc.amSnapDefault = snapDefault;
		mc.amSnapDefaultPause = snapDefaultPause;
		mc.amSnapBoss = snapBoss;
		mc.amSnapBossPause = snapBossPause;
		mc.audioSourceBoss = bossSource;
		// Boss music in three parts: a 3-second start, a 20-second loop and a 2-second end.
		mc.clipStartBossMusic = Clip("bossInicio", 3);
		mc.clipLoopBossMusic = Clip("bossBucle", 20);
		mc.clipEndBossMusic = Clip("bossFin", 2);
	}

	/// <summary>The main menu: its play button loads the intro.</summary>
	static void MenuMain()
	{
		// RnMUI_LoadScene is given "intro" as the scene its button loads.
		Obj("botonJugar", null, typeof(RnMUI_LoadScene)).GetComponent<RnMUI_LoadScene>().sceneName = "intro";
	}

	/// <summary>The intro: a few seconds of movie on a screen, then the game.</summary>
	static void Intro()
	{
		// A five-second movie, with the fadeCanvas prefab handed to VideoScript.
		Pantalla(5, fadeCanvas);
	}

	/// <summary>A screen playing a movie of that length, with its sound, through VideoScript.</summary>
	public static VideoScript Pantalla(float segundos, GameObject fundido)
	{
		MovieTexture pelicula = new MovieTexture();
		pelicula.SetDuration(segundos);
		GameObject pantalla = Obj("pantalla", null, typeof(MeshRenderer), typeof(AudioSource));
		pantalla.GetComponent<MeshRenderer>().material = new Material { name = "intro", mainTexture = pelicula };
		// The clip is as long as the movie, so sound and picture end together.
		pantalla.GetComponent<AudioSource>().clip = Clip("intro", segundos);
		VideoScript video = pantalla.AddComponent<VideoScript>();
		video.fadeCanvas = fundido;
		return video;
	}

	static void Level(int level)
	{
		// Named "player" because HandleUI finds it by that name, and tagged Player for RoomBlocker
		// and Atributos.
		GameObject player = Obj("player");
		player.tag = "Player";
		player.transform.position = new Vector3(8, 1, 8);
		player.AddComponent<Collider>();
		AddSounds(player);
		player.AddComponent<Atributos>().at = new Atributo { fSaludMaxima = 100, fAtaque = 2, fDefensa = 2, fVelocidad = 10, fDestreza = 2 };
		player.AddComponent<Habilidades>();
		player.AddComponent<InstanciaAlMorir>();

		// BuildLevel gets its floor number, the room prefab and the three ordinary enemy prefabs;
		// the boss is not in this list.
		BuildLevel bl = Obj("BuildLevel", null, typeof(BuildLevel)).GetComponent<BuildLevel>();
		bl.level = level;
		bl.RoomBasePrefab = room;
		bl.prefabsEnemigos = new[] { enemigoBase, enemigoArquero, enemigoCobarde };

		HandleUI ui = Obj("HandleUI", null, typeof(HandleUI)).GetComponent<HandleUI>();
		// The power bar carries its own Image so HandleUI.blinkPower can recolour it.
		ui.barraSalud = Obj("barraSalud", ui.transform, typeof(UIProgressBar)).GetComponent<UIProgressBar>();
		GameObject poder = Obj("barraPoder", ui.transform, typeof(UIProgressBar), typeof(Image));
		ui.barraPoder = poder.GetComponent<UIProgressBar>();
		ui.imagenBarraPoder = poder.GetComponent<Image>();
		ui.spellDatabase = ScriptableObject.CreateInstance<NewUI_SpellDatabase>();
		ui.spellDatabase.spells = new UISpellInfo[5];
		// Spell IDs 1 to 5, the same as the ability iiIDs, since asignHabilidades looks slots up
		// by iiID.
		for (int i = 0; i < 5; i++) ui.spellDatabase.spells[i] = new UISpellInfo { ID = i + 1 };
		ui.slotsHabilidades = new RnMUI_SpellSlot[4];
		for (int i = 0; i < 4; i++) ui.slotsHabilidades[i] = Obj("slot" + i, ui.transform, typeof(RnMUI_SpellSlot)).GetComponent<RnMUI_SpellSlot>();
		ui.popupInfo = Obj("popupInfo", ui.transform, typeof(Image));
		ui.imagenPopup = ui.popupInfo.GetComponent<Image>();
		ui.textoTitulo = Obj("titulo", ui.popupInfo.transform, typeof(Text)).GetComponent<Text>();
		ui.textoDescripcion = Obj("descripcion", ui.popupInfo.transform, typeof(Text)).GetComponent<Text>();
		// The popup starts hidden; showPopupInfo shows it and its timer hides it again.
		ui.popupInfo.SetActive(false);

		GameObject camara = Obj("Main Camera", null, typeof(Camera), typeof(CameraScript));
		camara.tag = "MainCamera";
		// worldPositionStays false keeps the new camera's local position at the player's origin,
		// so it moves with the player.
		camara.transform.SetParent(player.transform, false);

		Music();
		Obj("AmbientalSounds", null, typeof(AudioSource)).GetComponent<AudioSource>().volume = 0.8f;
	}
}
