using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the objects a scene would hold, and gives a player's input.</summary>
public static class Scene {
	public static void New () {
		Engine.Reset();
		Time.deltaTime = 1 / 60f;
		Screen.width = 1024;
		Screen.height = 576;
	}

	public static GameObject Object (string name, Transform parent = null, Vector3 position = default(Vector3)) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static T Add<T> (string name, Transform parent = null) where T : Component {
		return Object(name, parent).AddComponent<T>();
	}

	public static string[] Buttons () {
		return Engine.drawn.Where(d => d.button).Select(d => d.label).ToArray();
	}

	/// <summary>Clicks the middle of the button drawn last frame with this label.</summary>
	public static void Press (string label) {
		Rect r = Engine.drawn.Last(d => d.button && d.label == label).rect;
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static AudioSource Sound (GameObject go, float length = 1) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { length = length };
		return source;
	}

	public static AnimationClip Clip (Animation animation, string name, float length) {
		AnimationClip clip = new AnimationClip { length = length };
		animation.AddClip(clip, name);
		return clip;
	}

	/// <summary>A material that has the named float properties, at 0.</summary>
	public static Material Material (Renderer renderer, params string[] properties) {
		Material m = new Material((Shader)null);
		foreach (string p in properties) m.SetFloat(p, 0);
		renderer.material = m;
		return m;
	}

	/// <summary>A game controller with its player (PlayerControl and an item attach point).</summary>
	public static GameController Game (float transitionDuration = 1) {
		GameController game = Add<GameController>("GameController");
		game.transitionDuration = transitionDuration;
		game.Player = Object("Player");
		PlayerControl control = game.Player.AddComponent<PlayerControl>();
		control.playerItemAttachPoint = Object("ItemAttach", game.Player.transform).transform;
		control.playerHandGrabPoint = Object("HandGrab", game.Player.transform).transform;
		return game;
	}
}
