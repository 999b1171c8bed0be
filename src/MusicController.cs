/*
 * Keeps one music controller alive across scenes and switches audio mixer snapshots for normal,
 * boss and paused play. The first instance survives scene loads and starts the level's background
 * music half a second after it wakes. Later instances play the level's ambient sound in the scene
 * named levelp, or destroy themselves anywhere else. Boss music runs as a start clip, then a
 * looped clip, then an end clip, and FixedUpdate moves between them by checking whether
 * audioSourceBoss is still playing.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

public class MusicController : MonoBehaviour {
	private enum BossMusicState {
		STOP,
		START,
		LOOP,
		END
	}

	public AudioMixerSnapshot amSnapDefault;
	public AudioMixerSnapshot amSnapDefaultPause;
	public AudioMixerSnapshot amSnapBoss;
	public AudioMixerSnapshot amSnapBossPause;

	public AudioSource audioSourceBoss;
	public AudioClip clipStartBossMusic;
	public AudioClip clipLoopBossMusic;
	public AudioClip clipEndBossMusic;

	[SerializeField]
	private BossMusicState state;

	/// <summary>
	/// Set by the first instance to wake; later instances compare against it.
	/// </summary>
	private static MusicController _instance;

	GameObject goBackgroundMusic = null;

	GameObject goAmbientalSounds = null;

	void Awake() {
		if(_instance == null){
			goBackgroundMusic = GameObject.Find("BackgroundMusic");
			
			_instance = this;
			
			TransitionUnpause();
			
			DontDestroyOnLoad(this.gameObject);


			Invoke("addMusicToLevel", 0.5f);

		} else{

			goAmbientalSounds = GameObject.Find("AmbientalSounds");

			// A later instance in levelp is not destroyed, so it stays alive beside the first one.
			if(Application.loadedLevelName == "levelp"){
				
				reproduceSonidoAmbiental();

			}else {
				//Any late instances get destroyed.
				Destroy(this.gameObject);
			}
		}


	}

	private void FixedUpdate() {
		if (state == BossMusicState.STOP) {
			return ;
		}
		// When the start clip ends, the loop clip takes over; when any other clip stops, such as
		// the end clip, the default snapshot returns and the state goes to STOP.
		if (!audioSourceBoss.isPlaying) {
			if (state == BossMusicState.START) {
				audioSourceBoss.loop = true;
				state = BossMusicState.LOOP;
				audioSourceBoss.clip = clipLoopBossMusic;
				audioSourceBoss.Play();
			} else {
				amSnapDefault.TransitionTo(0.5f);
				state = BossMusicState.STOP;
			}
		}
	}

	public void startBossMusic() {
		audioSourceBoss.clip = clipStartBossMusic;
		audioSourceBoss.loop = false;
		audioSourceBoss.Play();
		amSnapBoss.TransitionTo(0.5f);
		
		state = BossMusicState.START;
	}

	public void endBossMusic() {
		audioSourceBoss.clip = clipEndBossMusic;
		audioSourceBoss.loop = false;
		audioSourceBoss.Play();
		amSnapBoss.TransitionTo(0.5f);
		
		state = BossMusicState.END;
	}
	
	
	/// <summary>
	/// Picks the boss or default snapshot depending on whether boss music is playing;
	/// TransitionPause makes the same choice between the paused snapshots.
	/// </summary>
	public void TransitionUnpause() {
		if (audioSourceBoss.isPlaying) {
			amSnapBoss.TransitionTo(0.5f);
		} else {
			amSnapDefault.TransitionTo(0.5f);
		}
	}
	
	public void TransitionPause() {
		if (audioSourceBoss.isPlaying) {
			amSnapBossPause.TransitionTo(0.5f);
		} else {
			amSnapDefaultPause.TransitionTo(0.5f);
		}
	}

	private void addMusicToLevel() {
		// Takes the level's background clip from the first entry of Dungeon.niveles.
		Floor nivelactual = Dungeon.niveles [0];
		
		if (goBackgroundMusic != null 
		    && nivelactual.materialStructure.musicaFondoNivel != null ) {
			AudioSource auxAudioSource = goBackgroundMusic.GetComponent<AudioSource>();

			if(auxAudioSource != null){
			
				auxAudioSource.clip = nivelactual.materialStructure.musicaFondoNivel;
			
				auxAudioSource.Play();
			}
		}
	}

	private void reproduceSonidoAmbiental() {
		Floor nivelactual = Dungeon.niveles [0];
		
		if (goAmbientalSounds != null 
		    && nivelactual.materialStructure.sonidoAmbientalNivel != null ) {

			AudioSource ambientalSound = goAmbientalSounds.GetComponent<AudioSource>();

			if(ambientalSound != null) {

				ambientalSound.clip = nivelactual.materialStructure.sonidoAmbientalNivel;

				// The ambient sound starts silent and fades up to the source's configured volume
				// over 4 seconds.
				float volumen = ambientalSound.volume;
				ambientalSound.volume = 0;

				ambientalSound.Play();

				ambientalSound.DOFade(volumen, 4);
			
			}

			}
		
	}
}
