/*
 * Plays the AudioSources in sources one at a time with a random pitch, either on its own timer in
 * Update or whenever PlayAudio is called. After each play the index moves on by a random step and
 * wraps around the array.
 */
using UnityEngine;

public class AudioRandomizer : MonoBehaviour {

	public bool debug = false;

	public bool cycleAutomaticly = true;

	public float initialDelay = 0;
	public float maxDelay = 1.0f;
	public float minDelay = 0f;
	public float minPitch = 1.0f;
	public float maxPitch = 1.0f;
	public AudioSource[] sources = null;
	public int minIndexStep = 1;
	public int maxIndexStep = 1;
	public int initialIndex = 0;

	private int srcIndex 	= 0;
	private float delay 	= 0;

	public void Start () {

		// A negative initialDelay or initialIndex asks for a random start instead: a delay drawn
		// between minDelay and maxDelay, or an index anywhere in sources.
		if (initialDelay < 0)
			RewindDelay();
		else
			delay = initialDelay;

		if (initialIndex < 0)
			RandomSource();
		else
			srcIndex = initialIndex;

	}
	
	public void Update () {

		if (!cycleAutomaticly) return;

		delay = delay - Time.deltaTime;

		if (delay <= 0) {
			PlayAudio();
			RewindDelay();
		}
	}

	private void RewindDelay () {
		// The delay is added to, not overwritten, so time overshot in the last frame carries over:
		// -0.02 plus a drawn 0.5 gives 0.48.
		delay += Random.Range(minDelay, maxDelay);
	}

	private void RandomSource () {
		srcIndex = Random.Range(0, sources.Length);
	}
	
	private void NextSource () {
		// Integer Random.Range excludes maxIndexStep when the bounds differ, so a min of 1 and a
		// max of 3 step by 1 or 2.
		int step = Random.Range(minIndexStep, maxIndexStep);
		srcIndex = (srcIndex + step)%sources.Length; 
	}

	public void PlayAudio () {

		if (sources.Length <= 0) return;

		float pitch = Random.Range(minPitch, maxPitch);
		if (debug) Debug.Log("Playing: " + sources[srcIndex].name);
		sources[srcIndex].pitch = pitch;
		sources[srcIndex].Play();
		NextSource();
	}
}
