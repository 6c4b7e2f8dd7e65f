/*
 * Pause menu opened with the right mouse button while the player has control. Opening it locks
 * player control, fades in a full-screen background, and draws one of three IMGUI pages through
 * the currentGUIMethod delegate. Main menu buttons resume play, toggle sound, fade to the controls
 * or credits page, switch to full screen, or load StartScene through cameraFader. Sound and
 * language come from the shared IxlerixData, and the layout is built in a 1024x576 space scaled to
 * the screen.
 */
using UnityEngine;
using System.Collections;
using Astar;
using Ixlerix;

[RequireComponent (typeof(GUITexture))]
public class RightClickMenu : MonoBehaviour {

	public Texture credits;
	public Texture creditsEnglish;
    public Texture transparentButtonOverlay;
    public Texture controlsDanish;
    public Texture controlsEnglish;
    public Texture testBg;

    private delegate void GUIMethod();
    /// <summary>
    /// Called from each OnGUI while the menu is open; it is replaced only at the midpoint of
    /// FadeGui.
    /// </summary>
    private GUIMethod currentGUIMethod;
	
	public GUIIxleRix guiIxlerix;
	
	public Texture currentMouseTexture;
	
	public GUISkin skin, skinNoGraphics;

	/// <summary>
	/// Alpha of the current page, driven by FadeGui; backgroundAlpha is driven by FadeBackground.
	/// </summary>
	public float alpha;
	public float  backgroundAlpha;
	public Texture background;
    public float guiFadeTime;

    private GUITexture gui;

    public CameraFade cameraFader;

    public Texture2D icon;
	
	public bool rightClick;

    public float menuHeight;
    public float menuWidth;
    public float padding;
    public float buttonHeight;
    public float titleHeight;

    /// <summary>
    /// Reference resolution: the GUI matrix scales this space to the screen, so menu sizes and
    /// offsets are given in these units.
    /// </summary>
    private float defaultScreenWidth = 1024;
    private float defaultScreenHeight = 576;

	private bool danish = true;

    /// <summary>
    /// Cleared when the menu opens or closes. OnGUI then starts one FadeBackground, which sets the
    /// flag at once, so only one background fade starts per change.
    /// </summary>
    private bool transitionBackground;

	// Use this for initialization
	void Start () {
        currentGUIMethod = new GUIMethod(MainMenu);
        // Applies the stored sound setting to the listener so the volume matches the menu's sound
        // button; the language is read once, here.
        if (IxlerixData.GetInstance().sound)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
		danish = IxlerixData.GetInstance().currentLanguage == IxlerixData.Language.danish;
    }

    // Update is called once per frame
    void Update()
    {
        // While control is locked, including by this menu itself, the right click is not checked.
        if (!GameController.instance.playerInControl)
        {
            return;
        }

        if (Input.GetMouseButton(1) && rightClick == false)
        {
            GameController.instance.LockPlayerControl("Rightclick menu");
            rightClick = true;
            transitionBackground = false;
        }
    }

