/*
 * Drives combat, pickups, health and death through the running first level. Each test calls
 * Juego.Nivel1 to reset the engine and start the game. It then applies hits, trigger touches or
 * health changes, and advances frames with Scenes.Run or Engine.Step. Attributes, UI widgets,
 * audio sources and the loaded scene are checked afterwards. Because the scene is static, each
 * assertion reads the state left by the calls just before it, so the frame counts decide which
 * side of a timer a check falls on.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	static Atributos At(GameObject go) { return go.GetComponent<Atributos>(); }

	[Fact]
	public void GolpeSegunAtaqueYDefensaConCriticoYEnfriamiento()
	{
		Juego.Nivel1();
		GameObject player = Juego.Player;
		GameObject jefe = Object.FindObjectOfType<IsBoss>().gameObject;
		// A fresh copy of the base enemy prefab, unlike the boss, which comes from the built
		// level.
		GameObject enemigo = (GameObject)Object.Instantiate(Scenes.enemigoBase);
		// ActorSounds finds its sources in Start.
		Scenes.Run(1);
		// Player: 20 + Lerp(0,20,2/5)*3 = 44, minus Lerp(0,20,1/5) = 4 for the boss's defence 1; x1.5 when critical
		bool critico = CombatLogic.hit(player, jefe);
		// Non-critical damage is 44 - 4 = 40, leaving 160 of 200. A critical hit deals 40 × 1.5 =
		// 60, leaving 140. The returned flag picks which value to expect.
		Assert.Equal(200 - (critico ? 60f : 40f), At(jefe).getSaludActual(), 3);
		// Enemy: 5 + 4 = 9, minus Lerp(0,20,2/5)*3 = 24 for the player's defence, but never below the base 5
		critico = CombatLogic.hit(enemigo, player);
		// The enemy's 9 - 24 would be negative, so the floor of 5 applies: 100 - 5 = 95, or 100 -
		// 7.5 on a critical hit.
		Assert.Equal(100 - (critico ? 7.5f : 5f), At(player).getSaludActual(), 3);
		// Searches every AudioSource in the scene for one playing the damage clip at the player's
		// position.
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "dano" && s.transform.position == player.transform.position);
		CombatLogic.hit(player, enemigo);
		// One player hit takes the fresh enemy's health to exactly 0.
		Assert.Equal(0, At(enemigo).getSaludActual());
		// Cooldowns are read per attacker, so each hit's value is checked apart from the other's.
		Assert.Equal(0.5f, CombatLogic.getCoolDownGolpe(player), 3);
		Assert.Equal(2.2f, CombatLogic.getCoolDownGolpe(enemigo), 3);
	}

	[Fact]
	public void JugadorCogeObjetoYAtributos()
	{
		Juego.Nivel1();
		Atributos at = At(Juego.Player);
		HandleUI ui = Object.FindObjectOfType<HandleUI>();
		// The sword adds 50 to the player's maximum health of 100 and 2 to attack 2, giving 150
		// and 4.
		GameObject espada = RepositoryItems.modeloItemConstruido(new Item { name = "Espada", Atributo = new Atributo { fSaludMaxima = 50, fAtaque = 2 } });
		Juego.Toca(espada);
		Scenes.Run(1);
		Assert.Equal(150, at.getSaludMaxima());
		Assert.Equal(4, at.getAtaque());
		Assert.True(ui.popupInfo.activeSelf);
		Assert.Equal("Espada", ui.textoTitulo.text);
		// Here the description puts each attribute on its own line, health before attack.
		Assert.Equal("+50 Salud\n+2 Ataque", ui.textoDescripcion.text);
		// Unity's overloaded == makes a destroyed object equal null, so this shows the pickup
		// removed itself within the frame.
		Assert.True(espada == null);
		AudioSource sonido = GameObject.Find("audioItem").GetComponent<AudioSource>();
		Assert.Equal("cogerItem", sonido.clip.name);
		Assert.True(sonido.isPlaying);
		// After 240 more frames the pickup sound object is gone, but the popup is still shown. The
		// popup closes within the next 15 frames.
		Scenes.Run(240);
		Assert.True(sonido == null);
		Assert.True(ui.popupInfo.activeSelf);
		Scenes.Run(15);
		Assert.False(ui.popupInfo.activeSelf);

		GameObject piedra = new GameObject("piedra");
		// A bare object carrying only GiveAttributes still applies its item: defence 3 on top of
		// the player's 2 gives 5.
		piedra.AddComponent<GiveAttributes>().item = new Item { Atributo = new Atributo { fDefensa = 3 } };
		Juego.Toca(piedra);
		Scenes.Run(1);
		Assert.Equal(5, at.getDefensa());
		Assert.True(piedra == null);
	}

	[Fact]
	public void JugadorCogeLibro()
	{
		Juego.Nivel1();
		HandleUI ui = Object.FindObjectOfType<HandleUI>();
		Habilidad hab = new Habilidad { iiID = 3, recargaMaxima = 30 };
		GameObject libro = RepositoryHabilities.modeloLibroConstruido(hab);
		Juego.Toca(libro);
		Scenes.Run(1);
		// The book puts exactly this ability on the player and its id 3 in the first UI slot.
		Assert.Equal(new[] { hab }, Juego.Player.GetComponent<Habilidades>().habilidades);
		Assert.Equal(3, ui.slotsHabilidades[0].GetSpellInfo().ID);
		// The power bar reads half and shows the blink colour, and the ability's current recharge
		// equals its maximum of 30.
		Assert.Equal(0.5f, ui.barraPoder.value);
		Assert.Equal(ui.colorBlink, ui.imagenBarraPoder.color);
		Assert.Equal(30, hab.recargaActual);
		Assert.True(libro == null);
		Scenes.Run(15);
		// Fifteen frames later the bar is back to its normal power colour.
		Assert.Equal(ui.colorPoder, ui.imagenBarraPoder.color);
	}

	[Fact]
	public void RecogidasQueNoSeDan()
	{
		Juego.Nivel1();
		Atributos at = At(Juego.Player);
		Collider enemigo = ((GameObject)Object.Instantiate(Scenes.enemigoBase)).GetComponent<Collider>();
		GameObject espada = RepositoryItems.modeloItemConstruido(new Item { name = "Espada", Atributo = new Atributo { fAtaque = 2 } });
		GameObject libro = RepositoryHabilities.modeloLibroConstruido(new Habilidad { iiID = 1 });
		// The trigger messages carry an enemy's collider, so neither the sword nor the book may
		// react.
		espada.SendMessage("OnTriggerEnter", enemigo);
		libro.SendMessage("OnTriggerEnter", enemigo);
		GameObject sinItem = RepositoryItems.modeloItemConstruido(new Item());
		// A GiveItem whose item is null, and a GiveAttributes with no item set, must both be
		// ignored even when the player touches them.
		sinItem.GetComponent<GiveItem>().item = null;
		GameObject sinAtributos = new GameObject("piedra");
		sinAtributos.AddComponent<GiveAttributes>();
		Juego.Toca(sinItem);
		Juego.Toca(sinAtributos);
		Scenes.Run(1);
		// Unity's bool conversion is false for destroyed objects, so all four being true shows
		// none was consumed.
		Assert.True(espada && libro && sinItem && sinAtributos);
		// The player keeps attack 2, power 0 and an empty ability list.
		Assert.Equal(2, at.getAtaque());
		Assert.Equal(0, at.getPoder());
		Assert.Empty(Juego.Player.GetComponent<Habilidades>().habilidades);
	}

	[Fact]
	public void SaludNoPasaDelMaximo()
	{
		// UILogic first used where there is no HandleUI (a fresh copy of the game's assembly): it does nothing.
		Engine.Reset();
		// A collectible AssemblyLoadContext loads the game assembly again, so its static UILogic
		// state is separate from the one the rest of the test uses. updateHealth is called there
		// through reflection and must not throw.
		System.Reflection.Assembly juego = new System.Runtime.Loader.AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(UILogic).Assembly.Location);
		juego.GetType("UILogic").GetMethod("updateHealth").Invoke(null, null);
		Juego.Nivel1();
		Atributos at = At(Juego.Player);
		UIProgressBar barra = Object.FindObjectOfType<HandleUI>().barraSalud;
		Assert.Equal(1, barra.value);
		at.addSalud(-40);
		// 100 - 40 leaves 60, and the bar reads 60 / 100 = 0.6.
		Assert.Equal(0.6f, barra.value, 3);
		at.addSalud(70);
		// Adding 70 would reach 130, but health stops at the maximum of 100 and the bar returns to
		// 1.
		Assert.Equal(100, at.getSaludActual());
		Assert.Equal(1, barra.value);
	}

	[Fact]
	public void EnemigoMuertoSeVaTrasSuSonidoYBajaLaCuentaDeSuSala()
	{
		Juego.Nivel1();
		GameObject enemigo = Object.FindObjectOfType<RoomEnemyControl>().gameObject;
		RoomBlocker sala = enemigo.GetComponent<RoomEnemyControl>().room.GetComponent<RoomBlocker>();
		int cuenta = sala.enemyCount;
		// Setting health to 0 directly starts the death at once, with the death clip playing on
		// the actor's own source.
		At(enemigo).setSaludActual(0);
		AudioSource muerte = enemigo.GetComponent<ActorSounds>().audiosourceMuerte;
		Assert.Equal("muerte", muerte.clip.name);
		Assert.True(muerte.isPlaying);
		Scenes.Run(45);
		// After 45 frames the enemy still exists and its room count is unchanged. Both change
		// within the next 10 frames, so removal is delayed.
		Assert.True(enemigo != null);
		Assert.Equal(cuenta, sala.enemyCount);
		Scenes.Run(10);
		Assert.True(enemigo == null);
		Assert.Equal(cuenta - 1, sala.enemyCount);
	}

	[Fact]
	public void JefeMuertoDejaSuBotin()
	{
		Juego.Nivel1();
		IsBoss jefe = Object.FindObjectOfType<IsBoss>();
		Item botin = jefe.itemLoot;
		At(jefe.gameObject).setSaludActual(0);
		Vector3 donde = jefe.transform.position;
		// Steps up to 100 frames and records the boss's position before each step, so donde ends
		// as the place of its last live frame.
		for (int i = 0; i < 100 && jefe != null; i++) { donde = jefe.transform.position; Engine.Step(); }
		// The drop is the GiveItem holding the very Item the boss carried.
		GiveItem suelo = System.Array.Find(Object.FindObjectsOfType<GiveItem>(), g => g.item == botin);
		// The dying boss's agent still walks a little on its last frame
		Vector3 d = suelo.transform.position - donde;
		// Only x and z are compared, with their summed offset under 0.05, so the drop may sit at
		// another height.
		Assert.True(Mathf.Abs(d.x) + Mathf.Abs(d.z) < 0.05f);
	}

	[Fact]
	public void JugadorMuertoCargaElMenuYSuBotonLaIntroYEstaElJuego()
	{
		Juego.Nivel1();
		At(Juego.Player).setSaludActual(0);
		Scenes.Run(60);
		// A player at 0 health leads to the main menu scene within 60 frames.
		Assert.Equal("menuMain", Application.loadedLevelName);
		// The menu's load button is triggered directly.
		Object.FindObjectOfType<RnMUI_LoadScene>().LoadScene();
		Scenes.Run(1);
		Assert.Equal("intro", Application.loadedLevelName);
		// Five seconds of movie, then two of white fade.
		Scenes.Run(350);
		Assert.Equal("intro", Application.loadedLevelName);
		Scenes.Run(10);
		Assert.Equal("levelp", Application.loadedLevelName);
		// The BuildLevel object shows the dungeon scene was built after the intro.
		Assert.NotNull(GameObject.Find("BuildLevel"));
	}
}
