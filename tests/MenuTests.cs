/*
 * Checks the title-side screens by building each object in code, driving simulated time and clicks
 * through Engine, and asserting on what gets drawn, the loaded level name and the shared settings.
 * The static helpers assemble a fader, a trailer and a right-click menu whose pictures carry only
 * a name, so Textures can tell which picture is up by that name. Every test starts from Scene.New,
 * which resets Engine and fixes a 1024 x 576 screen at 60 frames per second; the click coordinates
 * and second counts below rest on that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	static Texture Picture (string name) {
		return new Texture2D { name = name };
	}

	/// <summary>
	/// Places the fader at viewport centre (0.5, 0.5) with the GUITexture it draws through; with
	/// the default fadeTime of 1, a fade has ended by the 1.1 s the tests run after starting one.
	/// </summary>
	static CameraFade Fade (float fadeTime = 1) {
		GameObject go = Scene.Object("Fader", null, new Vector3(0.5f, 0.5f, 0));
		go.AddComponent<GUITexture>();
		CameraFade fade = go.AddComponent<CameraFade>();
		fade.fadeTime = fadeTime;
		return fade;
	}

	static TrailerController Trailer () {
		TrailerController trailer = Scene.Object("Trailer", null, new Vector3(0.5f, 0.5f, 1)).AddComponent<TrailerController>();
		trailer.cameraFader = Fade();
		trailer.controlsDanish = Picture("styring");
		trailer.controlsEnglish = Picture("controls");
		trailer.transparentButtonOverlay = Picture("overlay");
		trailer.guiFadeTime = 0.5f;
		trailer.trailerLength = 2;
		return trailer;
	}

	static RightClickMenu Menu () {
		RightClickMenu menu = Scene.Add<RightClickMenu>("Menu");
		menu.cameraFader = Fade();
		menu.controlsDanish = Picture("styring");
		menu.controlsEnglish = Picture("controls");
		menu.credits = Picture("om");
		menu.creditsEnglish = Picture("about");
		menu.transparentButtonOverlay = Picture("overlay");
		menu.menuWidth = 300; menu.menuHeight = 400; menu.buttonHeight = 50; menu.padding = 10;
		menu.guiFadeTime = 0.25f;
		return menu;
	}

	/// <summary>
	/// Labels of everything drawn that is not a button, which are the pictures on screen;
	/// Scene.Buttons gives the other half of the list.
	/// </summary>
	static string[] Textures () {
		return Engine.drawn.Where(d => !d.button).Select(d => d.label).ToArray();
	}

	[Fact]
	public void SettingsLastThroughALevelLoad () {
		Scene.New();
		// GetInstance must return the same object after the level load below, and a GameObject
		// named "_IxlerixData" must exist; the language and sound set here are what the trailer
		// and menu read afterwards.
		IxlerixData data = IxlerixData.GetInstance();
		data.currentLanguage = IxlerixData.Language.english;
		data.sound = false;
		Application.LoadLevel("Trailer");
		Engine.Frame();
		Assert.Same(data, IxlerixData.GetInstance());
		Assert.NotNull(GameObject.Find("_IxlerixData"));

		// Volume is reset to 1 before each part, so a 0 afterwards shows that sound = false was
		// applied and not left over.
		AudioListener.volume = 1;
		Trailer();
		// A left click near the middle of the screen skips the trailer; 1.1 s later the English
		// controls picture must be up, because English was chosen above.
		Engine.Click(500, 300);
		Engine.Run(1.1f);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("controls", Textures());

		AudioListener.volume = 1;
		Scene.Game();
		Menu();
		Engine.Frame();
		Assert.Equal(0, AudioListener.volume);
		// Button 1 is the right mouse button in Unity's numbering; with sound off, the menu must
		// offer "sound on" in English.
		Engine.Click(10, 10, 1);
		Assert.Contains("sound on", Scene.Buttons());
	}

	[Fact]
	public void TrailerShowsTheControlsThenLoadsLevelOne () {
		Scene.New();
		Trailer();
		// With trailerLength 2, nothing is drawn through 4.9 s, and by 5.1 s the Danish controls
		// picture is up, since no language was chosen in this scene.
		Engine.Run(4.9f);
		Assert.Empty(Engine.drawn);
		Engine.Run(0.2f);
		Assert.Contains("styring", Textures());

		Scene.New();
		TrailerController trailer = Trailer();
		Engine.Frame();
		Engine.Click(500, 300);
		Assert.True(trailer.skip);
		// Skipping alone loads nothing; the level changes only after the overlay is pressed and
		// the 1 s camera fade has run.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.6f);
		Assert.Equal(1, trailer.alpha, 1);
		Scene.Press("overlay");
		Engine.Run(1.1f);
		Assert.Equal("Level1", Application.loadedLevelName);

		Scene.New();
		GameController game = Scene.Level();
		game.Player.transform.position = new Vector3(-30, 0, 8);
		TrailerMovement movement = Scene.Add<TrailerMovement>("Trailer camera");
		movement.lookAt = Scene.Object("Pivot").transform;
		movement.directionLeft = new Vector3(-1, 0, 0);
		movement.directionRight = new Vector3(1, 0, 0);
		Animation run = Scene.Add<Animation>("Runner");
		run.clip = Scene.Clip(run, "run", 1);
		run.gameObject.AddComponent<TrailerAnimationSetup>().initAniSpeedFactor = 2;
		Engine.Run(3);
		Assert.True(movement.lookAt.forward.x < -0.99f);
		Assert.True(run.IsPlaying("run"));
		Assert.Equal(2, run["run"].speed);
	}

	[Fact]
	public void RightClickMenuLocksControlAndOffersItsScreens () {
		Scene.New();
		GameController game = Scene.Game();
		Menu();
		Engine.Frame();
		// While another owner holds the lock, a right click opens no menu; the lock is released
		// with the same key.
		game.LockPlayerControl("other");
		Engine.Click(10, 10, 1);
		Assert.Empty(Scene.Buttons());
		game.UnlockPlayerControl("other");

		Engine.Click(10, 10, 1);
		// Opening the menu takes player control at once, but the buttons come only after the 0.25
		// s GUI fade, hence the 0.3 s run.
		Assert.False(game.playerInControl);
		Engine.Run(0.3f);
		Assert.Equal(new[] { "spil videre", "lyd fra", "instruktioner", "om ixlerix", "fuld skærm", "forlad spil" }, Scene.Buttons());
		Scene.Press("lyd fra");
		Assert.False(IxlerixData.GetInstance().sound);
		Assert.Equal(0, AudioListener.volume);
		Scene.Press("fuld skærm");
		Assert.True(Screen.fullScreen);
		Scene.Press("instruktioner");
		Engine.Run(0.6f);
		Assert.Contains("styring", Textures());
		Scene.Press("overlay");
		Engine.Run(0.6f);
		Scene.Press("om ixlerix");
		Engine.Run(0.6f);
		Assert.Contains("om", Textures());
		Scene.Press("overlay");
		Engine.Run(0.6f);
		Scene.Press("spil videre");
		Assert.True(game.playerInControl);
		Assert.Empty(Scene.Buttons());

		Engine.Click(10, 10, 1);
		Engine.Run(0.3f);
		Scene.Press("forlad spil");
		Engine.Run(1.1f);
		Assert.Equal("StartScene", Application.loadedLevelName);
	}

	[Fact]
	public void CameraFadeFadesInOutAndWhitesOut () {
		Scene.New();
		CameraFade fade = Fade();
		GUITexture gt = fade.GetComponent<GUITexture>();
		Engine.Frame();
		// One frame after creation the fader is half transparent and sound is muted; 0.5 s later
		// alpha is about 0.25, and by 1.1 s the texture is off and volume is back to 1. Precision
		// 1 compares to one decimal place.
		Assert.Equal(0.5f, gt.color.a, 1);
		Assert.Equal(0, AudioListener.volume, 1);
		Engine.Run(0.5f);
		Assert.Equal(0.25f, gt.color.a, 1);
		Engine.Run(0.6f);
		Assert.False(gt.enabled);
		Assert.Equal(1, AudioListener.volume);

		fade.FadeOut();
		Engine.Run(0.5f);
		Assert.True(gt.enabled);
		Assert.Equal(0.5f, gt.color.a, 1);
		Assert.Equal(1, gt.color.r);
		Engine.Run(0.6f);
		Assert.Equal(0, AudioListener.volume);

		fade.FadeToNextLevel();
		Engine.Run(1.1f);
		Assert.Equal("Level1", Application.loadedLevelName);

		Scene.New();
		fade = Fade();
		fade.whiteOut = Picture("white");
		GameObject black = Scene.Object("Black");
		fade.blackEnd = black.AddComponent<GUITexture>();
		black.active = false;
		Engine.Run(1.1f);
		fade.WhiteOut("Next");
		// Timeline from WhiteOut: at 1 s the white picture is half faded in; at 3 s the black end
		// is active and half visible, with no level loaded yet; at 4.1 s the level "Next" is
		// loaded.
		Engine.Run(1);
		Assert.Equal("white", fade.GetComponent<GUITexture>().texture.name);
		Assert.Equal(0.5f, fade.GetComponent<GUITexture>().color.a, 1);
		Engine.Run(2);
		Assert.True(black.active);
		Assert.Equal(0.5f, fade.blackEnd.color.a, 1);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(1.1f);
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsRunFromTheirClipsEvents () {
		Scene.New();
		CreditsController credits = Scene.Add<CreditsController>("Credits");
		credits.transitionDuration = 1;
		Animation clip = credits.gameObject.AddComponent<Animation>();
		clip.clip = Scene.Clip(clip, "credits", 10);
		clip.clip.AddEvent(new AnimationEvent { time = 1, functionName = "DoTransition" });
		clip.clip.AddEvent(new AnimationEvent { time = 3, functionName = "DoTransition" });
		clip.clip.AddEvent(new AnimationEvent { time = 5, functionName = "DoPlayerDrop" });

		Camera cam = Scene.Add<Camera>("Camera");
		cam.gameObject.AddComponent<SplineController>();
		CreditCamera flight = cam.gameObject.AddComponent<CreditCamera>();
		flight.transitionTime = 1; flight.lookAtTime = 1; flight.distance = 5; flight.current = 1;
		// current = 1 selects the second name, at (10, 0, 0); with distance 5, the camera must
		// stand at (10, 0, 5) by 1.5 s.
		flight.names = new[] { Scene.Object("Name0").transform, Scene.Object("Name1", null, new Vector3(10, 0, 0)).transform };

		DynamicCreditsTexture texture = Scene.Add<DynamicCreditsTexture>("Names");
		Scene.Material(texture.gameObject.AddComponent<MeshRenderer>());
		texture.creditslist = new[] { new Texture2D { name = "first" }, new Texture2D { name = "second" }, new Texture2D { name = "third" } };
		texture.ring = Scene.Object("Ring");
		texture.rotation = new Vector3(0, 1, 0);
		CreditSkyboxRotation sky = Scene.Add<CreditSkyboxRotation>("Sky");
		sky.rotation = new Vector3(0, 10, 0);
		sky.transitionMultiplier = 3;
		CreditStarSystem stars = Scene.Add<CreditStarSystem>("Stars");
		stars.particleEmitter.emit = false;
		stars.particleEmitter.minEnergy = stars.particleEmitter.maxEnergy = 100;
		stars.numberOfStars = 20; stars.startDistance = 50;

		SunboyCreditBehavior sunboy = Scene.Add<SunboyCreditBehavior>("Sunboy");
		credits.sunboyNess = sunboy;
		sunboy.gameObject.AddComponent<SplineController>();
		sunboy.cameraSplineController = cam.GetComponent<SplineController>();
		sunboy.cameraFade = Fade();
		Animation dance = sunboy.gameObject.AddComponent<Animation>();
		Scene.Clip(dance, "fallen", 2);
		Scene.Clip(dance, "turtle_dance", 5).AddEvent(new AnimationEvent { time = 1, functionName = "DoMoonwalk" });
		Scene.Clip(dance, "slide_dance", 3);

		// The clip events above set the timeline: at 1.5 s the first transition runs with "first"
		// as blend texture; by 3.5 s "second" is the main texture; at 5.5 s, after the drop,
		// "fallen" plays; at 7.5 s "slide_dance" plays; and StartScene loads 1.6 s later.
		Engine.Run(1.5f);
		Assert.True(credits.IsInTransition());
		Assert.Equal(new Vector3(10, 0, 5), cam.transform.position);
		Assert.Equal("first", texture.renderer.material.GetTexture("_BlendTex").name);
		Assert.True(texture.ring.transform.rotation.y < 0);
		Assert.InRange(Mathf.Repeat(sky.transform.rotation.eulerAngles.y + 180, 360) - 180, -6, -3);
		Assert.All(stars.particleEmitter.particles, p => Assert.Equal(50, p.position.magnitude, 2));
		Engine.Run(2);
		Assert.Equal("second", texture.renderer.material.GetTexture("_MainTex").name);
		Engine.Run(2);
		Assert.True(dance.IsPlaying("fallen"));
		Engine.Run(2);
		Assert.True(dance.IsPlaying("slide_dance"));
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(1.6f);
		Assert.Equal("StartScene", Application.loadedLevelName);

		Scene.New();
		sunboy = Scene.Add<SunboyCreditBehavior>("Sunboy");
		sunboy.cameraFade = Fade();
		// A click anywhere during the credits skips to StartScene once the 1 s fade has run.
		Engine.Click(100, 100);
		Engine.Run(1.1f);
		Assert.Equal("StartScene", Application.loadedLevelName);
	}
}
