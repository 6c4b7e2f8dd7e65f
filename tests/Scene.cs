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

	/// <summary>Clicks the screen point where the main camera sees this world point.</summary>
	public static void ClickAt (Vector3 world, int button = 0) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Engine.Click(p.x, p.y, button);
	}

	/// <summary>A level: its controller and player (see Game), a camera above, a 20 x 20 ground with
	/// its pathfinding grid, and the player's model with its clips.</summary>
	public static GameController Level () {
		GameController game = Game();
		Camera cam = Add<Camera>("Main Camera");
		cam.transform.position = new Vector3(0, 12, -8);
		cam.transform.LookAt(Vector3.zero, Vector3.up);
		BoxCollider ground = Add<BoxCollider>("Ground");
		ground.center = new Vector3(0, -0.5f, 0);
		ground.size = new Vector3(40, 1, 40);
		Astar.AstarPath astar = Add<Astar.AstarPath>("A*");
		astar.grids = new[] { new AstarClasses.Grid { width = 20, depth = 20, offset = new Vector3(-10, 0, -10) } };
		SphereCollider body = game.Player.AddComponent<SphereCollider>();
		body.isTrigger = true;
		body.center = new Vector3(0, 0.5f, 0);
		Animation model = Object("Model", game.Player.transform).AddComponent<Animation>();
		foreach (string clip in new[] { "idle1", "walk", "touch", "use", "flying" }) Clip(model, clip, 1);
		model.gameObject.AddComponent<PlayerAnimationSetup>();
		return game;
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
