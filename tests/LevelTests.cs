/*
 * Tests for level scripts. The player's entry flight and the scenery that changes with past and
 * future time are checked, along with transition and random sounds. A scene is built through the
 * Scene helpers, time is moved with Engine.Frame, Engine.Run and game.DoTransition, and positions,
 * activity, material floats and audio state are compared at fixed times. Each test starts from
 * Scene.New.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// Makes a root object with one child per point, in order, to serve as a spline path.
	/// </summary>
	static GameObject Path (string name, params Vector3[] points) {
		GameObject root = Scene.Object(name);
		foreach (Vector3 p in points) Scene.Object("Point", root.transform, p);
		return root;
	}

	[Fact]
	public void EntryFliesThePlayerInWithTheButterfly () {
		Scene.New();
		GameController game = Scene.Level();
		game.Player.AddComponent<SplineController>();
		Animation model = game.Player.GetComponentInChildren<Animation>();
		GameObject butterfly = Scene.Object("Butterfly");
		butterfly.AddComponent<SplineController>();
		Animation wings = butterfly.AddComponent<Animation>();
		wings.clip = Scene.Clip(wings, "flap", 0.5f);
		EntryButterfly entry = Scene.Add<EntryButterfly>("Entry");
		entry.playerStartPosition = Scene.Object("Start", null, new Vector3(-5, 3, 0)).transform;
		entry.playerEntrySpline = Path("EntryPath", new Vector3(-5, 3, 0), new Vector3(-2, 1, 0), new Vector3(1, 0, 0));
		entry.butterflyExitSpline = Path("ExitPath", new Vector3(5, 5, 5));
		entry.butterflyObject = butterfly;
		// The first frame puts the player at the start and takes away control. The butterfly is
		// held at the hand grab point, the model plays "flying" and the wings loop.
		Engine.Frame();
		Assert.Equal(new Vector3(-5, 3, 0), game.Player.transform.position);
		Assert.False(game.playerInControl);
		Assert.Same(game.GetPlayerControl().playerHandGrabPoint, butterfly.transform.parent);
		Assert.True(model.IsPlaying("flying"));
		Assert.Equal(WrapMode.Loop, wings["flap"].wrapMode);
		// The butterfly is parented to the hand, so it must share the player's position while the
		// spline reaches its middle point at 1.5 s.
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(-2, 1, 0), game.Player.transform.position);
		Assert.Equal(game.Player.transform.position, butterfly.transform.position);
		// By 3.1 s the spline has ended: the player is at its last point and back in control,
		// idling. The butterfly has been released.
		Engine.Run(1.6f);
		Assert.Equal(new Vector3(1, 0, 0), game.Player.transform.position);
		Assert.True(game.playerInControl);
		Assert.True(model.IsPlaying("idle1"));
		Assert.Null(butterfly.transform.parent);
		Engine.Run(2.7f);
		Assert.True(butterfly.transform.position.x > 4);
		Assert.True(butterfly);
		// The butterfly flies its exit path toward (5,5,5) and is still alive at 5.8 s. By 6.2 s
		// it has been destroyed and converts to false.
		Engine.Run(0.4f);
		Assert.False(butterfly);
	}

	[Fact]
	public void SceneryFollowsTheTime () {
		Scene.New();
		GameController game = Scene.Game();
		TimedDisable futureOnly = Scene.Add<TimedDisable>("FutureOnly");
		futureOnly.activeState = TimedDisable.TimeState.Future;
		TimeSwitch timeSwitch = Scene.Add<TimeSwitch>("Switch");
		timeSwitch.pastObject = Scene.Object("PastThing");
		timeSwitch.futureObject = Scene.Object("FutureThing");
		DynamicAlpha alpha = Scene.Object("Alpha").AddComponent<DynamicAlpha>();
		Material alphaMat = Scene.Material(alpha.gameObject.AddComponent<MeshRenderer>(), "_Alpha");
		DynamicBouncyScale bouncy = Scene.Add<DynamicBouncyScale>("Bouncy");
		Transform leaf = Scene.Object("Leaf", bouncy.transform).transform;
		DynamicColor color = Scene.Add<DynamicColor>("Color");
		color.gameObject.AddComponent<MeshRenderer>();
		color.past = Color.red; color.future = Color.blue;
		DynamicGlowDisable glow = Scene.Add<DynamicGlowDisable>("Glow");
		Material glowMat = Scene.Material(glow.gameObject.AddComponent<MeshRenderer>(), "_GlowIntensity");
		DynamicPulse pulse = Scene.Add<DynamicPulse>("Pulse");
		Material pulseMat = Scene.Material(pulse.gameObject.AddComponent<MeshRenderer>(), "_GlowIntensity");
		pulse.enabledTimeState = DynamicPulse.EnableTimeState.Past;
		pulseMat.SetFloat("_GlowIntensity", 8);
		DynamicScale scale = Scene.Add<DynamicScale>("Scale");
		scale.past = 1; scale.future = 3;
		DynamicScale2 scale2 = Scene.Add<DynamicScale2>("Scale2");
		scale2.otherScale = new Vector3(2, 2, 2);
		DynamicTexture texture = Scene.Add<DynamicTexture>("Texture");
		Material textureMat = Scene.Material(texture.gameObject.AddComponent<MeshRenderer>(), "_BlendFactor");
		DynamicTransform pose = Scene.Add<DynamicTransform>("Pose");
		pose.other = Scene.Object("Other", null, new Vector3(0, 4, 0)).transform;
		pose.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		DynamicTranslation move = Scene.Add<DynamicTranslation>("Move");
		move.translation = new Vector3(0, 2, 0);
		LightRotation turn = Scene.Add<LightRotation>("Light");
		turn.rotationChange = new Vector3(0, 90, 0);
		SkyboxRotation sky = Scene.Add<SkyboxRotation>("Sky");
		sky.rotation = new Vector3(0, 10, 0); sky.transitionMultiplier = 3;
		StarSystem stars = Scene.Add<StarSystem>("Stars");
		stars.particleEmitter.emit = false;
		stars.numberOfStars = 5; stars.startDistance = 20;
		Plant plant = Scene.Add<Plant>("Plant");
		plant.idleName = "idle"; plant.glowIntensity = 4;
		Scene.Clip(plant.gameObject.AddComponent<Animation>(), "idle", 1);
		Material plantMat = Scene.Material(plant.gameObject.AddComponent<MeshRenderer>(), "_GlowIntensity");
		Pedestal pedestal = Scene.Add<Pedestal>("Pedestal");

		Engine.Frame();
		Assert.False(bouncy.gameObject.active);
		Assert.Equal(4, plantMat.GetFloat("_GlowIntensity"));
		Assert.Equal(20, stars.particleEmitter.particles[0].position.magnitude, 2);
		// The pulse runs only in the past, yet its glow drops below 8 on the first frame. That
		// decayed value must then stay frozen through the transition.
		float decayed = pulseMat.GetFloat("_GlowIntensity");
		Assert.True(decayed < 8);
		game.DoTransition();
		Engine.Run(0.5f);
		// Mid-transition, past-only and future-only objects are both active, and the bouncy leaf
		// is about half grown.
		Assert.True(futureOnly.gameObject.active && timeSwitch.pastObject.active && timeSwitch.futureObject.active && glow.gameObject.active);
		Assert.InRange(leaf.localScale.x, 0.4f, 0.6f);
		Assert.InRange(glowMat.GetFloat("_GlowIntensity"), 0.9f, 1);
		Assert.Equal(decayed, pulseMat.GetFloat("_GlowIntensity"));
		Engine.Run(0.6f);
		// After the full transition to the past, future-only objects are off, and the pedestal is
		// hidden too. Every blend has reached its past end value.
		Assert.False(futureOnly.gameObject.active || timeSwitch.futureObject.active || pedestal.gameObject.active);
		Assert.True(timeSwitch.pastObject.active && glow.gameObject.active);
		Assert.Equal(0, alphaMat.GetFloat("_Alpha"));
		Assert.Equal(0, plantMat.GetFloat("_GlowIntensity"));
		Assert.Equal(Vector3.one, leaf.localScale);
		Assert.Equal(Color.red.r, color.renderer.material.color.r);
		Assert.Equal(1, glowMat.GetFloat("_Alpha"));
		Assert.Equal(Vector3.one, scale.transform.localScale);
		Assert.Equal(new Vector3(2, 2, 2), scale2.transform.localScale);
		Assert.Equal(1, textureMat.GetFloat("_BlendFactor"));
		Assert.False(texture.enabled);
		Assert.Equal(new Vector3(0, 4, 0), pose.transform.position);
		Assert.Equal(new Vector3(0, 2, 0), move.transform.position);
		Assert.Equal(90, turn.transform.rotation.eulerAngles.y, 1);
		// The skybox turns rotation.y × transitionMultiplier = 10 × 3 = 30 degrees backward.
		// Adding 180, wrapping into 0..360 and subtracting 180 turns a reading of 330 into -30.
		Assert.InRange(Mathf.Repeat(sky.transform.rotation.eulerAngles.y + 180, 360) - 180, -31, -28);
		Engine.Run(0.5f);
		// Once the past is reached, the pulse resumes and its glow rises above the frozen value.
		Assert.True(pulseMat.GetFloat("_GlowIntensity") > decayed);
		// Going back to the future reverses the blends: the leaf shrinks to zero, the scale
		// returns to 3 and the plant glow to 4.
		game.DoTransition();
		Engine.Run(1.1f);
		Assert.True(futureOnly.gameObject.active && pedestal.gameObject.active);
		Assert.False(timeSwitch.pastObject.active || glow.gameObject.active);
		Assert.Equal(Vector3.zero, leaf.localScale);
		Assert.Equal(3, scale.transform.localScale.x, 3);
		Assert.Equal(4, plantMat.GetFloat("_GlowIntensity"));
	}

	[Fact]
	public void SoundsPlayForTransitionsAndAtRandom () {
		Scene.New();
		GameController game = Scene.Game(5);
		TransitionSoundController sounds = Scene.Add<TransitionSoundController>("Sounds");
		AudioSource toPast = Scene.Sound(sounds.gameObject, 10);
		AudioSource past = Scene.Sound(sounds.gameObject);
		sounds.toPastSources = new[] { toPast };
		sounds.startPastSources = new[] { past };
		// The future arrays are empty. The log check below proves that a transition with no
		// sources to play logs no error.
		sounds.toFutureSources = sounds.startFutureSources = new AudioSource[0];
		AudioRandomizer random = Scene.Add<AudioRandomizer>("Random");
		random.sources = new[] { Scene.Sound(random.gameObject, 0.05f), Scene.Sound(random.gameObject, 0.05f), Scene.Sound(random.gameObject, 0.05f) };
		random.minDelay = 0.5f; random.maxDelay = 1; random.minPitch = 0.5f; random.maxPitch = 2;
		random.maxIndexStep = 3;
		Engine.Frame();
		game.DoTransition();
		// The to-past sound starts as soon as the transition begins, and the past sound starts
		// once the 5.1 s wait has let the transition finish.
		Assert.True(toPast.isPlaying);
		Assert.Equal(2, toPast.pitch);
		Engine.Run(5.1f);
		Assert.True(past.isPlaying);
		game.DoTransition();
		Engine.Run(5.1f);
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error"));
		int plays = 0;
		// Over 300 frames, the test counts frames in which a source plays at a pitch other than 1,
		// meaning a play started by the randomizer. It expects between 5 and 20 such frames.
		for (int i = 0; i < 300; i++) {
			Engine.Frame();
			foreach (AudioSource s in random.sources) if (s.isPlaying && s.pitch != 1) plays++;
		}
		Assert.InRange(plays, 5, 20);
		Assert.All(random.sources, s => Assert.InRange(s.pitch, 0.5f, 2));
		// With automatic cycling off, PlayAudio started by hand must still make one source play on
		// the next frame.
		random.cycleAutomaticly = false;
		Engine.Run(2);
		random.PlayAudio();
		Engine.Frame();
		Assert.Contains(random.sources, s => s.isPlaying);
	}
}
