using UnityEngine;

/// <summary>
/// All the player can touch or use an item with. The player walks to interactionLocation first.
/// </summary>
public class Interactible : MonoBehaviour {
	public Transform interactionLocation;

	public virtual bool CanBeTouched () {
		return false;
	}

	public virtual void Touch () {
	}

	public virtual bool CanBeUsedWith ( Item item ) {
		return false;
	}

	public virtual void UsedWith ( Item item ) {
	}

	public virtual PlayerControl.InteractionType getUseWithType () {
		return PlayerControl.InteractionType.Use;
	}
}
