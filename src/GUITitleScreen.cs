/*
 * Drives the title screen through OnGUI, which each frame calls whichever menu method
 * currentGUIMethod holds, starting with the language picker. Choosing a language stores it in the
 * shared IxlerixData instance and fades into the main menu. FadeGui fades alpha out, swaps
 * currentGUIMethod once the menu is invisible, and fades back in. The main menu's play and credits
 * buttons hand the scene change to cameraFader while FadeAll fades the whole menu out. Menus are
 * laid out in a 1024×576 design space that GUI.matrix scales to the real screen.
 */
using UnityEngine;
using System.Collections;

public class GUITitleScreen : MonoBehaviour {

	/// <summary>
	/// Signature shared by the menu methods, so one can be swapped in for another during a fade.
	/// </summary>
	private delegate void GUIMethod();
	
	public Texture creditsEnglish;
	public Texture credits;
	public Texture languageMenuBg;
	public Texture transparentButtonOverlay;
	
	public Texture startLogo;
	public Texture englishTexture;
	public Texture danishTexture;
	private float defaultScreenWidth = 1024;
	private float defaultScreenHeight = 576;

	public GUISkin skin;
	public GUISkin skinNoGraphics;
	public float leftPadding;

	public Texture button;
	public Texture background;
	/// <summary>
	/// Opacity of the current menu, driven by the fade coroutines; backgroundAlpha is applied in
	/// OnGUI before the menu method runs.
	/// </summary>
	public float alpha;
	
	public float backgroundAlpha;
	
	public float guiFadeTime;
	
	private GUITexture gui;
	
	public Texture2D icon;
	
	private bool rightClick;
	
	public float menuHeight;
	public float menuWidth;
	public float padding;
	public float buttonHeight;
	public float titleHeight;
	
	private GUIMethod currentGUIMethod;

	public CameraFade cameraFader;

	private bool danish = true;
	
	protected IxlerixData data;
	
	void Awake()
	{
		// Fetched in Awake so it is ready before the first OnGUI call reaches LanguageMenu.
		data = IxlerixData.GetInstance();
	}
	void Start()
	{
		currentGUIMethod = LanguageMenu;
		Screen.showCursor = true;
	}
	