    /// <summary>
    /// Fades the page out over guiFadeTime, swaps currentGUIMethod, then fades in. With guiFadeTime
    /// 0.5 the swap comes after about 0.5 s and the whole change takes about 1 s. With guiFadeTime
    /// 0 both loops are skipped and the swap is immediate.
    /// </summary>
    IEnumerator FadeGui(GUIMethod nextMenu)
    {
        float currentTime = 0;
        while (currentTime < guiFadeTime)
        {
            alpha = 1f - currentTime / guiFadeTime;

            currentTime += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        currentGUIMethod = nextMenu;
        currentTime = 0;

        while (currentTime < guiFadeTime)
        {
            alpha = currentTime / guiFadeTime;

            currentTime += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
        alpha = 1;
    }

    IEnumerator FadeBackground()
    {
        transitionBackground = true;
        // The direction is fixed by rightClick when the coroutine starts: fade toward 0 when
        // closed, toward 1 when open.
        if (!rightClick)
        {
            float currentTime = 0;
            while (currentTime < guiFadeTime)
            {
                backgroundAlpha = 1f - currentTime / guiFadeTime;
                currentTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            float currentTime = 0;
            while (currentTime < guiFadeTime)
            {
                backgroundAlpha = currentTime / guiFadeTime;
                currentTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            backgroundAlpha = 1;
        }
    }

	/// <summary>
	/// Runs for every GUI event. The background fade is started from here, and nothing is drawn
	/// unless the menu is open.
	/// </summary>
	void  OnGUI (){
        GUI.skin = skin;
        if (!transitionBackground)
        {
            StartCoroutine(FadeBackground());
        }
        if (rightClick)
        {
            Screen.showCursor = true;
            GUI.color = new Color(1f, 1f, 1f, backgroundAlpha);
            GUI.depth = -11;
            // Covers the whole screen with 10 pixels to spare on each side.
            GUI.DrawTexture(new Rect(-10, -10, Screen.width + 20, Screen.height + 20), background, ScaleMode.StretchToFill);
            currentGUIMethod();
        }
	}

    public void MainMenu()
    {
        GUI.color = new Color(1f, 1f, 1f, alpha);
        GUI.depth = -1;

        // The icon is placed in screen pixels, with 53-pixel side margins and 30-pixel top and
        // bottom margins.
        GUI.DrawTexture(new Rect(53, 30, Screen.width - 106, Screen.height - 60), icon, ScaleMode.StretchToFill);

        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / defaultScreenWidth, Screen.height / defaultScreenHeight, 1));
			
		// Centres a menuWidth by menuHeight group in the 1024x576 space. Buttons stack at
		// multiples of buttonHeight + padding; height 40 and padding 10 put the third button at y
		// 100.
		GUI.BeginGroup(new Rect(defaultScreenWidth/2 - menuWidth/2, defaultScreenHeight / 2 - menuHeight / 2, menuWidth, menuHeight));
		
		if (GUI.Button(new Rect(0, 0, menuWidth, buttonHeight), danish ? "spil videre" : "resume")){
			// Undoes what Update did on open: hides the cursor, unlocks control under the same
			// reason string, and lets OnGUI start the background fade-out.
			rightClick = false;
			Screen.showCursor = false;
			GameController.instance.UnlockPlayerControl("Rightclick menu");
            transitionBackground = false;
        }

        // The label names the action, the opposite of the current state. The choice is stored in
        // IxlerixData so other scenes keep it.
        if (!IxlerixData.GetInstance().sound)
        {
            if (GUI.Button(new Rect(0, buttonHeight + padding, menuWidth, buttonHeight), danish ? "lyd til" : "sound on"))
            {
                IxlerixData.GetInstance().sound = true;
                AudioListener.volume = 1;
            }
        }
        else
        {
            if (GUI.Button(new Rect(0, buttonHeight + padding, menuWidth, buttonHeight), danish ? "lyd fra" : "sound off"))
            {
                IxlerixData.GetInstance().sound = false;
                AudioListener.volume = 0;
            }
        }

		if(GUI.Button(new Rect(0, (buttonHeight + padding) * 2, menuWidth, buttonHeight), danish ? "instruktioner" : "controls")) {
            StartCoroutine(FadeGui(new GUIMethod(ControlsMenu)));
    	} 

		if(GUI.Button(new Rect(0, (buttonHeight+padding)*3, menuWidth, buttonHeight), danish ? "om ixlerix" : "about")) {
            StartCoroutine(FadeGui(new GUIMethod(AboutMenu)));
    	} 
		
		if(GUI.Button(new Rect(0, (buttonHeight+padding)*4, menuWidth, buttonHeight), danish ? "fuld skærm" : "full screen")) {
			Screen.fullScreen = true;
    	}
		
		if(GUI.Button(new Rect(0, (buttonHeight+padding)*5, menuWidth, buttonHeight), danish ? "forlad spil" : "exit game")) {
			// Needs cameraFader assigned.
			cameraFader.FadeToNextLevel("StartScene");
    	}

		GUI.EndGroup();

	}

    /// <summary>
    /// Shows the controls image for the current language. The whole page is one button, so a click
    /// anywhere fades back to the main menu.
    /// </summary>
    void ControlsMenu()
    {
        GUI.skin = skinNoGraphics;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / defaultScreenWidth, Screen.height / defaultScreenHeight, 1));
        GUI.color = new Color(1f, 1f, 1f, alpha);
        GUI.depth = -1;
        GUI.DrawTexture(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), danish ? controlsDanish : controlsEnglish);

        GUI.depth = 1;

        if (GUI.Button(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), transparentButtonOverlay))
        {
            StartCoroutine(FadeGui(new GUIMethod(MainMenu)));
        }

    }

    /// <summary>
    /// Same layout and click-anywhere return as ControlsMenu, with the credits image for the
    /// current language.
    /// </summary>
    void AboutMenu()
    {
        GUI.skin = skinNoGraphics;
        GUI.color = new Color(1f,1f,1f,alpha);
        GUI.depth = -1;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / defaultScreenWidth, Screen.height / defaultScreenHeight, 1));
        GUI.DrawTexture(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), danish ? credits : creditsEnglish);

        if (GUI.Button(new Rect(0, 0, defaultScreenWidth, defaultScreenHeight), transparentButtonOverlay))
        {
            StartCoroutine(FadeGui(new GUIMethod(MainMenu)));
        }
    }
}
