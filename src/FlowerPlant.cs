/*
 * Carryable flower item that can be picked up only while its time state is Past. Pickup disables
 * its collider, marks it carried, triggers the linked plant's animation and plays a sound. Drop
 * re-enables the collider and clears the flag. As a transition observer it sets curState on
 * arriving in the past or future, and it reports Touch as its pickup interaction.
 */
using UnityEngine;

public class FlowerPlant : Item, TransitionObserver {
	public Transform stone;

	public enum TimeState {
		Past,
		Future
	}
	
	public bool carried;
	public TimeState curState;

	public AudioRandomizer auPickup;
	public AudioRandomizer auDrop;
	
	public bool loose = false;
	public bool planted = false;
	public float speed;
	public float turnigSpeed;
	public bool goTo;

	public Plant plant = null;
	public string animationName = null;
	public Transform target = null;
	
	private Vector3 initScale = new Vector3();

	public float spawnSize = 5.0f;
	public float maxChangeDirectionTime = 5.0f;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		initScale = this.transform.localScale;
		GameController.instance.addTransitionObserver( this );
	}

	/// <summary>
	/// Removal is skipped when the controller no longer exists, as during scene teardown.
	/// </summary>
	public void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}

	public override bool CanPickup () {
		return curState == TimeState.Past;
	}

	public override void Pickup () {
		ColliderDisable();
		carried = true;

		// plant must be assigned, and animationName is passed unchanged to Plant.TriggerAnimation.
		plant.TriggerAnimation( animationName );
		if(auPickup != null) auPickup.PlayAudio();
	}
	
	public override void Drop () {
		ColliderEnable();
		carried = false;

		if(auDrop != null) auDrop.PlayAudio();
	}

	public void Update () {
		float alpha = GameController.instance.GetTransitionAlpha();

		if(carried) {
			return;
		}
	}

	public void StartTransitionToPast () {
	}

	public void StartTransitionToFuture () {
	}

	public void StartPast () {
		// CanPickup checks curState, so arriving in the future makes the flower unpickable until
		// time returns to the past.
		curState = FlowerPlant.TimeState.Past;
		if(carried) {
			curState = TimeState.Past;
		}
	}
	
	public void StartFuture () {
		curState = FlowerPlant.TimeState.Future;
		if(carried) {
			curState = TimeState.Future;
		}
	}
	
	public override PlayerControl.InteractionType getPickupType () {
		return PlayerControl.InteractionType.Touch;
	}
}
