using UnityEngine;
using System.Collections;

/// <summary>
/// Plant that loops an idle animation, plays one-off animations on request and sets its glow from
/// the transition alpha.
/// </summary>
public class Plant : MonoBehaviour, TransitionObserver {
	public string idleName;

	public float glowIntensity;

	bool waiting = false;
	bool transition = false;

	void Start () {
		GameController.instance.addTransitionObserver( this );
		
		// The idle clip must exist under idleName, since Start indexes it unchecked.
		animation[idleName].wrapMode = WrapMode.Loop;
		UpdateIntensity();
	}

	public void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}

	public void TriggerAnimation ( string aniName ) {
		StartCoroutine( PlayAnimationRoutine( aniName ) );
	}
	
	IEnumerator PlayAnimationRoutine ( string aniName ) {

		animation.CrossFade( aniName );

		// Waits until the clip reaches its end before fading back to idle.
		yield return StartCoroutine( Ixlerix.Animations.WaitForAnimationRatio( animation, aniName, 1.0f ) );

		// we need to crossfade back to the attach idle as some plants may be carried and are played back in reverse in the inventory
		// also: simpler to setup

		animation.CrossFade(  idleName, 1.0f );
	}

	public bool CanBeClicked () {
		// waiting is never set to true here, so clicks are always allowed.
		return !waiting;
	}

	public void StartTransitionToPast () {
		transition = true;
		StartCoroutine( TimeTransition() );
	}
	
	public void StartTransitionToFuture () {
		transition = true;
		StartCoroutine( TimeTransition() );
	}
	
	public void StartPast () {
		transition = false;
		UpdateIntensity();
	}
	
	public void StartFuture () {
		transition = false;
		UpdateIntensity();
	}	

	/// <summary>
	/// Glow is applied at the start of each transition and again on arrival, not every frame.
	/// </summary>
	IEnumerator TimeTransition () {
		bool flowerAttached = GetComponentInChildren<FlowerPlant>() != null;

		UpdateIntensity();

		// With a flower attached, the routine idles until StartPast or StartFuture clears
		// transition.
		while(transition && flowerAttached ) {			
			yield return new WaitForEndOfFrame();
		}
	}

	void UpdateIntensity () {
		float localValue = glowIntensity * GameController.instance.GetTransitionAlpha();
		// IF plant has multiple materials with a textured glow this may need tweaking
		foreach( Renderer renderer in GetComponentsInChildren<Renderer>() ) {
			// A renderer without the property is skipped.
			if( ! renderer.material.HasProperty( "_GlowIntensity" ) ) {
				continue;
			}
			renderer.material.SetFloat( "_GlowIntensity", localValue );
		}
	}
}
