// The start: does the engine's part for the title screen on the stand-in engine. It builds the
// first scene's objects, then reads commands, one a line: "click X Y" (pixels from the bottom
// left), "wait S" (seconds of frames) or "quit".
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main () {
		Screen.width = 1024;
		Screen.height = 576;
		Time.deltaTime = 1 / 60f;

		Transform pivot = new GameObject("Pivot").transform;
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<GUITexture>();
		CameraFade fade = cam.AddComponent<CameraFade>();
		fade.fadeTime = 1;
		AudioSource click = cam.AddComponent<AudioSource>();
		click.clip = new AudioClip { name = "click", length = 0.2f };
		GUITitleScreen title = cam.AddComponent<GUITitleScreen>();
		title.cameraFader = fade;
		title.skin = new GUISkin();
		title.skinNoGraphics = new GUISkin();
		title.languageMenuBg = new Texture2D { name = "language menu" };
		title.transparentButtonOverlay = new Texture2D { name = "overlay" };
		title.icon = new Texture2D { name = "icon" };
		title.menuWidth = 300;
		title.menuHeight = 400;
		title.buttonHeight = 60;
		title.padding = 10;
		title.guiFadeTime = 0.5f;
		TitleScreen move = cam.AddComponent<TitleScreen>();
		move.lookAt = pivot;
		move.height = 2;
		move.distance = 10;
		move.directionLeft = new Vector3(-1, 0, 1);
		move.directionRight = new Vector3(1, 0, 1);

		Engine.Frame();
		Show("");
		string line;
		// The loop ends when the game has asked to quit, or when input runs out and ReadLine gives
		// null.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			// Runs of spaces give no empty words, so "click  10 20" still has three words, and a
			// line of only spaces is skipped.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// The level is taken before the command runs, so that Show can tell whether this
			// command loaded another level.
			string level = Application.loadedLevelName;
			if (words[0] == "quit") break;
			// A wrong word count falls through to the usage line, whose continue skips Show.
			if (words[0] == "click" && words.Length == 3) Engine.Click(Number(words[1]), Number(words[2]));
			else if (words[0] == "wait" && words.Length == 2) Engine.Run(Number(words[1]));
			else { Console.WriteLine("commands: click X Y | wait S | quit"); continue; }
			Show(level);
		}
		if (Application.quitRequested) Console.WriteLine("the game asked to quit");
	}

	static float Number (string word) {
		// The invariant culture reads "0.5" with a dot under every system locale. Text that is not
		// a number throws FormatException, which ends the program.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only the drawn entries marked as buttons are listed. The first call passes "", so a level
	/// with a non-empty name is reported at once.
	/// </summary>
	static void Show (string levelBefore) {
		foreach (GUI.Drawn d in Engine.drawn)
			if (d.button) Console.WriteLine("  " + d);
		if (Application.loadedLevelName != levelBefore) Console.WriteLine("level loaded: " + Application.loadedLevelName);
	}
}
