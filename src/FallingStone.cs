/*
 * Touchable stone that plays its roll animation on touch and locks the player until beGone unlocks
 * and destroys it. Start hides spawnStone by disabling its collider, unparenting it and
 * deactivating it, and dropStone later shows it again. As a transition observer it plays its
 * transition clip when time changes and is shown only in the past. OnDestroy removes that
 * registration.
 */
using UnityEngine;

public class FallingStone : Interactible, TransitionObserver {
	public Stone spawnStone;
	public PlanetDoor planetDoor;

	public AudioRandomizer auTouch;
	public AudioRandomizer auDropCrystal;

	protected string animRoll = "Stone";
	protected string animTrans = "transition";

	protected Vector3 lastPosition;

	void OnDestroy () {
		// The controller may already be gone during teardown, so removal is skipped when no
		// instance exists.
		if(GameController.instance != null) {
			GameController.instance.removeTransitionObserver( this );
		}
	}

	void Start () {
		
		if(planetDoor == null) {
			Debug.LogError( name + " has no planetDoor assigned" );
		}

		if(spawnStone == null) {
			Debug.LogError( name + " has no spawn stone assigned" );
		}

		// hide spawnStone
		spawnStone.ColliderDisable();
		// hide off screen: there was a first frame hickup!
		spawnStone.transform.position = new Vector3(-0.25f,1.8f,-0.3f);
		spawnStone.transform.parent = null;
		spawnStone.gameObject.SetActiveRecursively( false );

		// Stops the default clip from playing on load, so the roll clip starts only on Touch.
		animation.playAutomatically = false;

		GameController.instance.addTransitionObserver( this );
	}

	void LateUpdate () {
		lastPosition = transform.position;
	}
	
	public override void Touch () {
		base.Touch();

		if(auTouch != null) auTouch.PlayAudio();

		gameObject.animation.Play( animRoll );
		// Locked with this gameObject as key, and beGone unlocks with the same key before
		// destroying it.
		GameController.instance.LockPlayerControl( gameObject );
	}

	public void showSolution () {
		planetDoor.OpenSlightly();
	}

	public void dropStone () {
		if(auDropCrystal != null) auDropCrystal.PlayAudio();

		// as we set stone on game-init there is a slight hicup, yet there is no more update call on itemattachpoint
		// so the stone remains off-place and we need to detach manually:
		spawnStone.transform.parent = null;
		// Unparenting keeps the world position, so the stone reappears wherever it currently is.
		spawnStone.gameObject.SetActiveRecursively( true );
		spawnStone.ColliderEnable();

	}

	public override bool CanBeTouched () {
		return true;
	}

	public void beGone() {
		GameController.instance.UnlockPlayerControl( gameObject );
		Destroy( gameObject );
	}

	public void StartTransitionToPast () {
		gameObject.SetActiveRecursively( true );
		// The flag is false for the past and true for the future; otherwise the two transitions
		// are identical.
		Ixlerix.Animations.TransitionScaleState( animation, animTrans, false );
		animation.Play( animTrans );
	}

	public void StartTransitionToFuture () {
		gameObject.SetActiveRecursively( true );
		Ixlerix.Animations.TransitionScaleState( animation, animTrans, true );
		animation.Play( animTrans );
	}

	public void StartPast () {
		gameObject.SetActiveRecursively( true );
	}
	
	public void StartFuture () {
		// In the future the stone is hidden outright, whereas StartPast shows it.
		gameObject.SetActiveRecursively( false );
	}
}
