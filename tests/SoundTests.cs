/*
 * Checks ActorSounds on a copy of the base enemy and the music controller in level one. It covers
 * footsteps and one-shot effects played from separate objects whose names start with
 * SonidoSeparado, the death sound on the actor's sixth source, and boss music with its snapshots
 * and pauses. It also covers the start-up of background music and ambient sound. Actor disables
 * the copy's IAEnemigoBase and steps once before returning its ActorSounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	static ActorSounds Actor()
	{
		Engine.Reset();
		Scenes.Register("1");
		GameObject a = (GameObject)Object.Instantiate(Scenes.enemigoBase);
		a.GetComponent<IAEnemigoBase>().enabled = false;
		Engine.Step();
		return a.GetComponent<ActorSounds>();
	}

	static AudioSource[] Sueltos()
	{
		return Object.FindObjectsOfType<AudioSource>().Where(s => s.name.StartsWith("SonidoSeparado")).ToArray();
	}

	[Fact]
	public void Pasos_cada_04s_hasta_stop()
	{
		ActorSounds a = Actor();
		AudioSource pasos = a.GetComponent<AudioSource>();
		a.walk();
		a.walk();
		Scenes.Run(20);
		// Two walk calls still give one step sound by frame 20 and a second at frame 21. Each
		// separate source has a pitch between 0.8 and 1.5, while the actor's own source stays at
		// 1.
		Assert.Single(Sueltos());
		Scenes.Run(1);
		Assert.Equal(2, Sueltos().Length);
		Assert.All(Sueltos(), s => Assert.InRange(s.pitch, 0.8f, 1.5f));
		Assert.Equal(1, pasos.pitch);
		a.stop();
		Scenes.Run(60);
		// After stop and 60 frames, no separate source remains.
		Assert.Empty(Sueltos());
	}

	[Fact]
	public void Golpe_dano_habilidad_disparo_y_muerte()
	{
		ActorSounds a = Actor();
		AudioSource[] f = a.GetComponents<AudioSource>();
		a.golpea();
		a.recibeDano();
		a.habilidad(Scenes.Clip("hab", 1));
		a.habilidad(null);
		a.dispara();
		// One separate source per call, in call order, with clip names stripped of a trailing 1 or
		// 2; habilidad(null) adds none, giving four.
		Assert.Equal("golpe dano hab disparo", string.Join(" ", Sueltos().Select(s => s.clip.name.TrimEnd('1', '2'))));
		Assert.All(Sueltos(), s => Assert.True(s.isPlaying));
		Assert.Equal(1, f[2].pitch);
		Assert.Equal(1, f[4].pitch);
		a.muere();
		Assert.Equal("muerte", f[5].clip.name);
		Assert.True(f[5].isPlaying);
		// An actor with fewer than six sources stays silent.
		ActorSounds mudo = new GameObject("mudo").AddComponent<ActorSounds>();
		mudo.gameObject.AddComponent<AudioSource>();
		mudo.soundRecibeDano = Scenes.Clip("dano", 1);
		mudo.soundDispara = Scenes.Clip("disparo", 1);
		Engine.Step();
		mudo.recibeDano();
		mudo.dispara();
		// The mute actor adds nothing, so the count stays at the four from above.
		Assert.Equal(4, Sueltos().Length);
	}

	[Fact]
	public void Musica_del_boss_y_pausas()
	{
		Juego.Nivel1();
		MusicController mc = Object.FindObjectOfType<MusicController>();
		AudioSource s = mc.audioSourceBoss;
		Assert.Equal(Scenes.snapDefault, Engine.Snapshot);
		mc.TransitionPause();
		// Pausing swaps to the pause snapshot of whichever music is current.
		Assert.Equal(Scenes.snapDefaultPause, Engine.Snapshot);
		Juego.Toca(GameObject.Find("room - Boss"));
		Assert.Equal(mc.clipStartBossMusic, s.clip);
		Assert.Equal(Scenes.snapBoss, Engine.Snapshot);
		mc.TransitionPause();
		Assert.Equal(Scenes.snapBossPause, Engine.Snapshot);
		mc.TransitionUnpause();
		Assert.Equal(Scenes.snapBoss, Engine.Snapshot);
		Scenes.Run(145);
		Assert.Equal(mc.clipStartBossMusic, s.clip);
		Scenes.Run(10);
		// The boss start clip gives way to the looping clip between 145 and 155 frames.
		Assert.Equal(mc.clipLoopBossMusic, s.clip);
		Assert.True(s.loop && s.isPlaying);
		mc.endBossMusic();
		Assert.Equal(mc.clipEndBossMusic, s.clip);
		Scenes.Run(95);
		Assert.Equal(Scenes.snapBoss, Engine.Snapshot);
		Scenes.Run(10);
		// After endBossMusic, the default snapshot returns between 95 and 105 frames later.
		Assert.Equal(Scenes.snapDefault, Engine.Snapshot);
	}

	[Fact]
	public void Musica_de_fondo_y_sonido_ambiental()
	{
		Juego.Nivel1();
		AudioSource fondo = Object.FindObjectOfType<MusicController>().transform.FindChild("BackgroundMusic").GetComponent<AudioSource>();
		AudioSource amb = GameObject.Find("AmbientalSounds").GetComponent<AudioSource>();
		// Level one holds two controllers at first.
		Assert.Equal(2, Object.FindObjectsOfType<MusicController>().Length);
		Assert.Equal(Scenes.sonidoAmbiental, amb.clip);
		Assert.True(amb.isPlaying && amb.volume < 0.05f);
		while (Time.time < 0.48f) Engine.Step();
		Assert.False(fondo.isPlaying);
		Scenes.Run(2);
		// Background music starts between 0.48 seconds of game time and two frames later.
		Assert.True(fondo.isPlaying);
		Assert.Equal(Dungeon.niveles[0].materialStructure.musicaFondoNivel, fondo.clip);
		while (Time.time < 2) Engine.Step();
		Assert.InRange(amb.volume, 0.35f, 0.45f);
		Scenes.Run(120);
		// Ambient volume rises from under 0.05 to about 0.4 at 2 seconds, and reaches 0.8 after
		// 120 more frames.
		Assert.Equal(0.8f, amb.volume);
		// Elsewhere a late controller is destroyed and plays no ambient sound.
		Application.LoadLevel("level2");
		Scenes.Run(2);
		Assert.Single(Object.FindObjectsOfType<MusicController>());
		Assert.False(GameObject.Find("AmbientalSounds").GetComponent<AudioSource>().isPlaying);
		// After level2 loads, one controller remains and the background source found earlier keeps
		// playing.
		Assert.True(fondo.isPlaying);
	}
}
