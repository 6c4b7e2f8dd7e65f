using UnityEngine;

/// <summary>
/// An interactible the player can carry; its collider is off while it is carried.
/// </summary>
public class Item : Interactible {

	public virtual void Start () {
	}

	public virtual bool CanPickup () {
		return true;
	}

	public virtual void Pickup () {
		ColliderDisable();
	}

	public virtual void Drop () {
		ColliderEnable();
	}

	public virtual PlayerControl.InteractionType getPickupType () {
		return PlayerControl.InteractionType.Use;
	}

	public void ColliderDisable () {
		if(collider != null) collider.enabled = false;
	}

	public void ColliderEnable () {
		if(collider != null) collider.enabled = true;
	}
}
