using UnityEngine;

/// <summary>
/// Ends the level: the screen whites out and the credits load.
/// </summary>
public class EndLevelThree : MonoBehaviour {

	public CameraFade cameraFade;

	public void PlayEndLevel () {
		cameraFade.WhiteOut( "NewCredits" );
	}
}