	IEnumerator FadeAll()
	{
		float currentTime = 0;
		while(currentTime < guiFadeTime)
		{
			// Both alphas fall together; with guiFadeTime 2, a point 0.5 seconds into the fade
			// gives 0.75. Nothing fades them back in, since the level is being replaced.
			backgroundAlpha = alpha = 1 - currentTime/guiFadeTime;
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator FadeGui(GUIMethod nextMenu)
	{
		float currentTime = 0;
		while(currentTime < guiFadeTime)
		{
			alpha = 1 - currentTime/guiFadeTime;
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// The menu is swapped only after alpha has faded out, so the old menu never vanishes at
		// full opacity. With guiFadeTime 0 both loops are skipped and the swap is immediate.
		currentGUIMethod = nextMenu;
		currentTime = 0;
		while(currentTime < guiFadeTime)
		{
			alpha = (currentTime/guiFadeTime);
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Works like the overload above but takes the duration from the caller instead of guiFadeTime.
	/// </summary>
	IEnumerator FadeGui(float fadeTime, GUIMethod nextMenu)
	{
		float currentTime = 0;
		while(currentTime < fadeTime)
		{
			alpha = 1 - currentTime/fadeTime;
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		currentGUIMethod = nextMenu;
		currentTime = 0;
		while(currentTime < fadeTime)
		{
			alpha = (currentTime/fadeTime);
			currentTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	void OnGUI()
	{

		GUI.skin = skin;
		// Menu methods set their own color from alpha, so this backgroundAlpha color holds only
		// until they override it.
		GUI.color = new Color(1, 1, 1, backgroundAlpha);
		GUI.depth = -1;

		currentGUIMethod();
	}

	public void MainMenu()
	{
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.depth = -1;
		// Sized from the raw screen dimensions, leaving a 53 pixel margin on the left and right
		// and 30 pixels above and below.
		GUI.DrawTexture(new Rect(53, 30, Screen.width - 106, Screen.height - 60), icon, ScaleMode.StretchToFill, true);
	    // Maps the 1024×576 design space onto the screen; a 1920×1080 screen scales both axes by
	    // 1.875.
	    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/defaultScreenWidth, Screen.height/defaultScreenHeight, 1));
		// Centres the group in design space, and the button rects below are relative to its
		// top-left corner.
		GUI.BeginGroup(new Rect(defaultScreenWidth/2 - menuWidth/2, defaultScreenHeight/2 - menuHeight/2, menuWidth, menuHeight));
		if(GUI.Button(new Rect(0, 0, menuWidth, buttonHeight), (danish ? "spil ixlerix" : "play ixlerix")))
		{
			audio.Play();
			cameraFader.FadeToNextLevel("Trailer");
			StartCoroutine(FadeAll());
		}
		// The label, IxlerixData.sound and AudioListener.volume are switched together so the
		// button always offers the opposite of the current state.
		if (!IxlerixData.GetInstance ().sound)
		{
			if(GUI.Button(new Rect(0, buttonHeight + padding, menuWidth, buttonHeight), (danish ? "lyd til" : "sound on")))
			{
				audio.Play();
				IxlerixData.GetInstance().sound = true;
				AudioListener.volume = 1;
			}
		}
		else
		{
			if(GUI.Button(new Rect(0, buttonHeight + padding, menuWidth, buttonHeight), (danish ? "lyd fra" : "sound off")))
			{
				audio.Play();
				IxlerixData.GetInstance().sound = false;
				AudioListener.volume = 0;
			}		
		}
		// Each button sits one buttonHeight plus padding below the one before, so button n
		// (counting from 0) starts at n × (buttonHeight + padding).
		if(GUI.Button(new Rect(0,(buttonHeight + padding) * 2, menuWidth, buttonHeight), (danish ? "credits" : "credits")))
		{
			audio.Play();
		 	cameraFader.FadeToNextLevel("NewCredits");
		 	StartCoroutine(FadeAll());
		}
		if(GUI.Button(new Rect(0,(buttonHeight + padding) * 3, menuWidth, buttonHeight), (danish ? "fuld skærm" : "full screen")))
		{	
			audio.Play();
			Screen.fullScreen = true;
		}
		// Quitting is offered only in a standalone build, because Application.Quit is ignored in
		// the editor and the web player.
		if (!Application.isWebPlayer  && !Application.isEditor)
		{
			if(GUI.Button(new Rect(0,(buttonHeight + padding) * 4, menuWidth, buttonHeight), (danish ? "forlad spil" : "exit game")))
			{		
				Application.Quit();
			}
		}
		GUI.EndGroup();
	}
	
	private void LanguageMenu()
	{
		GUI.skin = skinNoGraphics;
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.depth = -1;
	    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/defaultScreenWidth, Screen.height/defaultScreenHeight, 1));
		GUI.DrawTexture(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), languageMenuBg);
		// The screen is split into two invisible halves: the left one picks Danish and the right
		// one picks English.
		if(GUI.Button(new Rect(0,0,defaultScreenWidth/2, defaultScreenHeight),transparentButtonOverlay))
		{
			// Stored in IxlerixData so the trailer scene can read the choice; the local flag only
			// drives the labels here.
			data.currentLanguage = IxlerixData.Language.danish;
			danish = true;
			audio.Play();
			StartCoroutine(FadeGui(MainMenu));
		}
		if(GUI.Button(new Rect(defaultScreenWidth/2,0,defaultScreenWidth/2, defaultScreenHeight),transparentButtonOverlay))
		{
			data.currentLanguage = IxlerixData.Language.english;
			danish = false;
			audio.Play();
			StartCoroutine(FadeGui(MainMenu));
		}
	}

	private void AboutMenu()
	{
		GUI.skin = skinNoGraphics;
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.depth = -1;
	   GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width/defaultScreenWidth, Screen.height/defaultScreenHeight, 1));
		// The whole screen is one button, so any click returns to the main menu.
		GUI.DrawTexture(new Rect(0,0, defaultScreenWidth, defaultScreenHeight), ((danish) ? credits : creditsEnglish), ScaleMode.ScaleToFit);
		if(GUI.Button(new Rect(0,0,defaultScreenWidth, defaultScreenHeight),transparentButtonOverlay))
		{
			audio.Play();
			StartCoroutine(FadeGui(MainMenu));
		}
	}
	
}
