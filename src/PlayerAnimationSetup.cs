using UnityEngine;
using System.Collections;

/// <summary>
/// On the player's model: the names of its clips; plays idle or walking, and the clip of each
/// interaction, unless others have locked its animation.
/// </summary>
public class PlayerAnimationSetup : MonoBehaviour {

	public static string flyingAnimName = "flying";
	public static string idle1AniName = "idle1";
	public static string walkAnimName = "walk";
	public static string slideDanceAnimName = "slide_dance";
	public static string fallenAnimName = "fallen";
	public static string turtleDanceAnimName = "turtle_dance";
	/// <summary>
	/// One clip per PlayerControl.InteractionType, in its order.
	/// </summary>
	public static string[] interactionAnimNames = { "touch", "use" };

	protected bool animationControlLocked = false;

	public void LockAnimationControl () {
		animationControlLocked = true;
	}

	public void UnlockAnimationControl () {
		animationControlLocked = false;
	}

	void Update () {
		if(animationControlLocked) return;

		bool walking = GameController.instance.GetPlayerControl().walking;
		animation.CrossFade( walking ? walkAnimName : idle1AniName );
	}

	public void PlayInteraction ( PlayerControl.InteractionType type ) {
		StartCoroutine( PlayInteractionRoutine( interactionAnimNames[(int)type] ) );
	}

	IEnumerator PlayInteractionRoutine ( string aniName ) {
		LockAnimationControl();
		animation.CrossFade( aniName );
		yield return StartCoroutine( Ixlerix.Animations.WaitForAnimationEnd( animation, aniName ) );
		UnlockAnimationControl();
	}
}
