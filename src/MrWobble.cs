/*
 * Touchable prop that loops its idle clip. On touch it plays a sound, crossfades to a one-shot
 * interaction clip, and queues the idle to resume after it.
 */
using UnityEngine;

public class MrWobble : Interactible {

	public AudioRandomizer auTouch;

	private void Start () {

		// basic setup
		if( animation == null ) {
			Debug.LogError( name + " has no propellerAnimation assigned" );
		}

		animation[ "wobble_idle" ].wrapMode = WrapMode.Loop;
		animation[ "wobble_interaction" ].wrapMode = WrapMode.Once;

		animation.Play( "wobble_idle" );
	}

	private void Update () {
	}

	public override void Touch () {
		if(auTouch != null) auTouch.PlayAudio();
		animation.CrossFade( "wobble_interaction" );
		animation.CrossFadeQueued( "wobble_idle" );
	}
	
	public override bool CanBeTouched () {
		return true;
	}

}
