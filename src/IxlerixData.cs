/*
 * Lazily finds or creates one persistent object that holds the language choice and the sound flag,
 * so these settings survive scene loads.
 */
using UnityEngine;
using Ixlerix;

public class IxlerixData : MonoBehaviour {
	protected static IxlerixData instance;

	public enum Language {danish, english};
	public Language language = Language.danish;

	public bool soundOn = true;

	protected static string gameObjectName = "_IxlerixData";

	public static IxlerixData GetInstance() {
		if (instance == null) {
			// Looks the object up by name first, so an existing _IxlerixData in the scene is
			// reused and gets the component added if it lacks one.
			GameObject me = GameObject.Find(gameObjectName);
			if(me == null) {
				me = new GameObject(gameObjectName);
				// DontDestroyOnLoad is applied only to an object created here, not to one found in
				// the scene.
				DontDestroyOnLoad(me);
			}
			instance = me.GetComponent<IxlerixData>();
			if(instance == null) instance = me.AddComponent<IxlerixData>();
		}
		return instance;
	}

	public Language currentLanguage {
		get {
			return language;
		}
		set {
			language = value;
		}
	}
	
	public bool sound {
		get {
			return soundOn;
		}
		set {
			soundOn = value;
		}
	}
}
