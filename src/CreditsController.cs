/*
 * Runs the credits scene's two-state clock, future and past, with a timed transition between them,
 * and broadcasts each change to registered TransitionObserver objects. DoTransition starts a
 * transition from either settled state. Update then moves transitionAlpha from 1 (future) toward 0
 * (past), or back, over transitionDuration seconds, and settles the state when it passes an end.
 * Other components read the progress through GetTransitionAlpha, optionally through an easing
 * curve, and reach the controller through the static instance property.
 */
using UnityEngine;

using System.Collections.Generic;

public class CreditsController : MonoBehaviour, TransitionObserver {
	
	public static CreditsController mInstance;
	

	public enum TimeState {future,past, transitionToPast, transitionToFuture}
	public enum Easing {Hermite, SmoothStep, Berp, Bounce, Clerp, Coserp, Lerp, Sinerp};
	
	

	#region public settings ///////////////////////////////////////////////////
	public Easing easing = Easing.Hermite;
	public float transitionDuration = 5;
	#endregion ////////////////////////////////////////////////////////////////


	#region context killer ////////////////////////////////////////////////////
	protected TimeState timeState = TimeState.future;
	protected float transitionStartTime = 0;
	/// <summary>
	/// 1 means fully future and 0 fully past, matching the initial future state.
	/// </summary>
	protected float transitionAlpha = 1.0f;
	public SunboyCreditBehavior sunboyNess;

	#endregion ////////////////////////////////////////////////////////////////


	#region list and observer
	
	private List<TransitionObserver> transitionObservers = new List<TransitionObserver>();
	#endregion

	#region private settings and transition ///////////////////////////////////



	#endregion ////////////////////////////////////////////////////////////////
	
	public string[] debugLockList;
	public bool debugLocks;
	public float debugLockUpdateInterval = 0.1f;
	protected float nextLockUpdateTime = 0f;

	/////////////////////////////////////////////////////////////////////////
	
	void Start () {
		
		if(sunboyNess == null) Debug.LogError("NOOOO sunboy ... warnings");

		// Only observers that registered before this Start runs receive this initial StartFuture.
		foreach (TransitionObserver observer in transitionObservers)
			observer.StartFuture();
	}
	
	
	public bool timeIsFuture {
		get {
			return timeState == TimeState.future;
		}
	}
	public bool timeIsPast {
		get {
			return timeState == TimeState.past;
		}
	}
	public bool IsInTransition()
	{
		if (timeState == TimeState.transitionToPast) return true;
		if (timeState == TimeState.transitionToFuture) return true;
		return false;
	}
	
	public static CreditsController instance {
		get {
			// The scene is searched only when no instance is cached, including after the cached
			// one was destroyed, since Unity compares destroyed objects equal to null.
			if (mInstance == null)
 				mInstance = FindObjectOfType(typeof(CreditsController)) as CreditsController;
			
			return mInstance;
		}
	}
	
	public void addTransitionObserver (TransitionObserver obs) {
		transitionObservers.Add(obs);
	}
	
	public void removeTransitionObserver (TransitionObserver obs) {
		transitionObservers.Remove(obs);
	}

	
	
	public void DoTransition () {

		Debug.Log ("i am transitioning!");
		// Calls made during a transition match no case and are ignored.
		switch (timeState) {
			case TimeState.future:
				timeState = TimeState.transitionToPast;
				transitionStartTime = Time.time;
				StartTransitionToPast();
				break;
			case TimeState.past:
				timeState = TimeState.transitionToFuture;
				transitionStartTime = Time.time;
				StartTransitionToFuture();
				break;
		}
	}

	public void DoPlayerDrop ()
	{
		sunboyNess.FireAnimation();
	}
	
	public void StartTransitionToPast () {
		foreach (TransitionObserver observer in transitionObservers)
			observer.StartTransitionToPast();
	}
	
	public void StartTransitionToFuture () {
		foreach (TransitionObserver observer in transitionObservers)
			observer.StartTransitionToFuture();
	}
	
	public void StartPast () {
		foreach (TransitionObserver observer in transitionObservers)
			observer.StartPast();
	}
	
	public void StartFuture () {
		foreach (TransitionObserver observer in transitionObservers)
			observer.StartFuture();
	}
	
	public void Update () {
		if (debugLocks && nextLockUpdateTime < Time.time) {
			// This only advances the timer; nothing else happens on this interval.
			nextLockUpdateTime = Time.time + debugLockUpdateInterval;
		}
		
		if (timeState == TimeState.past || timeState == TimeState.future) return;
		
		// Example: with transitionDuration 5, two seconds into a transition to the past gives
		// alpha 0.4 and transitionAlpha 0.6.
		float alpha = (Time.time - transitionStartTime) / transitionDuration;
		
		if (timeState == TimeState.transitionToPast) transitionAlpha = 1.0f - alpha;
		
		if (timeState == TimeState.transitionToFuture) transitionAlpha = alpha;
		 
		// The state settles only once alpha passes an end strictly, then it is clamped. The
		// matching Start call is broadcast once, since the next Update returns early.
		if (transitionAlpha > 1.0f) {
			timeState = TimeState.future;
			transitionAlpha = 1.0f;
			StartFuture();
		}

		if (transitionAlpha < 0.0f) {
			timeState = TimeState.past;
			transitionAlpha = 0.0f;
			StartPast();
		}
	}
	public float GetTransitionAlpha() {
		return transitionAlpha;
	}
	
	public float GetTransitionAlpha(Easing easing) {
		
		// The parameter hides the easing field of the same name, so the curve is whatever the
		// caller passes.
		switch (easing) {
		case Easing.Hermite:
			return Mathfx.Hermite(0, 1, transitionAlpha);
		case Easing.SmoothStep:
			return Mathfx.SmoothStep(0, 1, transitionAlpha);
		case Easing.Berp:
			return Mathfx.Berp(0, 1, transitionAlpha);
		case Easing.Bounce:
			return Mathfx.Bounce(transitionAlpha);
		case Easing.Clerp:
			return Mathfx.Clerp(0, 1, transitionAlpha);
		case Easing.Coserp:
			return Mathfx.Coserp(0, 1, transitionAlpha);
		case Easing.Lerp:
			return Mathfx.Lerp(0, 1, transitionAlpha);
		case Easing.Sinerp:
			return Mathfx.Sinerp(0, 1, transitionAlpha);
		}
		// Any value not matched above returns the raw alpha.
		return transitionAlpha;
		
	}
}
