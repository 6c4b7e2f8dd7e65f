/*
 * Checks touchable objects and the following camera. The first test touches five kinds of object
 * in one frame and samples them at 0.5 s steps, so each one's move out and back is timed against
 * the same 1 s clips. The second places the player and a pivot, then checks the camera's position
 * and view in follow mode, and in look-at mode with and without smoothing.
 */
using UnityEngine;
using Xunit;

public class TouchTests {

	[Fact]
	public void TouchablesPlayTheirMoves () {
		Scene.New();
		GameController game = Scene.Game();
		MrWobble wobble = Scene.Object("Wobble").AddComponent<MrWobble>();
		Animation wobbleClips = wobble.gameObject.AddComponent<Animation>();
		Scene.Clip(wobbleClips, "wobble_idle", 1);
		Scene.Clip(wobbleClips, "wobble_interaction", 1);
		FunnyStone funny = Scene.Object("Funny", null, new Vector3(2, 0, 0)).AddComponent<FunnyStone>();
		funny.direction = FunnyStone.Direction.left;
		funny.bloom = Scene.Object("Bloom");
		funny.bloom.AddComponent<ParticleEmitter>().emit = false;
		ScaleStone scale = Scene.Add<ScaleStone>("Scale");
		scale.target = Scene.Object("Target", null, new Vector3(0, 2, 0)).transform;
		scale.target.localScale = new Vector3(3, 3, 3);
		StoneUpAndRotate lift = Scene.Add<StoneUpAndRotate>("Lift");
		lift.gameObject.AddComponent<Animation>();
		Plant plant = Scene.Add<Plant>("Plant");
		plant.idleName = "idle";
		Scene.Clip(plant.gameObject.AddComponent<Animation>(), "idle", 1);
		Scene.Clip(plant.animation, "shake", 1);
		PlantInteractionAnimation plantTouch = Scene.Add<PlantInteractionAnimation>("PlantTouch");
		plantTouch.plant = plant;
		plantTouch.animationName = "shake";
		Engine.Frame();

		Assert.True(wobbleClips.IsPlaying("wobble_idle"));
		Assert.True(funny.collider.isTrigger);
		// Direction left puts the interaction spot one unit left of the stone at (2, 0, 0), at (1,
		// 0, 0).
		Assert.Equal(new Vector3(1, 0, 0), funny.interactionLocation.position);
		Assert.True(funny.CanBeTouched() && scale.CanBeTouched() && lift.CanBeTouched() && plantTouch.CanBeTouched());
		wobble.Touch();
		funny.Touch();
		scale.Touch();
		lift.Touch();
		plantTouch.Touch();
		// One touch emits 10 bloom particles at once, while emit stays off.
		Assert.Equal(10, funny.bloom.particleEmitter.particleCount);
		Engine.Run(0.5f);
		Assert.True(wobbleClips.IsPlaying("wobble_interaction"));
		Assert.True(plant.animation.IsPlaying("shake"));
		// At 0.5 s the scale stone has taken the target's position (0, 2, 0) and scale 3; by 1.6 s
		// it is back at the origin at scale 1.
		Assert.Equal(new Vector3(0, 2, 0), scale.transform.position);
		Assert.Equal(new Vector3(3, 3, 3), scale.transform.localScale);
		Engine.Run(0.5f);
		// The lift stone is at y = 2 upside down by 1 s, and back at y = 0 upright by 2.1 s.
		Assert.Equal(2, lift.transform.position.y, 1);
		Assert.Equal(-1, lift.transform.up.y, 1);
		Engine.Run(0.6f);
		Assert.True(wobbleClips.IsPlaying("wobble_idle"));
		Assert.True(plant.animation.IsPlaying("idle"));
		Assert.Equal(Vector3.zero, scale.transform.position);
		Assert.Equal(Vector3.one, scale.transform.localScale);
		Engine.Run(0.5f);
		Assert.Equal(0, lift.transform.position.y, 1);
		Assert.Equal(1, lift.transform.up.y, 1);
	}

	[Fact]
	public void CameraFollowsThePivotAndLooksAt () {
		Scene.New();
		GameController game = Scene.Level();
		Camera cam = Camera.main;
		CameraMovement follow = cam.gameObject.AddComponent<CameraMovement>();
		follow.lookAt = Scene.Object("Pivot").transform;
		follow.leftPosition = Scene.Object("Left", null, new Vector3(-10, 0, 10)).transform;
		follow.rightPosition = Scene.Object("Right", null, new Vector3(10, 0, 10)).transform;
		follow.distance = 10;
		follow.height = 3;
		SkyController sky = Scene.Add<SkyController>("Sky");
		game.Player.transform.position = new Vector3(0, 0, 10);
		Engine.Run(0.1f);
		Assert.Equal(new Vector3(0, 0, 1), follow.lookAt.forward);
		// The pivot faces the player at (0, 0, 10), along +z; the camera stands distance 10 behind
		// and height 3 above the pivot, at (0, 3, -10), and the sky object sits on the camera.
		Assert.Equal(new Vector3(0, 3, -10), cam.transform.position);
		Assert.Equal(cam.transform.position, sky.transform.position);
		game.Player.transform.position = new Vector3(20, 0, 10);
		Engine.Frame();
		Assert.True(follow.lookAt.forward.x > 0.3f);

		Transform point = Scene.Object("Point", null, new Vector3(-10, 3, 0)).transform;
		follow.EnableLookatMode(point);
		follow.lookatLerp = true;
		// With lookatLerp on, the camera turns gradually: partly toward the point after one frame,
		// fully after 8 s.
		Engine.Frame();
		Vector3 toPoint = (point.position - cam.transform.position).normalized;
		Assert.InRange(Vector3.Dot(cam.transform.forward, toPoint), 0.5f, 0.99f);
		Engine.Run(8);
		Assert.Equal(1, Vector3.Dot(cam.transform.forward, toPoint), 2);
		follow.lookatLerp = false;
		point.position = cam.transform.position + new Vector3(0, 0, -5);
		// With lookatLerp off it snaps: a point 5 units behind on z gives forward (0, 0, -1).
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, -1), cam.transform.forward);
	}
}
