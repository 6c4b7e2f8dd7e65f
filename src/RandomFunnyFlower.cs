/*
 * Puzzle flower that can be opened by touch only in the future, and only once. Touch starts the
 * bloom emitter, marks the flower activated, increments the parent puzzle's count and destroys its
 * collider object. The touch that brings the count to the total also reveals the puzzle's stone
 * above this flower. On each transition the flower activates itself, plays its open or closed
 * transition clip, then ends active or inactive.
 */
using UnityEngine;
using System.Collections;

public class RandomFunnyFlower : Interactible, TransitionObserver {
	public GameObject bloom;
	
	public bool activated = false;
	
	public MultiFlowerPuzzle parentPuzzle;

	private bool waitingForAnimation = false;

	protected static string animationNameOpen = "Take 001";
	protected static string animationNameTransitionOpen = "Transition_from_open";
	protected static string animationNameTransitionClosed = "Transition_from_closed";

	public AudioRandomizer auTouch;
	public AudioRandomizer auCompletePuzzle;

	public GameObject flowerCollider;

	public void Start () {
		GameController.instance.addTransitionObserver ( this );
	}

	public void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}

	protected IEnumerator ExpandAndShow () {

		if( activated ) {
			// The clip depends on activated; ExpandAndShow passes true and CollapseAndHide passes
			// false as the last argument, both over the controller's transition duration.
			yield return StartCoroutine(
				Ixlerix.Animations.PlayAnimationAndWait(
					animation,
					animationNameTransitionOpen,
					GameController.instance.transitionDuration,
					true
				)
			);
		} else {
			yield return StartCoroutine(
				Ixlerix.Animations.PlayAnimationAndWait(
					animation,
					animationNameTransitionClosed,
					GameController.instance.transitionDuration,
					true
				)
			);			
		}

		gameObject.SetActiveRecursively( true );
	}

	protected IEnumerator CollapseAndHide () {

		if( activated ) {
			yield return StartCoroutine(
				Ixlerix.Animations.PlayAnimationAndWait(
					animation,
					animationNameTransitionOpen,
					GameController.instance.transitionDuration,
					false
				)
			);
		} else {
			yield return StartCoroutine(
				Ixlerix.Animations.PlayAnimationAndWait(
					animation,
					animationNameTransitionClosed,
					GameController.instance.transitionDuration,
					false
				)
			);			
		}

		// Deactivated only after the clip finishes, because deactivating the object would stop
		// this coroutine.
		gameObject.SetActiveRecursively( false );
	}
	
	public void StartTransitionToPast () {
		// Activated first because a coroutine cannot be started on an inactive object.
		gameObject.SetActiveRecursively( true );
		StartCoroutine( CollapseAndHide() );
	}

	public void StartTransitionToFuture () {
		gameObject.SetActiveRecursively( true );
		StartCoroutine( ExpandAndShow() );
	}
	
	public void StartPast () {
	}
	
	public void StartFuture () {
	}

	public override bool CanBeUsedWith ( Item item  ) {
		return false;
	}

	public override void UsedWith (Item item)
	{	
		if(item == null) {
			return;
		}

		if( CanBeUsedWith( item ) )
		{
		}
	}
	
	public override bool CanBeTouched () {
		// Once activated the flower is no longer touchable, so each flower adds to the count at
		// most once.
		if (GameController.instance.timeIsFuture && !activated) {
			return true;
		}
		return false;
	}

	public override void Touch () {
		if( ! CanBeTouched() ) {
			return;
		}

		if( bloom != null ) {
			ParticleEmitter bloomParticle = bloom.GetComponent<ParticleEmitter>();
			bloomParticle.emit = true;
		}
		activated = true;
		parentPuzzle.increaseActiveFlowers ();
		Destroy(flowerCollider);
		if( parentPuzzle.isLastFlowerOpened ) {

			if(auCompletePuzzle != null) auCompletePuzzle.PlayAudio();

			Stone stone = parentPuzzle.stoneSpawn;
			stone.gameObject.SetActiveRecursively(true);
			stone.transform.parent = null;
			// Placed at a fixed world offset of (0.2, 0.5, 0) from the flower and then parented,
			// which keeps that world position.
			stone.transform.position = transform.position + new Vector3(0.2f,0.5f,0);
			stone.gameObject.transform.parent = transform;
		}

		if(auTouch != null) auTouch.PlayAudio();
		animation.Play ( animationNameOpen );
	}
}
