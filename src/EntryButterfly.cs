/*
 * Plays a level-entry sequence once. Start places the player at playerStartPosition, and the first
 * Update launches a coroutine. The coroutine locks player and animation control, parents the
 * butterfly to the player's hand grab point, loops its clip, and flies the player along
 * playerEntrySpline for playerEntryDuration seconds. It then restores the idle animation and
 * unlocks control. Finally it detaches the butterfly, sends it along butterflyExitSpline, and
 * destroys it after butterflyExitDuration.
 */
using UnityEngine;
using System.Collections;

public class EntryButterfly : MonoBehaviour {

	protected GameController controller;

	public Transform playerStartPosition;

	public GameObject playerEntrySpline;
	public float playerEntryDuration = 3.0f;
	public GameObject butterflyExitSpline;
	public float butterflyExitDuration = 3.0f;

	public GameObject butterflyObject;

	/// <summary>
	/// Set on the first Update so StartEntrySequence is started only once for this component's
	/// lifetime.
	/// </summary>
	protected bool hasStarted = false;

	void Start () {
		controller = GameController.instance;

		if(playerStartPosition == null) {
			Debug.LogError( name + " has no start position" );
		}

		if(playerEntrySpline == null) {
			Debug.LogError( name + " has no player entry spline" );
		}

		if(butterflyObject == null) {
			Debug.LogError( name + " has no butter fly object" );
		}

		// Start runs before the first Update, so the player is already at the start position when
		// the entry spline takes over.
		controller.Player.transform.position = playerStartPosition.position;
	}
	
	void Update () {
	
		if(hasStarted) return;

		hasStarted = true;
		StartCoroutine( StartEntrySequence() );

	}

	protected IEnumerator StartEntrySequence () {

		// The lock key is built from this object's name, and the unlock after the flight uses the
		// same string.
		controller.LockPlayerControl( name + "-entry" );

		SplineController butterflySplineController = butterflyObject.GetComponent<SplineController>();
		SplineController playerSplineController = controller.Player.GetComponent<SplineController>();
		Animation butterflyAnimation = butterflyObject.GetComponent<Animation>();
		PlayerAnimationSetup playerAnimation = controller.Player.GetComponentInChildren<PlayerAnimationSetup>();

		playerAnimation.LockAnimationControl();

		butterflyObject.transform.parent = controller.Player.GetComponent<PlayerControl>().playerHandGrabPoint;
		// A zero local position puts the butterfly exactly on the hand grab point while it is
		// parented there.
		butterflyObject.transform.localPosition = Vector3.zero;

		butterflyAnimation[butterflyAnimation.clip.name].speed = 1.0f;
		
		butterflyAnimation[butterflyAnimation.clip.name].wrapMode = WrapMode.Loop;
		butterflyAnimation.Play( butterflyAnimation.clip.name );

		playerAnimation.GetComponent<Animation>().CrossFade( PlayerAnimationSetup.flyingAnimName, 0.5f );

		// player setup
		playerSplineController.initPoint = null;
		// Both ends are cleared for the player, unlike the butterfly setup below, which takes
		// initPoint from the item attach point.
		playerSplineController.endPoint = null;
		playerSplineController.SplineRoot = playerEntrySpline;
		playerSplineController.Duration = playerEntryDuration;
		playerSplineController.FollowSpline();

		// The wait equals the spline Duration, so the idle crossfade and unlock happen when the
		// flight is timed to end.
		yield return new WaitForSeconds( playerEntryDuration );
		playerAnimation.GetComponent<Animation>().CrossFade( PlayerAnimationSetup.idle1AniName, 0.5f );

		controller.UnlockPlayerControl( name + "-entry" );
		playerAnimation.UnlockAnimationControl();

		// nice little touch when entering level detach flowerfly from player and fly him away with an exit spline path
		butterflyObject.transform.parent = null;

		// The exit path starts at the player's item attach point, not at the hand grab point the
		// butterfly was riding on.
		butterflySplineController.initPoint = controller.Player.GetComponent<PlayerControl>().playerItemAttachPoint;
		butterflySplineController.endPoint = null;
		butterflySplineController.SplineRoot = butterflyExitSpline;
		butterflySplineController.Duration = butterflyExitDuration;
		butterflySplineController.AutoClose = false;
		butterflySplineController.FollowSpline();

		yield return new WaitForSeconds( butterflyExitDuration );
		Destroy( butterflyObject );
	}
}
