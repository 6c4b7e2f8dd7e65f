/*
 * Flies the camera in an endless loop from one transform in names to the next. It hovers distance
 * in front of each and looks at it, pausing lookAtTime seconds before moving on.
 */
using UnityEngine;

using System.Collections;

public class CreditCamera : MonoBehaviour {
	
	public float transitionTime;
	public float lookAtTime;
	public float distance;
	public Transform [] names;
	public int current;
	public int last;
	private float lookAtStart;




	void Start () {
		StartCoroutine("CoStart");
	}


	IEnumerator CoStart() {
		while(true) {
			yield return StartCoroutine(CoUpdateRoutine());
		}
	}

	IEnumerator CoUpdateRoutine() {
		// lookAtStart counts the seconds of the current flight. Alpha 0 is at the last name and 1
		// at the current one, eased by Hermite.
		float alpha = lookAtStart / transitionTime;
		transform.position = Vector3.Lerp( names[last].position + names[last].forward * distance, 
		                                  names[current].position + names[current].forward * distance, 
	                                      Mathfx.Hermite(0,1,alpha));
		camera.transform.LookAt (Vector3.Lerp(names[last].position, names[current].position, 
		                                      Mathfx.Hermite(0,1,alpha)), 
		                         Vector3.Lerp( names[last].up, names[current].up, 
		                                      Mathfx.Hermite(0,1,alpha)));
		// Once the flight is complete the pause runs, nextName advances the pair, and the timer
		// restarts.
		if (lookAtStart >= transitionTime) {
			yield return StartCoroutine(LookAtName());
			lookAtStart = 0;
		}
		lookAtStart += Time.deltaTime;
		yield return new WaitForEndOfFrame();

	}

	IEnumerator LookAtName() {
		Debug.Log ("Look at name");
		yield return new WaitForSeconds(lookAtTime);
		Debug.Log ("Fly to next");
		nextName();
	}
	
	Transform nextName() {
		last = current;
		// Wraps to the start: with 3 names, index 2 is followed by 0.
		current = (current + 1) % names.Length;
		Debug.Log ("current name " + current);
		return names[current];
	}

}
