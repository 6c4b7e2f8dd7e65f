/*
 * Tests for title screen, time shift and pedestal puzzle jobs. A scene is built by hand and driven
 * with clicks, GUI button presses and Engine time, and the results are read from IxlerixData,
 * Application, AudioListener and Debug messages. Recorder logs transition notifications so their
 * order can be checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Appends one label per notification, so heard keeps the exact order in which the game calls its
/// observers.
/// </summary>
public class Recorder : TransitionObserver {
	public List<string> heard = new List<string>();
	public void StartTransitionToPast () { heard.Add("ToPast"); }
	public void StartTransitionToFuture () { heard.Add("ToFuture"); }
	public void StartPast () { heard.Add("Past"); }
	public void StartFuture () { heard.Add("Future"); }
}

public class JobTests {

	/// <summary>
	/// Builds a fresh scene with a camera that fades over 1 s, plays sound, shows the title GUI and
	/// orbits a pivot. One frame is run so that every Start has happened before the caller clicks.
	/// </summary>
	static GUITitleScreen TitleScreen () {
		Scene.New();
		Transform pivot = Scene.Object("Pivot").transform;
		GameObject cam = Scene.Object("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<GUITexture>();
		CameraFade fade = cam.AddComponent<CameraFade>();
		fade.fadeTime = 1;
		Scene.Sound(cam);
		GUITitleScreen title = cam.AddComponent<GUITitleScreen>();
		title.cameraFader = fade;
		title.menuWidth = 300; title.menuHeight = 400; title.buttonHeight = 50; title.padding = 10;
		title.guiFadeTime = 0.25f;
		title.transparentButtonOverlay = new Texture { name = "overlay" };
		TitleScreen move = cam.AddComponent<TitleScreen>();
		move.lookAt = pivot;
		move.height = 2; move.distance = 10;
		move.directionLeft = new Vector3(-1, 0, 0); move.directionRight = new Vector3(1, 0, 0);
		Engine.Frame();
		return title;
	}

	[Fact]
	public void TitleScreenPicksLanguageAndRunsTheMenu () {
		TitleScreen();
		// The first click, at x = 200, picks Danish. The second scene, built below, is clicked at
		// x = 800 and picks English. The menu labels follow the chosen language.
		Engine.Click(200, 300);
		Engine.Run(1);
		Assert.Equal(IxlerixData.Language.danish, IxlerixData.GetInstance().currentLanguage);
		Assert.Contains("spil ixlerix", Scene.Buttons());

		// TitleScreen calls Scene.New, so the English run starts on a new scene.
		GUITitleScreen title = TitleScreen();
		Engine.Click(800, 300);
		Engine.Run(1);
		Assert.Equal(IxlerixData.Language.english, IxlerixData.GetInstance().currentLanguage);
		Assert.Equal(new[] { "play ixlerix", "sound off", "credits", "full screen", "exit game" }, Scene.Buttons());
		Scene.Press("sound off");
		Assert.False(IxlerixData.GetInstance().sound);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("sound on", Scene.Buttons());
		Scene.Press("sound on");
		Assert.True(IxlerixData.GetInstance().sound);
		Assert.Equal(1, AudioListener.volume);
		Scene.Press("full screen");
		Assert.True(Screen.fullScreen);
		Scene.Press("exit game");
		Assert.True(Application.quitRequested);

		Transform cam = title.transform;
		// With the mouse moved from y = 0 to y = 576, the camera must rise by 5 within one frame.
		// With the mouse at x = 1024, the pivot must face almost straight along +x.
		Input.mousePosition = new Vector3(1024, 0, 0);
		Engine.Run(0.2f);
		float low = cam.position.y;
		Input.mousePosition = new Vector3(1024, 576, 0);
		Engine.Frame();
		Assert.Equal(low + 5, cam.position.y, 2);
		Assert.True(cam.GetComponent<TitleScreen>().lookAt.forward.x > 0.99f);

		Scene.Press("play ixlerix");
		// The camera fade takes 1 s, so no level is loaded at 0.9 s. By 1.1 s the Trailer level is
		// loaded and the old camera has been removed with the scene.
		Engine.Run(0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Trailer", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Main Camera"));

		TitleScreen();
		Engine.Click(800, 300);
		Engine.Run(1);
		Scene.Press("credits");
		Engine.Run(1.1f);
		Assert.Equal("NewCredits", Application.loadedLevelName);
	}

	[Fact]
	public void TimeShiftRunsTheAlphaAndTellsTheObservers () {
		Scene.New();
		GameController game = Scene.Level();
		Recorder recorder = new Recorder();
		game.addTransitionObserver(recorder);
		Engine.Frame();
		Vector3 player = game.Player.transform.position + new Vector3(0, 0.5f, 0);
		// A click half a unit above the player starts a time shift instead of a walk.
		Scene.ClickAt(player);
		Assert.False(game.GetPlayerControl().walking);
		Engine.Run(0.5f);
		Assert.True(game.IsInTransition());
		Assert.InRange(game.GetTransitionAlpha(), 0.45f, 0.55f);
		// This click comes mid-transition and must not reverse it. The shift still ends in the
		// past at 1.1 s with alpha 0.
		Scene.ClickAt(player);
		Engine.Run(0.6f);
		Assert.True(game.timeIsPast);
		Assert.Equal(0, game.GetTransitionAlpha());
		Scene.ClickAt(player);
		Engine.Run(0.5f);
		Assert.InRange(game.GetTransitionAlpha(), 0.45f, 0.55f);
		Engine.Run(0.6f);
		Assert.True(game.timeIsFuture);
		Assert.Equal(1, game.GetTransitionAlpha());
		// The observer hears the current time "Future" first, then a "To" and a "start"
		// notification for each of the two shifts.
		Assert.Equal(new[] { "Future", "ToPast", "Past", "ToFuture", "Future" }, recorder.heard);
	}

	[Fact]
	public void PedestalPuzzleEndsTheLevelWhenEveryStoneFits () {
		Scene.New();
		GameController game = Scene.Game();
		Stone red = Scene.Add<Stone>("RedStone");
		red.gameObject.AddComponent<BoxCollider>();
		red.pedestalColor = PedestalPuzzle.PedestalColor.Red;
		Stone blue = Scene.Add<Stone>("BlueStone");
		blue.pedestalColor = PedestalPuzzle.PedestalColor.Blue;
		Pedestal[] pedestals = new Pedestal[2];
		for (int i = 0; i < 2; i++) {
			pedestals[i] = Scene.Add<Pedestal>("Pedestal" + i);
			pedestals[i].pedastalColor = i == 0 ? PedestalPuzzle.PedestalColor.Red : PedestalPuzzle.PedestalColor.Blue;
			pedestals[i].pedestalAttachementPoint = Scene.Object("Attach", pedestals[i].transform).transform;
		}
		pedestals[1].stoneInitial = red;
		// Made after its pedestals, the puzzle starts after the one that attaches its first stone.
		GameObject board = Scene.Object("Puzzle");
		foreach (Pedestal pedestal in pedestals) pedestal.transform.parent = board.transform;
		PedestalPuzzle puzzle = board.AddComponent<PedestalPuzzle>();
		GameObject fader = Scene.Object("Fader");
		fader.AddComponent<GUITexture>();
		puzzle.endLevelThree = fader.AddComponent<EndLevelThree>();
		puzzle.endLevelThree.cameraFade = fader.AddComponent<CameraFade>();
		puzzle.auPuzzleComplete = fader.AddComponent<AudioRandomizer>();
		puzzle.auPuzzleComplete.cycleAutomaticly = false;
		puzzle.auPuzzleComplete.sources = new[] { Scene.Sound(fader) };
		// Pedestal1 is blue but holds the red stone, so the first frame logs it as incorrect. The
		// stone is seated with identity local rotation and its collider switched off.
		Engine.Frame();
		Assert.Same(red, pedestals[1].GetCurrentStone());
		Assert.Contains("Pedestal1 has INCORRECT stone", Debug.messages);
		Assert.Equal(Quaternion.identity, red.transform.localRotation);
		Assert.False(red.collider.enabled);

		Assert.False(pedestals[0].CanBeTouched());
		Assert.True(pedestals[1].CanBeTouched());
		// Only the pedestal that holds a stone can be touched. Touching it moves the stone into
		// the player's hand and empties the pedestal.
		pedestals[1].Touch();
		Assert.Same(red, game.GetPlayerControl().GetItem());
		Assert.Null(pedestals[1].GetCurrentStone());
		Assert.True(pedestals[0].CanBeUsedWith(red));
		pedestals[0].UsedWith(red);
		Assert.True(pedestals[0].HasCorrectStone());
		// With pedestal1 still empty, the puzzle reports itself not correct and plays no
		// completion sound.
		Assert.Contains("**** pedestal puzzle is NOT correct", Debug.messages);
		Assert.False(puzzle.auPuzzleComplete.sources[0].isPlaying);

		// The last matching stone completes the puzzle: the sound starts at once, and NewCredits
		// is loaded between 1.9 s and 2.1 s later.
		pedestals[1].UsedWith(blue);
		Assert.True(puzzle.auPuzzleComplete.sources[0].isPlaying);
		Engine.Run(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("NewCredits", Application.loadedLevelName);
	}
}
