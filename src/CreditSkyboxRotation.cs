/*
 * Spins this object by rotation degrees per second. While a CreditsController transition runs, it
 * spins transitionMultiplier times faster: backwards toward the past and forwards toward the
 * future. Arriving in either time restores the normal spin.
 */
using UnityEngine;


public class CreditSkyboxRotation : MonoBehaviour, TransitionObserver {

	public Vector3 rotation;
	public float transitionMultiplier;
	public bool transToPast;
	public bool transToFuture;
	
	
	void Start () {
	
		CreditsController controller = CreditsController.instance;
		// Registers only if a controller exists, and OnDestroy unregisters the same way.
		if (controller != null)
			controller.addTransitionObserver(this);
	}
	
	public void OnDestroy () {
		CreditsController controller = CreditsController.instance;
		if (controller != null)
			controller.removeTransitionObserver(this);
	}
	
	void Update () {
		if (transToPast) {
			transform.Rotate(- rotation * transitionMultiplier * Time.deltaTime);
			return;
		}
		if (transToFuture) {
			transform.Rotate(+ rotation * transitionMultiplier * Time.deltaTime);
			return;
		}
		
		transform.Rotate(+ rotation * Time.deltaTime);
	}
	
	#region TransitionObserver implementation
	public void StartTransitionToPast () {
		transToPast = true;
	}
	
	public void StartTransitionToFuture () {
		transToFuture = true;
	}
	
	public void StartPast () {
		transToPast = transToFuture =false;
	}
	
	public void StartFuture () {
		transToPast = transToFuture =false;
	}
	#endregion
}
