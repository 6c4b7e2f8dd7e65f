/*
 * Plays the credits ending for the player character. Once triggered through FireAnimation, it
 * sends the camera and player along their splines and plays the fallen and dance animations in
 * turn, then fades to StartScene. A full-screen click does the same fade at any time. The
 * TransitionObserver methods are empty.
 */
using UnityEngine;

using System.Collections;

public class SunboyCreditBehavior : MonoBehaviour, TransitionObserver {

	public GUISkin skin;
	public Texture transp;
	protected CreditsController controller;
	protected PlayerAnimationSetup playerAnimation;
	protected SplineController playerSplineController;
	public SplineController cameraSplineController;
	public CameraFade cameraFade;

	protected bool fired;
	
	// Use this for initialization
	void Start () {
	
		controller = CreditsController.instance;
		playerSplineController = gameObject.GetComponent<SplineController>();
		if (controller == null) Debug.LogError(gameObject.name + " has no controller");
		if (playerSplineController == null) Debug.LogError(gameObject.name + " has no playerSplineController");
	}
	
	public void FireAnimation ()
	{
		// The fired flag makes repeat calls do nothing, so the sequence runs at most once.
		if (fired) return;
		fired = true;
		StartCoroutine(EnterAndDance());
	}
	
	public void DoMoonwalk ()
	{
		Debug.Log ("do moonwalk");
		animation.CrossFade(PlayerAnimationSetup.slideDanceAnimName);
	}
	
	protected IEnumerator EnterAndDance ()
	{
		Debug.Log ("Enter and dance");
		
		cameraSplineController.initPoint = cameraSplineController.gameObject.transform;
		cameraSplineController.Duration = 3;
		cameraSplineController.FollowSpline();
		
		playerSplineController.FollowSpline();
		animation.CrossFade(PlayerAnimationSetup.fallenAnimName);
		// Each wait ends before its clip does, 1 second early here and 3 seconds early after the
		// dance, so the next step overlaps the clip's end.
		yield return new WaitForSeconds(animation[PlayerAnimationSetup.fallenAnimName].length - 1);
		
		animation.CrossFade(PlayerAnimationSetup.turtleDanceAnimName);
		yield return new WaitForSeconds(animation[PlayerAnimationSetup.turtleDanceAnimName].length - 3);
		
		cameraFade.FadeToNextLevel("StartScene");
		yield break;
	}
	
	public void StartTransitionToPast () {
	}
	
	public void StartTransitionToFuture () {
	}
	
	public void StartPast () {
	}
	
	public void StartFuture () {
	}
	
	void OnGUI () 
	{
		GUI.skin = skin;
		// The button is 10 pixels larger than the screen on each side, so a click anywhere hits
		// it.
		if (GUI.Button(new Rect(-10,-10,Screen.width + 20,Screen.height + 20), transp)) {
			cameraFade.FadeToNextLevel("StartScene");
		}
	}
}
