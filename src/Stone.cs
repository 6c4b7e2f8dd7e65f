using UnityEngine;

/// <summary>
/// A stone for the pedestals; it fits the pedestal of its pedestalColor.
/// </summary>
public class Stone : Item {
	public PedestalPuzzle.PedestalColor pedestalColor;
	public Color lightColor;

	public AudioRandomizer auPickup;

	public virtual void OnDestroy () {
	}

	public override void Pickup () {
		ColliderDisable();
		if(auPickup != null) auPickup.PlayAudio();
	}
}
