/*
 * Tests for effect, movement and helper scripts. Each test rebuilds a scene through the Scene
 * helpers, moves time forward with Engine.Frame or Engine.Run, and then reads the state that the
 * stubs recorded: blit calls, particle lists, material floats and debug messages. Pathfinding, the
 * animation helpers and the credit easings are also driven this way. Every test starts with
 * Scene.New so that objects from earlier tests do not leak into its counts.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Ixlerix;
using Xunit;

public class EffectTests {

	/// <summary>
	/// Automatic emission is switched off and energy is set to 100, so exactly count particles
	/// exist and none expires during a test.
	/// </summary>
	static ParticleEmitter Emitter (string name, Vector3 position, int count) {
		ParticleEmitter emitter = Scene.Object(name, null, position).AddComponent<ParticleEmitter>();
		emitter.emit = false;
		emitter.minEnergy = emitter.maxEnergy = 100;
		emitter.Emit(count);
		return emitter;
	}

	[Fact]
	public void ReplacementGlowBlursAndComposites () {
		Scene.New();
		Camera cam = Scene.Add<Camera>("Main Camera");
		ReplacementGlow glow = cam.gameObject.AddComponent<ReplacementGlow>();
		glow.blurIterations = 2;
		// Graphics.blits keeps growing across frames, so it is cleared before the frame whose
		// blits are indexed. Each entry is read as that blit's argument list, with index 2 holding
		// the material.
		Graphics.blits.Clear();
		Engine.Frame();
		Camera effect = GameObject.Find("Effect Camera").camera;
		Assert.False(effect.enabled);
		Assert.Equal(CameraClearFlags.SolidColor, effect.clearFlags);
		Assert.Equal(512, effect.targetTexture.width);
		Assert.Same(glow.shaderReplacement, effect.replacementShader);
		Assert.Equal(5, Graphics.blits.Count);
		// The fifth blit is the composite: its material must carry the effect camera's texture as
		// _GlowTex, and the fourth blit must write into that same texture.
		Material composite = (Material)Graphics.blits[4][2];
		Assert.Same(effect.targetTexture, composite.GetTexture("_GlowTex"));
		Assert.Same(effect.targetTexture, Graphics.blits[3][1]);

		// With debugGlow on, the fifth blit copies the glow texture itself and passes no material.
		glow.debugGlow = true;
		Graphics.blits.Clear();
		Engine.Frame();
		Assert.Same(effect.targetTexture, Graphics.blits[4][0]);
		Assert.Null(Graphics.blits[4][2]);
	}

	[Fact]
	public void ParticlesAndLightsMove () {
		Scene.New();
		GameController game = Scene.Game();
		FireWorks fireworks = Scene.Add<FireWorks>("FireWorks");
		ParticleEmitter burst = Scene.Add<ParticleEmitter>("Burst", fireworks.transform);
		fireworks.numberOfParticle = 7;
		FlowerFirefly flowerFlies = Emitter("FlowerFlies", new Vector3(5, 0, 0), 4).gameObject.AddComponent<FlowerFirefly>();
		// The four particles were emitted while the object stood at x = 5. The object is then
		// moved to the origin, and the check after two seconds at speed 1 expects them all within
		// 4.5 of it.
		flowerFlies.transform.position = Vector3.zero;
		flowerFlies.speed = 1;
		flowerFlies.goTo = true;
		FireflyMovement firefly = Scene.Object("Firefly", null, new Vector3(3, 3, 3)).AddComponent<FireflyMovement>();
		firefly.gameObject.AddComponent<Light>().intensity = 5;
		firefly.speed = 2; firefly.turnigSpeed = 1;
		LightControl drift = Scene.Add<LightControl>("Drift");
		drift.target = Scene.Object("Target", null, new Vector3(0, 10, 0)).transform;
		drift.speed = 5; drift.size = 1;
		TransitionSunglow sunglow = Scene.Add<TransitionSunglow>("Sunglow");
		sunglow.gameObject.AddComponent<ParticleEmitter>();
		NewFireFlies swarm = Scene.Add<NewFireFlies>("Swarm");
		swarm.particleEmitter.minEnergy = swarm.particleEmitter.maxEnergy = 100;
		swarm.numberOfFireflies = 5; swarm.speed = 1; swarm.spawnSize = 1; swarm.turnigSpeed = 5;
		swarm.followPosition = Scene.Object("Follow", null, new Vector3(0, 0, 10)).transform;
		Engine.Frame();
		Assert.False(burst.emit);
		Assert.Equal(60, sunglow.particleEmitter.particleCount);
		// The firefly starts at (3,3,3), about 5.2 from the origin. It must be within 0.1 of the
		// origin after one frame, which a frame of movement at speed 2 could not cover.
		Assert.True(firefly.transform.position.magnitude < 0.1f);
		// Setting start is a one-shot request. The next frame emits exactly numberOfParticle
		// particles (7) from the child emitter and clears the flag.
		fireworks.start = true;
		Engine.Frame();
		Assert.Equal(7, burst.particleCount);
		Assert.False(fireworks.start);

		Engine.Run(2);
		Assert.Equal(4, flowerFlies.particleEmitter.particleCount);
		Assert.All(flowerFlies.particleEmitter.particles, p => Assert.True(p.position.magnitude < 4.5f));
		Vector3 before = firefly.transform.position;
		Engine.Frame();
		// One frame at speed 2 moves the firefly 2 × 1/60 ≈ 0.0333, which pins the frame step at
		// 1/60 s.
		Assert.Equal(2 / 60f, (firefly.transform.position - before).magnitude, 4);
		Assert.InRange(firefly.light.intensity, 0, 4);
		Assert.InRange((drift.transform.position - new Vector3(0, 12, 0)).magnitude, 0, 1.5f);
		// The swarm follows a target at (0,0,10), so every particle must have moved forward along
		// z while staying on the x = 0 line.
		Assert.All(swarm.particleEmitter.particles, p => Assert.True(p.position.z > 2 && Mathf.Abs(p.position.x) < 0.01f));
		// After a time transition and 1.5 s, the swarm has stopped seeking its target and the
		// sunglow object is gone; a destroyed object converts to false.
		game.DoTransition();
		Engine.Run(1.5f);
		Assert.False(swarm.goTo);
		Assert.False(sunglow);
	}

	[Fact]
	public void PlayerPulseRampsUpAndBackAndRefusesBadPulses () {
		Scene.New();
		PlayerPulse pulse = Scene.Add<PlayerPulse>("Pulse");
		// Scene.Material returns the material behind the renderer, so the glow value the script
		// writes can be read back from it.
		Material glow = Scene.Material(pulse.gameObject.AddComponent<SkinnedMeshRenderer>(), "_GlowIntensity");
		pulse.effectedObjects = new[] { pulse.gameObject };
		Engine.Frame();
		Assert.Equal(0.4f, glow.GetFloat("_GlowIntensity"), 3);
		// These first two pulses carry out-of-range values. Each must be refused with one "Error:
		// Glow level" message, and the count is taken before the later calls.
		pulse.DoPulse(0.2f, 1);
		pulse.DoPulse(1, 0.01f);
		Assert.Equal(2, Debug.messages.Count(m => m.StartsWith("Error: Glow level")));
		pulse.DoPulse(1, 2);
		pulse.DoPulse(3, 100);
		// The accepted pulses must lift the glow to about 2 by 0.4 s and bring it back to the 0.4
		// resting level by 0.8 s. It must still be at that level, to three decimals, 0.2 s later.
		Engine.Run(0.4f);
		Assert.Equal(2, glow.GetFloat("_GlowIntensity"), 1);
		Engine.Run(0.4f);
		Assert.Equal(0.4f, glow.GetFloat("_GlowIntensity"), 1);
		Engine.Run(0.2f);
		Assert.Equal(0.4f, glow.GetFloat("_GlowIntensity"), 3);
	}

	[Fact]
	public void PathfindingAnswersOnTheGrid () {
		Scene.New();
		Scene.Level();
		BoxCollider rock = Scene.Add<BoxCollider>("Rock");
		rock.center = new Vector3(3.5f, 1, 3.5f);
		Engine.Frame();
		// Scene.Level builds a grid with 1-unit nodes. The rock's box centred at (3.5,1,3.5)
		// blocks the node holding (3.5,0,3.5) but not the one at (1,0,1).
		Assert.Equal(1, Pathfinding.GetGridNodeSize());
		Assert.True(Pathfinding.IsPositionWalkable(new Vector3(1, 0, 1)));
		Assert.False(Pathfinding.IsPositionWalkable(new Vector3(3.5f, 0, 3.5f)));
		Assert.Equal(new Vector3(1, 0, 1), Pathfinding.FindWalkablePosition(new Vector3(1, 0, 1)));
		// A blocked point is moved to the nearest walkable node centre, one node diagonally from
		// (3.5,3.5) to (2.5,2.5). A point that is already walkable is returned unchanged.
		Assert.Equal(new Vector3(2.5f, 0, 2.5f), Pathfinding.FindWalkablePosition(new Vector3(3.5f, 0, 3.5f)));
		// Within radius 2 of (3.5,0,3.5), the walkable spot nearest to (3.5,0,-5) lies 2 units
		// straight toward it, at (3.5,0,1.5).
		Assert.Equal(new Vector3(3.5f, 0, 1.5f), Pathfinding.FindWalkablePositionInRadiusOfLocation(new Vector3(3.5f, 0, 3.5f), 2, new Vector3(3.5f, 0, -5), 8));
		Assert.True(Pathfinding.CanWalkTo(Vector3.zero, new Vector3(3.5f, 0, 3.5f)));
		// A point outside the grid is neither walkable nor reachable, and a search from it gives
		// Pathfinding.invalidPosition.
		Assert.False(Pathfinding.CanWalkTo(Vector3.zero, new Vector3(30, 0, 0)));
		Assert.False(Pathfinding.IsPositionWalkable(new Vector3(30, 0, 0)));
		Assert.Equal(Pathfinding.invalidPosition, Pathfinding.FindWalkablePosition(new Vector3(30, 0, 0)));

		rock.center = new Vector3(1.5f, 1, 1.5f);
		// Moving the rock changes nothing until the grid is recalculated, after which the blocked
		// and free nodes swap.
		Pathfinding.RecalculatePathfinding();
		Assert.False(Pathfinding.IsPositionWalkable(new Vector3(1, 0, 1)));
		Assert.True(Pathfinding.IsPositionWalkable(new Vector3(3.5f, 0, 3.5f)));
	}

	[Fact]
	public void AnimationHelpersScaleAndWait () {
		Scene.New();
		GameController game = Scene.Game(4);
		Animation clips = Scene.Add<Animation>("Clips");
		Scene.Clip(clips, "open", 2);
		GUIIxleRix host = clips.gameObject.AddComponent<GUIIxleRix>();
		// Passing true plays the state backward from its end, with negative speed and normalized
		// time 1. ScaleAnimationState with false starts it forward from 0.
		Animations.TransitionScaleState(clips, "open", true);
		Assert.Equal(-0.5f, clips["open"].speed);
		Assert.Equal(1, clips["open"].normalizedTime);
		Animations.ScaleAnimationState(clips, "open", 1, false);
		Assert.Equal(2, clips["open"].speed);
		Assert.Equal(0, clips["open"].normalizedTime);

		float[] done = new float[3];
		host.StartCoroutine(Wait(host, Animations.PlayAnimationAndWait(clips, "open", 0.5f, true), done, 0));
		Engine.Run(0.6f);
		Assert.Equal(0.5f, done[0], 1);
		clips.Play("open");
		clips["open"].speed = 1;
		// The clip is 2 long and plays at speed 1 from about t = 0.6. Its halfway point therefore
		// comes at 0.6 + 1 = 1.6 s and its end at 0.6 + 2 = 2.6 s.
		host.StartCoroutine(Wait(host, Animations.WaitForAnimationRatio(clips, "open", 0.5f), done, 1));
		host.StartCoroutine(Wait(host, Animations.WaitForAnimationEnd(clips, "open"), done, 2));
		Engine.Run(2.1f);
		Assert.Equal(1.6f, done[1], 1);
		Assert.Equal(2.6f, done[2], 1);
	}

	/// <summary>
	/// Waits on the helper as a nested coroutine, then records the time at which it finished into
	/// done[index].
	/// </summary>
	static IEnumerator Wait (MonoBehaviour host, IEnumerator helper, float[] done, int index) {
		yield return host.StartCoroutine(helper);
		done[index] = Time.time;
	}

	[Fact]
	public void CreditsEasingsRunFromStartToEnd () {
		Scene.New();
		CreditsController credits = Scene.Add<CreditsController>("Credits");
		Engine.Frame();
		// Once the first frame has run, every easing must give alpha 1.
		foreach (CreditsController.Easing easing in System.Enum.GetValues(typeof(CreditsController.Easing)))
			Assert.Equal(1, credits.GetTransitionAlpha(easing), 3);
		credits.transitionDuration = 1;
		credits.DoTransition();
		Engine.Run(0.5f);
		// At half of a 1 s transition, Hermite gives about 0.5, and Sinerp is ahead of Coserp.
		Assert.Equal(0.5f, credits.GetTransitionAlpha(CreditsController.Easing.Hermite), 1);
		Assert.True(credits.GetTransitionAlpha(CreditsController.Easing.Sinerp) > credits.GetTransitionAlpha(CreditsController.Easing.Coserp));
		Engine.Run(0.6f);
		foreach (CreditsController.Easing easing in System.Enum.GetValues(typeof(CreditsController.Easing)))
			Assert.Equal(0, credits.GetTransitionAlpha(easing), 3);
	}
}
