using UnityEngine;

/// <summary>
/// On the player's model: the names of its clips, and whether others have taken its animation.
/// </summary>
public class PlayerAnimationSetup : MonoBehaviour {

	public static string flyingAnimName = "flying";
	public static string idle1AniName = "idle1";
	public static string slideDanceAnimName = "slide_dance";
	public static string fallenAnimName = "fallen";
	public static string turtleDanceAnimName = "turtle_dance";

	protected bool animationControlLocked = false;

	public void LockAnimationControl () {
		animationControlLocked = true;
	}

	public void UnlockAnimationControl () {
		animationControlLocked = false;
	}
}
