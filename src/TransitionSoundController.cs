/*
 * Plays one randomly chosen AudioSource from the array matching each GameController transition
 * event, stretching transition sounds to the transition's length. Empty arrays play nothing.
 */
using UnityEngine;

public class TransitionSoundController : MonoBehaviour, TransitionObserver {

	public AudioSource[] toFutureSources;
	public AudioSource[] toPastSources;
	public AudioSource[] startFutureSources;
	public AudioSource[] startPastSources;
	////////////////////////////////////////////////////////
	
	public void Start () {

		GameController.instance.addTransitionObserver(this);	
	} 
	////////////////////////////////////////////////////////
	
	public void OnDestroy () {
		GameController c = GameController.instance;
		if (c != null) c.removeTransitionObserver(this);
	}
	////////////////////////////////////////////////////////
	
	public void StartTransitionToPast () {
		PlayRandomSource(toPastSources, GameController.instance.transitionDuration);
	}
	////////////////////////////////////////////////////////
	
	public void StartTransitionToFuture ()	{
		PlayRandomSource(toFutureSources, GameController.instance.transitionDuration);
	}
	////////////////////////////////////////////////////////
	
	public void StartPast () {
		this.PlayRandomSource(startPastSources);
	}
	////////////////////////////////////////////////////////
	
	public void StartFuture () {
		this.PlayRandomSource(startFutureSources);
	}
	
	public void PlayRandomSource (AudioSource[] sources) {
		if (sources.Length == 0) return;
		// Integer Random.Range excludes the upper bound, so the index is always valid.
		int index = Random.Range(0, sources.Length);
		
		AudioSource src = sources[index];
		src.Play();
	}
	
	public void PlayRandomSource (AudioSource[] sources, float duration) {
		
		if (sources.Length == 0) return;
		int index = Random.Range(0, sources.Length);
		
		AudioSource src = sources[index];
		// The pitch makes playback length match the transition: a 10-second clip over 5 seconds
		// plays at pitch 2. If the same source is later played untimed, it keeps this pitch.
		src.pitch = src.clip.length / duration;
		src.Play();
	}
}
