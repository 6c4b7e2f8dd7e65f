/*
 * Drives a full-screen GUITexture to fade the view, and to fade out before loading another scene.
 * Each public method starts a coroutine that changes the texture's color over fadeTime seconds,
 * one step per frame. It moves AudioListener.volume along a Hermite curve only when IxlerixData's
 * sound flag is set. WhiteOut runs a longer sequence: it fades to the whiteOut texture, optionally
 * cross-fades to the blackEnd texture, then loads the named scene.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour {

	public float fadeTime;
	private bool fadeIn;
	private bool fadeOut;
	private GUITexture gt;
	public GUITexture blackEnd;
	public Texture whiteOut;
	public Texture loading;

	void Start () {
		gt = gameObject.GetComponent<GUITexture>();
		// The inset is centred on the texture's position and is 10 pixels larger than the screen,
		// so no edge shows. The texture starts opaque black and fades in at once.
		gt.pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,
		                         Screen.width + 10,Screen.height + 10);
		gt.color = new Color (0,0,0,1);
		FadeIn ();
	}
    
	public void FadeIn(float time) {
		// The argument is replaced by fadeTime, so this fade always lasts fadeTime.
		time = fadeTime;
		StartCoroutine(FadeInRoutine(time));
		fadeIn = false;
	}
	public void FadeIn() {
		FadeIn(fadeTime);
	}
	
	public void FadeOut(float time) {
		StartCoroutine(FadeOutRoutine(time));
		fadeOut = false;
	}
	public void FadeOut() {
		FadeOut(fadeTime);
	}
	
	public void FadeToNextLevel() {
		StartCoroutine(FadeOutToNextLevelRoutine());
	}
	public void FadeToNextLevel(string nextLevel) {
		StartCoroutine(FadeOutToNextLevelRoutine(nextLevel));
	}
    
	IEnumerator FadeInRoutine(float fadeTime) {
		gt.enabled = true;
		gt = gameObject.GetComponent<GUITexture>();
		gt.color = new Color (0,0,0,1);
		float currentTime = 0.0f;
        
		while(currentTime < fadeTime) {
			if (IxlerixData.GetInstance().sound) {
				AudioListener.volume = Mathfx.Hermite(0,1,currentTime/fadeTime);
			}
			// Alpha runs from 0.5 at the start down toward 0. After the loop it is set to 0 and
			// the texture is hidden.
			gt.color = new Color(0,0,0,(1 - currentTime/fadeTime)/2);
			currentTime = currentTime + Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
        if (IxlerixData.GetInstance().sound) {
		    AudioListener.volume = 1;
        }
		gt.color = new Color (0,0,0,0);
		gt.enabled = false;
	}
    
	IEnumerator FadeOutRoutine(float fadeTime) {
		gt.enabled = true;
		gt.color = new Color (1,1,1,0);
		float currentTime = 0.0f;
		while(currentTime < fadeTime) {
			if (IxlerixData.GetInstance().sound) {
				AudioListener.volume = Mathfx.Hermite(1,0,currentTime/fadeTime);
			}
			// The texture ends white with full alpha and is left enabled afterwards.
			gt.color = new Color (1,1,1,currentTime/fadeTime);
			currentTime = currentTime + Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
        if (IxlerixData.GetInstance().sound) {
		    AudioListener.volume = 0.0f;
        }
	}
	
	IEnumerator FadeOutToNextLevelRoutine() {
		FadeOut();
		// This waits the same fadeTime the fade uses, so the load starts once the fade has
		// finished. This overload always loads Level1.
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("Level1");
	}
	
	IEnumerator FadeOutToNextLevelRoutine(string nextLevel) {
		FadeOut();
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel(nextLevel);
	}
	
	public void WhiteOut(string nextScene) {
		StartCoroutine(WhiteOutRoutine(fadeTime, nextScene));
	}
	
	IEnumerator WhiteOutRoutine(float fadeTime, string nextScene) {

		// Each of the two phases lasts 2 seconds, whatever value is passed in.
		fadeTime = 2;

		gt.enabled = true;
		gt.texture = whiteOut;
		gt.color = new Color (1,1,1,0);
		float currentTime = 0.0f;

		print("----White--------------------------------------------------------");


		while(currentTime < fadeTime) {
			if (IxlerixData.GetInstance().sound) {
				AudioListener.volume = Mathfx.Hermite(1,0,currentTime/fadeTime);
			}
			gt.color = new Color (1,1,1,currentTime/fadeTime);
			currentTime = currentTime + Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
        if (IxlerixData.GetInstance().sound) {
		    AudioListener.volume = 0.0f;
        }
		
		
		
		if (blackEnd != null) {
			
			blackEnd.gameObject.active = true;
			blackEnd.pixelInset = new Rect(-Screen.width/2f,-Screen.height/2f,
			                         Screen.width + 10,Screen.height + 10);

			currentTime = 0.0f;
			print("----Black--------------------------------------------------------");

			while(currentTime < fadeTime) {

				blackEnd.color = new Color (1,1,1,currentTime/fadeTime);
				// Cross-fade: blackEnd's alpha rises as the white texture's alpha falls, over the
				// same 2 seconds.
				gt.color = new Color (1,1,1, 1 - currentTime/fadeTime);
				currentTime = currentTime + Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		
		
		Application.LoadLevel(nextScene);
	}
}
