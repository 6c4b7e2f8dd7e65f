using UnityEngine;

/// <summary>
/// The planet's door, opened by its Animation's clips.
/// </summary>
public class PlanetDoor : MonoBehaviour {

	public void OpenSlightly () {
		animation.Play( PlanetAnimation.animationNameOpenSlightly );
	}
}
