/*
 * Plays an actor's sound effects through six AudioSource components on the same object, assigned
 * roles by their component order in Start. Most effects are copied onto a temporary GameObject at
 * the actor's position, so they can overlap and play on their own. Pitch is randomized on the
 * source, copied to the temporary object, then restored on the source. Footsteps repeat from a
 * coroutine every 0.4 seconds between walk and stop.
 */
using UnityEngine;
using System.Collections;

public class ActorSounds : MonoBehaviour
{
	
	public AudioClip soundIdle;

	public AudioClip[] soundPasos;
	public AudioClip soundRecibeDano;
	public AudioClip soundAparece;
	public AudioClip soundMuere;
	public AudioClip[] soundGolpea;
	public AudioClip soundDispara;

	/// <summary>
	/// Guards walk so only one footstep coroutine runs at a time; stop clears it.
	/// </summary>
	bool isWalking;

	AudioSource audiosourcePasos;
	AudioSource audiosourceGolpes;
	AudioSource audiosourceDisparo;
	AudioSource audiosourceHabilidad;
	AudioSource audiosourceRecibeDano;
	[HideInInspector]
	public AudioSource audiosourceMuerte;

	
		
	void Start ()
	{

		AudioSource[] arrAudioSources = gameObject.GetComponents<AudioSource> ();
		
		// With fewer than six sources every source field stays null, and each play method's null
		// check then makes it do nothing.
		if (arrAudioSources != null && arrAudioSources.Length >= 6) { //FIX PARA SONIDO
			audiosourcePasos     = arrAudioSources[0]; // pasos
			audiosourceGolpes    = arrAudioSources[1]; // golpes
			audiosourceDisparo   = arrAudioSources[2]; // disparo
			audiosourceHabilidad = arrAudioSources[3]; // habilidad
			audiosourceRecibeDano= arrAudioSources[4]; // recibe daño
			audiosourceMuerte    = arrAudioSources[5]; // muerte
		} 

	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void golpea(){

		if (soundGolpea != null && audiosourceGolpes != null) {
			audiosourceGolpes.clip = soundGolpea [Random.Range (0, soundGolpea.Length)];
			
			InstanciaSonidoAparte (audiosourceGolpes);
			
		}
	}
	void PlayFootStepAudio ()
	{
		// pick & play a random footstep sound from the array,
		// excluding sound at index 0
		
		int n = Random.Range (1, soundPasos.Length);
		audiosourcePasos.clip = soundPasos [n];

		// Saved so the randomized pitch only reaches the copy made by InstanciaSonidoAparte.
		float pitchActual = audiosourcePasos.pitch;

		audiosourcePasos.pitch = Random.Range (0.8f, 1.5f);

		InstanciaSonidoAparte (audiosourcePasos);

		// move picked sound to index 0 so it's not picked next time

		soundPasos [n] = soundPasos [0];
		soundPasos [0] = audiosourcePasos.clip;

		audiosourcePasos.pitch = pitchActual;

	}

	public void walk(){
	
		if (soundPasos != null && audiosourcePasos != null && !isWalking) {
			StartCoroutine(coroutineWalk());
		}
	}
	IEnumerator coroutineWalk ()
	{
		isWalking = true;
		// Loops until stop calls StopAllCoroutines, playing one step per pass.
		while (true) {
			PlayFootStepAudio();
			yield return new WaitForSeconds(0.4f);
		}
	}

	public void muere(){
	
		if (soundMuere != null && audiosourceMuerte != null) {

			audiosourceMuerte.clip = soundMuere;
			// Plays on the actor's own source rather than a temporary copy, so it stops if this
			// object is destroyed.
			audiosourceMuerte.PlayOneShot(audiosourceMuerte.clip);
			
			


		}
	}
	public void recibeDano(){
	
		if (soundRecibeDano != null && audiosourceRecibeDano != null) {
			float pitchActual = audiosourceRecibeDano.pitch;

			audiosourceRecibeDano.pitch = Random.Range (0.8f, 1.2f);


			audiosourceRecibeDano.clip = soundRecibeDano;

			InstanciaSonidoAparte (audiosourceRecibeDano);


			audiosourceRecibeDano.pitch = pitchActual;
			
		}
	
	}

	public void habilidad(AudioClip _clip){
	
		if (_clip != null && audiosourceHabilidad != null) {
			audiosourceHabilidad.clip = _clip;
			
			InstanciaSonidoAparte (audiosourceHabilidad);
		}
	}

	public void dispara(){
		if (soundDispara != null && audiosourceDisparo != null) {

			float pitchActual = audiosourceDisparo.pitch;

			audiosourceDisparo.clip = soundDispara;
			audiosourceDisparo.pitch= Random.Range(0.8f, 1.5f);
			
			InstanciaSonidoAparte (audiosourceDisparo);

			audiosourceDisparo.pitch = pitchActual;
		}
	}





	public void stop(){
		isWalking = false;

		if (audiosourcePasos != null) audiosourcePasos.Stop ();

		// Stops the footstep coroutine along with any other coroutine started on this component.
		StopAllCoroutines ();

	}

	private void InstanciaSonidoAparte(AudioSource audioSource){
		// Not parented to the actor, so destroying the actor leaves the sound playing.
		GameObject sonido = new GameObject("SonidoSeparado " + audioSource.outputAudioMixerGroup);
		
		sonido.transform.position = transform.position;
		
		AudioSource audioClon = sonido.AddComponent<AudioSource>();
		
		audioClon.playOnAwake = false;
		
		audioClon.outputAudioMixerGroup = audioSource.outputAudioMixerGroup;
		audioClon.pitch = audioSource.pitch;
		audioClon.clip = audioSource.clip;

		// Random priority from 0 to 99, where a lower number is more important in Unity, so
		// overlapping copies compete randomly for voices.
		audioClon.priority = Random.Range(0, 100);


		audioClon.PlayOneShot(audioClon.clip);
		// For example, a 1.2 second clip gets its object destroyed 1.7 seconds after it starts.
		Destroy(sonido, audioClon.clip.length + 0.5f ); //Margen de 0.5 segundos
	}

}
