/*
 * Plays the renderer's movie texture with this object's audio source and fades in from black on
 * start. Update polls the movie each frame and raises OnMovieEnd when playback stops. EndMovie,
 * subscribed in Start, then fades to white and loads the level named in avanza once that fade
 * completes.
 */
using UnityEngine;
using System.Collections;

public class VideoScript : MonoBehaviour {

    public delegate void MovieEndDelegate();

    /// <summary>
    /// The empty initial delegate lets OnMovieEnd be invoked even when nothing else has subscribed.
    /// </summary>
    public MovieEndDelegate OnMovieEnd = delegate {};

    private bool isPlaying = false;

    private MovieTexture movie;

    public GameObject fadeCanvas;

    // Use this for initialization
    void Start () {
        movie = (MovieTexture)GetComponent<Renderer>().material.mainTexture;
        OnMovieEnd += EndMovie;
        StartMovie();

        FadeImageUI fadeImageUI = ((GameObject)Instantiate(fadeCanvas)).GetComponent<FadeImageUI>();
        fadeImageUI.colorFade = Color.black;
        fadeImageUI.delay = 0.0f;
        fadeImageUI.duration = 2.0f;
        fadeImageUI.autoDestroy = true;
        fadeImageUI.finalIsOpaque = false;
    }
    	
    // Update is called once per frame
    void Update () {
        if (isPlaying && !movie.isPlaying) {
            // Cleared before the callback so the end event fires only once per playback.
            isPlaying = false;
            OnMovieEnd();
        }

    }

    void StartMovie() {
        movie.Play();
        isPlaying = true;
        GetComponent<AudioSource>().Play();
    }

    void EndMovie() {
        FadeImageUI fadeImageUI = ((GameObject)Instantiate(fadeCanvas)).GetComponent<FadeImageUI>();
        fadeImageUI.colorFade = Color.white;
        fadeImageUI.delay = 0.0f;
        fadeImageUI.duration = 2.0f;
        fadeImageUI.autoDestroy = true;
        fadeImageUI.finalIsOpaque = true;
        fadeImageUI.OnFadeCompleted += avanza;
    }

    public void EndMovieManually() {
        StartCoroutine(StopManuallyRoutine());
    }

    IEnumerator StopManuallyRoutine() {
        // Stopping the movie lets Update detect the end and run the usual fade and level load.
        movie.Stop();
        yield return null;
    }

    public void avanza() {
        Application.LoadLevel("levelp");
    }
}
