using UnityEngine;
using Ixlerix;

/// <summary>
/// On the player: walks to a clicked point of the ground or to a walkable point by a clicked
/// interactible and acts on it there, holds one item at playerItemAttachPoint, and starts the time
/// shift when the player itself is clicked. Clicks count, and a walk goes on, only while the player
/// is in control.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public enum InteractionType { Touch, Use }

	public Transform playerHandGrabPoint;
	public Transform playerItemAttachPoint;

	public float speed = 2.0f;
	public bool walking;

	protected Item item;
	protected Vector3 destination;
	protected Interactible target;

	public Item GetItem () {
		return item;
	}

	public void AttachItem ( Item newItem ) {
		item = newItem;
		item.transform.parent = playerItemAttachPoint;
		item.transform.localPosition = Vector3.zero;
		item.Pickup();
	}

	void Update () {
		if(!GameController.instance.playerInControl) return;

		if(walking) Walk();

		if(!Input.GetMouseButtonDown(0)) return;

		RaycastHit hit;
		if(!Physics.Raycast( Camera.main.ScreenPointToRay( Input.mousePosition ), out hit )) return;

		if(hit.collider.gameObject == gameObject) {
			GameController.instance.DoTransition();
			return;
		}

		for(Transform t = hit.transform; t != null; t = t.parent) {
			Interactible clicked = t.GetComponent<Interactible>();
			if(clicked != null) {
				WalkTo( Pathfinding.FindWalkablePosition( clicked.interactionLocation != null ? clicked.interactionLocation.position : clicked.transform.position ), clicked );
				return;
			}
		}

		Vector3 point = Pathfinding.FindWalkablePosition( hit.point );
		if(point != Pathfinding.invalidPosition) WalkTo( point, null );
	}

	protected void WalkTo ( Vector3 point, Interactible clicked ) {
		if(!Pathfinding.CanWalkTo( transform.position, point )) {
			Debug.Log("player: can't walk to " + point);
			return;
		}
		destination = new Vector3( point.x, transform.position.y, point.z );
		target = clicked;
		walking = true;
	}

	/// <summary>
	/// Goes straight to the destination, facing the way it goes, and acts there.
	/// </summary>
	protected void Walk () {
		Vector3 way = destination - transform.position;
		if(way.magnitude > speed * Time.deltaTime) {
			transform.forward = way;
			transform.position += way.normalized * speed * Time.deltaTime;
			return;
		}
		transform.position = destination;
		walking = false;
		Arrive();
	}

	/// <summary>
	/// Uses the held item with the target, else picks the target up, else touches it; at a point of
	/// the ground, drops the held item there.
	/// </summary>
	protected void Arrive () {
		PlayerAnimationSetup animationSetup = GetComponentInChildren<PlayerAnimationSetup>();

		if(target == null) {
			if(item == null) return;
			item.transform.parent = null;
			item.transform.position = transform.position;
			item.Drop();
			item = null;
			return;
		}

		if(target.CanBeUsedWith( item )) {
			Item used = item;
			item = null;
			used.transform.parent = null;
			animationSetup.PlayInteraction( target.getUseWithType() );
			target.UsedWith( used );
		}
		else if(item == null && target is Item && ((Item)target).CanPickup()) {
			animationSetup.PlayInteraction( ((Item)target).getPickupType() );
			AttachItem( (Item)target );
		}
		else if(target.CanBeTouched()) {
			animationSetup.PlayInteraction( InteractionType.Touch );
			target.Touch();
		}
	}
}
