/*
 * Runs a level's time as a four-state machine and broadcasts each change to the registered
 * observers. DoTransition starts a move away from a settled time. Update then moves
 * transitionAlpha by the Time.time elapsed over transitionDuration, and once it passes the far end
 * it settles and broadcasts StartFuture or StartPast. Observers registered before Start hear
 * StartFuture from it, and later ones are caught up as they are added. A separate set of lock keys
 * decides playerInControl.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Drives the past/future state of a level and broadcasts transition events to registered
/// observers; holds the player and the locks on its control.
/// </summary>
public class GameController : MonoBehaviour, TransitionObserver {

	public static GameController mInstance;

	public enum TimeState {future,past, transitionToPast, transitionToFuture}

	public float transitionDuration = 5;

	public GameObject Player;

	protected TimeState timeState = TimeState.future;
	protected float transitionStartTime = 0;
	/// <summary>
	/// This is 1 in the future and 0 in the past, and GetTransitionAlpha hands it out for blending
	/// between the two.
	/// </summary>
	protected float transitionAlpha = 1.0f;

	private List<TransitionObserver> transitionObservers = new List<TransitionObserver>();
	private List<object> playerControlLocks = new List<object>();
	private bool started = false;

	void Start () {
		started = true;
		// Each broadcast walks a copy of the list, so an observer may add or remove observers
		// while it is being called.
		foreach (TransitionObserver observer in transitionObservers.ToArray())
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
		return timeState == TimeState.transitionToPast || timeState == TimeState.transitionToFuture;
	}

	public static GameController instance {
		get {
			// The lookup result is cached. While no GameController exists it stays null, and the
			// search runs again on each access.
			if (mInstance == null)
				mInstance = FindObjectOfType(typeof(GameController)) as GameController;

			return mInstance;
		}
	}

	/// <summary>
	/// One added after Start hears at once the settled time it is in; during a transition, nothing.
	/// </summary>
	public void addTransitionObserver (TransitionObserver obs) {
		transitionObservers.Add(obs);
		if (started && timeIsFuture) obs.StartFuture();
		if (started && timeIsPast) obs.StartPast();
	}

	public void removeTransitionObserver (TransitionObserver obs) {
		transitionObservers.Remove(obs);
	}

	public PlayerControl GetPlayerControl () {
		return Player.GetComponent<PlayerControl>();
	}

	/// <summary>
	/// The player is in control only while no key (a string or a GameObject) holds a lock.
	/// </summary>
	public void LockPlayerControl (object key) {
		// A key locked twice is kept once, so a single unlock frees it.
		if (!playerControlLocks.Contains(key)) playerControlLocks.Add(key);
	}

	public void UnlockPlayerControl (object key) {
		playerControlLocks.Remove(key);
	}

	public bool playerInControl {
		get {
			return playerControlLocks.Count == 0;
		}
	}

	public void DoTransition () {
		// A call made while a transition runs matches no case and is ignored.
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

	public void StartTransitionToPast () {
		foreach (TransitionObserver observer in transitionObservers.ToArray())
			observer.StartTransitionToPast();
	}

	public void StartTransitionToFuture () {
		foreach (TransitionObserver observer in transitionObservers.ToArray())
			observer.StartTransitionToFuture();
	}

	public void StartPast () {
		foreach (TransitionObserver observer in transitionObservers.ToArray())
			observer.StartPast();
	}

	public void StartFuture () {
		foreach (TransitionObserver observer in transitionObservers.ToArray())
			observer.StartFuture();
	}

	public void Update () {
		if (timeState == TimeState.past || timeState == TimeState.future) return;

		// This is the seconds since the start as a share of the duration. With 5 seconds and 2
		// gone it is 0.4, so a move to the past stands at 0.6 and a move to the future at 0.4.
		float alpha = (Time.time - transitionStartTime) / transitionDuration;

		if (timeState == TimeState.transitionToPast) transitionAlpha = 1.0f - alpha;

		if (timeState == TimeState.transitionToFuture) transitionAlpha = alpha;

		// The state settles only when alpha passes its end, which is the first frame after
		// transitionDuration has gone by.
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
}
