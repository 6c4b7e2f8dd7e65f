/*
 * Plays a trailer, then shows a controls screen over a background once trailerLength seconds pass
 * or the player clicks, whichever comes first. The skip flag records that this switch has
 * happened, so the GUI fade-in starts once, and OnGUI draws only after it. A click on the controls
 * screen fades the GUI out and hands the loading of Level1 to cameraFader. Sound and language
 * settings are read from IxlerixData, where the title screen stored them.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUITexture))]
public class TrailerController : MonoBehaviour {

	private delegate void GUIMethod();
	
	public Texture credits;
	public Texture creditsEnglish;
	public Texture transparentButtonOverlay;
	public Texture controlsDanish;
	public Texture controlsEnglish;
	public Texture testBg;

	private float defaultScreenWidth = 1024;
	private float defaultScreenHeight = 576;

	public GUISkin skin;
	public GUISkin skinNoGraphics;
	private bool danish = true;
	public float alpha;
	
	public float backgroundAlpha;
	public Texture background;

	public float guiFadeTime;
	
	public GUIIxleRix guiIxlerix;
	
	public Texture currentMouseTexture;
	
	public CameraFade cameraFader;
	
	private GUITexture gui;
	
	public Texture2D icon;
	
	public bool rightClick;
	
	public float menuHeight;
	public float menuWidth;
	public float padding;
	public float buttonHeight;
	public float titleHeight;

	private GUIMethod currentGUIMethod;
	
	private bool transitionBackground;
	
	/// <summary>
	/// Becomes true once the controls screen has been triggered, and stops a second trigger.
	/// </summary>
	public bool  skip = false;

	public float trailerLength;
	
	void Start()
	{
		// The trailer always runs for at least 5 seconds, so a value of 3 becomes 5.
		if(trailerLength < 5)
			trailerLength = 5;
		StartCoroutine(Trailer(trailerLength));
		currentGUIMethod = ControlsMenu;
		if(IxlerixData.GetInstance().sound)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
		// The language comes from IxlerixData, as set by the title screen's language picker.
		danish = IxlerixData.GetInstance().currentLanguage == IxlerixData.Language.danish;
	}
	
	IEnumerator Trailer(float trailerLength)
	{
		yield return new WaitForSeconds(trailerLength);
		// If a click already skipped the trailer, the fade-in was started there and must not start
		// again.
		if(skip) yield break;
		skip = true;
		StartCoroutine(FadeGuiIn());
	}
	
	void OnMouseDown()
	{
		// After the skip, further clicks are ignored so the fade-in does not restart.
		if(skip) return;
		print ("////////////////////////////////////////////////////");
		skip = true;
		StartCoroutine(FadeGuiIn());
		
	}
	
	IEnumerator FadeGuiIn()
	{
		
		float currentTime = 0;
		while(currentTime < guiFadeTime)
		{
			// The background and the controls screen fade in together, starting from 0.
			backgroundAlpha = alpha = (currentTime/guiFadeTime);
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator FadeGuiOut()
	{
		float currentTime = 0;
		while(currentTime < guiFadeTime)
		{
			backgroundAlpha = alpha = 1 - (currentTime/guiFadeTime);
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator FadeBackground()
	{
		// Set before the first yield, so OnGUI starts this coroutine only once.
		transitionBackground = true;
		// The branch depends on skip at the first OnGUI call: before the switch the background
		// fades out, after it the background fades in.
		if(!skip)
		{
			float currentTime = 0;
			while(currentTime < guiFadeTime)
			{
				backgroundAlpha = 1 - (currentTime/guiFadeTime);
				currentTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			float currentTime = 0;
			while(currentTime < guiFadeTime)
			{
				backgroundAlpha = (currentTime/guiFadeTime);
				currentTime += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	void Update()
	{
	}
	
	void OnGUI()
	{
		GUI.skin = skinNoGraphics;
		if(!transitionBackground)
			StartCoroutine(FadeBackground());
			
			if(skip)
			{
				Screen.showCursor = true;
				GUI.color = new Color(1, 1, 1, backgroundAlpha);
				GUI.depth = -11;		
				// Extends 10 pixels past each screen edge, so the stretched background covers the
				// whole screen.
				GUI.DrawTexture(new Rect(-10, -10, Screen.width + 20, Screen.height + 20 ), background, ScaleMode.StretchToFill, true);
				currentGUIMethod();
			}
	}

	private void ControlsMenu()
	{
		GUI.skin = skinNoGraphics;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/defaultScreenWidth, Screen.height/defaultScreenHeight, 1));
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.depth = -1;
		GUI.DrawTexture(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), ((danish) ? controlsDanish : controlsEnglish));
		GUI.depth = 1;
		// A full-screen invisible button, so any click starts the fade-out and the move to Level1.
		if(GUI.Button(new Rect(0,0,defaultScreenWidth, defaultScreenHeight),transparentButtonOverlay))
		{
			StartCoroutine(FadeGuiOut());
			cameraFader.FadeToNextLevel("Level1");
		}
	}

}
