using UnityEngine;

/// <summary>
/// On the player: holds one item at playerItemAttachPoint.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public enum InteractionType { Touch, Use }

	public Transform playerHandGrabPoint;
	public Transform playerItemAttachPoint;

	protected Item item;

	public Item GetItem () {
		return item;
	}

	public void AttachItem ( Item newItem ) {
		item = newItem;
		item.transform.parent = playerItemAttachPoint;
		item.transform.localPosition = Vector3.zero;
		item.Pickup();
	}
}
