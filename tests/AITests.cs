/*
 * Drives the game's enemy and movement scripts through simulated frames and checks their states,
 * positions and effects on the player's Atributos. The first three tests start from Juego.Nivel1,
 * and the last one resets the Engine and wires bare objects itself. Time advances through
 * Scenes.Run or Engine.Step, and messages such as pegaGolpeConRetardo and invokeFromAnimator are
 * sent directly through SendMessage, so each hit or summon happens exactly when the test chooses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AITests
{
	static Transform P { get { return Juego.Player.transform; } }
	static float Dist(Component c) { return Vector3.Distance(c.transform.position, P.position); }
	static float Salud() { return Juego.Player.GetComponent<Atributos>().getSaludActual(); }

	[Fact]
	public void EnemigoBase_persigue_se_para_y_golpea()
	{
		Juego.Nivel1();
		GameObject e = (GameObject)Object.Instantiate(Scenes.enemigoBase);
		e.transform.position = P.position + new Vector3(6, 0, 0);
		e.GetComponent<IAEnemigoBase>().goDestino = Juego.Player;
		Scenes.Run(100);
		// Starting 6 units off, the enemy must close in and stop just short of 1.5 units rather
		// than reach the player.
		Assert.InRange(Dist(e.transform), 1.4f, 1.5f);
		float antes = Salud();
		e.SendMessage("pegaGolpeConRetardo");
		Assert.True(Salud() < antes);
		antes = Salud();
		// Stepping the player 3 more units away leaves about 4.4 to 4.5 units between them, so
		// this second hit must leave Salud unchanged.
		P.position += new Vector3(-3, 0, 0);
		e.SendMessage("pegaGolpeConRetardo");
		Assert.Equal(antes, Salud());
	}

	[Fact]
	public void Cobarde_huye_vuelve_a_idle_y_herido_ataca()
	{
		Juego.Nivel1();
		GameObject sala = GameObject.Find("room - Start");
		GameObject g = (GameObject)Object.Instantiate(Scenes.enemigoCobarde);
		IAEnemigoCobarde c = g.GetComponent<IAEnemigoCobarde>();
		c.destiny = P;
		g.GetComponent<RoomEnemyControl>().setRoom(sala);
		// lejos lies 20 units further on both x and z, about 28.3 units from inicio, so the enemy
		// must stay IDLE.
		Vector3 inicio = sala.transform.position + new Vector3(-7, 1.5f, -7), lejos = inicio + new Vector3(20, 0, 20);
		g.transform.position = inicio;
		P.position = lejos;
		Scenes.Run(1);
		Assert.Equal(IAEnemigoCobarde.States.IDLE, c.state);
		P.position = inicio + new Vector3(3, 0, 0);
		Scenes.Run(1);
		Assert.Equal(IAEnemigoCobarde.States.HUIR, c.state);
		// golpear: a hit sound as it flees.
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name.StartsWith("golpe"));
		P.position = lejos;
		// Once the player is far again, 250 runs must bring it back to IDLE more than 4 units from
		// where it started.
		Scenes.Run(250);
		Assert.Equal(IAEnemigoCobarde.States.IDLE, c.state);
		Assert.True(Vector3.Distance(inicio, c.transform.position) > 4);
		P.position = c.transform.position + new Vector3(3, 0, 0);
		// Lowering its own Atributos by 5 with the player 3 units off must leave the coward script
		// disabled and IAEnemigoBase enabled, with the agent stopping within 1.5 units.
		c.GetComponent<Atributos>().addSalud(-5);
		Scenes.Run(50);
		Assert.Equal(IAEnemigoCobarde.States.AGRESIVO, c.state);
		Assert.False(c.enabled);
		Assert.True(c.GetComponent<IAEnemigoBase>().enabled);
		Assert.Equal(1.5f, c.GetComponent<NavMeshAgent>().stoppingDistance);
		Assert.True(Dist(c) <= 1.5f);
	}

	[Fact]
	public void Boss_anda_invoca_golpea_y_muere()
	{
		Juego.Nivel1();
		IABoss01 b = Object.FindObjectOfType<IABoss01>();
		GameObject sala = b.GetComponent<RoomEnemyControl>().room;
		RoomBlocker rb = sala.GetComponent<RoomBlocker>();
		Atributos vida = b.GetComponent<Atributos>();
		float d = Dist(b);
		Scenes.Run(5);
		// Out of range an IDLE boss walks before it may strike.
		Assert.Equal(IABoss01.States.ANDAR, b.state);
		Assert.True(Dist(b) < d);
		Scenes.Run(25);
		Assert.Equal(IABoss01.States.INVOCAR, b.state);
		b.SendMessage("invokeFromAnimator");
		Assert.Equal(3, rb.enemyCount);
		Assert.Equal(3, Object.FindObjectsOfType<RoomEnemyControl>().Count(r => r.room == sala));
		// It walks up to the player, where the scene put him; the host plays each summon's animation.
		for (int i = 0; i < 10000 && b.state != IABoss01.States.GOLPEA; i++)
		{
			if (b.state == IABoss01.States.INVOCAR) b.SendMessage("invokeFromAnimator");
			Engine.Step();
		}
		Assert.Equal(IABoss01.States.GOLPEA, b.state);
		float antes = Salud();
		b.SendMessage("pegaGolpeConRetardo");
		Assert.True(Salud() < antes);
		// After setSaludActual(80), another summon must again add exactly 3 to enemyCount.
		vida.setSaludActual(80);
		int cuenta = rb.enemyCount;
		b.SendMessage("invokeFromAnimator");
		Assert.Equal(cuenta + 3, rb.enemyCount);
		vida.setSaludActual(0);
		Scenes.Run(1);
		MusicController mc = Object.FindObjectOfType<MusicController>();
		Assert.Equal(mc.clipEndBossMusic, mc.audioSourceBoss.clip);
		Assert.True(mc.audioSourceBoss.isPlaying);
	}

	[Fact]
	public void Seguir_avanzar_y_mirar()
	{
		Engine.Reset();
		Transform meta = new GameObject("meta").transform;
		meta.position = new Vector3(10, 0, 0);
		GameObject f = new GameObject("f");
		f.AddComponent<NavMeshAgent>();
		f.AddComponent<FollowObjectPF>().tDestino = meta;
		GameObject m = new GameObject("m");
		m.AddComponent<MoverAdelante>().destino = new Vector3(0, 0, -10);
		GameObject r = new GameObject("r");
		r.AddComponent<Atributos>().at.fVelocidad = 5;
		r.AddComponent<MoverAdelante>().destino = new Vector3(10, 0, 0);
		GameObject s = new GameObject("s");
		s.AddComponent<SmoothLookAt>().target = meta;
		// m has no Atributos and must move 1 unit along z, while r, with fVelocidad 5, must cover
		// 5 units along x in the same 50 runs.
		Scenes.Run(50);
		Assert.Equal(3.5, f.transform.position.x, 0.1);
		Assert.Equal(-1, m.transform.position.z, 0.01);
		Assert.Equal(5, r.transform.position.x, 0.01);
		Assert.True(Vector3.Distance(s.transform.forward, Vector3.right) < 0.01f);
		// meta now lies 10 units along z from f's x of 3.5, so f must turn and cover the same 3.5
		// units along z.
		meta.position = new Vector3(3.5f, 0, 10);
		Scenes.Run(50);
		Assert.Equal(3.5, f.transform.position.z, 0.1);
	}
}
