/*
 * Checks puzzle objects that change with the game's time transitions: flowers that open once and
 * bring a stone, a falling stone whose rolling clip drives its steps, and a firefly stone turned
 * green by a flower. Each test builds on Scene.Game, whose transitions last 1 s, and runs 1.1 s
 * after DoTransition so the switch has ended before checking. Animation events, named by function
 * and time, call the objects' methods as the simulated clip plays, so the asserted timings follow
 * the event times set here.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests {

	[Fact]
	public void FlowersOpenOnceInTheFutureAndTheLastBringsTheStone () {
		Scene.New();
		GameController game = Scene.Game();
		GameObject root = Scene.Object("Flowers");
		// Two flowers three units apart on x under one root, which also carries the puzzle.
		RandomFunnyFlower[] flowers = new RandomFunnyFlower[2];
		for (int i = 0; i < 2; i++) {
			flowers[i] = Scene.Object("Flower" + i, root.transform, new Vector3(i * 3, 0, 0)).AddComponent<RandomFunnyFlower>();
			Animation clips = flowers[i].gameObject.AddComponent<Animation>();
			foreach (string clip in new[] { "Take 001", "Transition_from_open", "Transition_from_closed" }) Scene.Clip(clips, clip, 1);
			flowers[i].bloom = Scene.Object("Bloom", flowers[i].transform);
			flowers[i].bloom.AddComponent<ParticleEmitter>().emit = false;
			flowers[i].flowerCollider = Scene.Object("Collider", flowers[i].transform);
		}
		MultiFlowerPuzzle puzzle = root.AddComponent<MultiFlowerPuzzle>();
		puzzle.lightIntensity = 2;
		puzzle.stoneSpawn = Scene.Add<Stone>("Stone");
		puzzle.stoneSpawn.gameObject.AddComponent<Light>();
		foreach (RandomFunnyFlower f in flowers) f.parentPuzzle = puzzle;
		Engine.Frame();
		Assert.False(puzzle.stoneSpawn.gameObject.active);

		game.DoTransition();
		// After one transition the flower is inactive and a touch counts for nothing; after the
		// second it is active.
		Engine.Run(1.1f);
		Assert.False(flowers[0].gameObject.active);
		flowers[0].Touch();
		Assert.Equal(0, puzzle.flowersActivated);
		game.DoTransition();
		Engine.Run(1.1f);
		Assert.True(flowers[0].gameObject.active);

		flowers[0].Touch();
		// Two touches on one flower count once: flowersActivated must be 1.
		flowers[0].Touch();
		Engine.Frame();
		Assert.Equal(1, puzzle.flowersActivated);
		Assert.True(flowers[0].bloom.particleEmitter.emit);
		// The flower's collider object is destroyed, so Unity's bool conversion of it gives false.
		Assert.False(flowers[0].flowerCollider);
		Assert.True(flowers[0].animation.IsPlaying("Take 001"));
		Assert.False(puzzle.stoneSpawn.gameObject.active);

		flowers[1].Touch();
		Engine.Frame();
		// The last flower brings the stone: it is parented to flowers[1] at (3, 0, 0) and placed
		// 0.2 along x and 0.5 up, at (3.2, 0.5, 0), with its light at lightIntensity 2; half way
		// through the next 1 s transition the light is about 1.
		Assert.True(puzzle.stoneSpawn.gameObject.active);
		Assert.Same(flowers[1].transform, puzzle.stoneSpawn.transform.parent);
		Assert.Equal(new Vector3(3.2f, 0.5f, 0), puzzle.stoneSpawn.transform.position);
		Assert.Equal(2, puzzle.stoneSpawn.light.intensity);
		game.DoTransition();
		Engine.Run(0.5f);
		Assert.Equal(1, puzzle.stoneSpawn.light.intensity, 1);
	}

	[Fact]
	public void FallingStoneRollsDropsTheCrystalAndGoes () {
		Scene.New();
		GameController game = Scene.Game();
		Stone crystal = Scene.Add<Stone>("Crystal");
		crystal.gameObject.AddComponent<SphereCollider>();
		PlanetDoor door = Scene.Add<PlanetDoor>("Door");
		Scene.Clip(door.gameObject.AddComponent<Animation>(), "open_slightly", 2);
		FallingStone stone = Scene.Add<FallingStone>("FallingStone");
		stone.spawnStone = crystal;
		stone.planetDoor = door;
		Animation clips = stone.gameObject.AddComponent<Animation>();
		Scene.Clip(clips, "transition", 1);
		AnimationClip roll = Scene.Clip(clips, "Stone", 3);
		// Roll clip events: the crystal drops at 1 s, the door opens at 2 s, and the stone goes at
		// 3 s.
		roll.AddEvent(new AnimationEvent { time = 1, functionName = "dropStone" });
		roll.AddEvent(new AnimationEvent { time = 2, functionName = "showSolution" });
		roll.AddEvent(new AnimationEvent { time = 3, functionName = "beGone" });
		Engine.Frame();
		Assert.False(crystal.gameObject.active);

		game.DoTransition();
		Engine.Run(1.1f);
		Assert.True(stone.gameObject.active);
		Assert.True(stone.CanBeTouched());
		stone.Touch();
		// Touching starts the roll and takes player control until beGone, which returns it and
		// destroys the stone.
		Assert.False(game.playerInControl);
		Engine.Run(1.1f);
		Assert.True(crystal.gameObject.active && crystal.collider.enabled);
		Assert.False(door.animation.IsPlaying("open_slightly"));
		Engine.Run(1);
		Assert.True(door.animation.IsPlaying("open_slightly"));
		Engine.Run(1);
		Assert.True(game.playerInControl);
		Assert.False(stone);
	}

	[Fact]
	public void FallingStoneIsHiddenInTheFuture () {
		Scene.New();
		GameController game = Scene.Game();
		FallingStone stone = Scene.Add<FallingStone>("FallingStone");
		stone.spawnStone = Scene.Add<Stone>("Crystal");
		Scene.Clip(stone.gameObject.AddComponent<Animation>(), "transition", 1);
		Engine.Frame();
		Assert.False(stone.gameObject.active);
		game.DoTransition();
		Engine.Run(1.1f);
		// The second transition plays the 1 s "transition" clip and leaves the stone inactive
		// after it.
		game.DoTransition();
		Assert.True(stone.animation.IsPlaying("transition"));
		Engine.Run(1.1f);
		Assert.False(stone.gameObject.active);
	}
}

public class FireflyStoneTests {

	[Fact]
	public void FlowerTurnsTheStoneGreenAndTheSwarmFollows () {
		Scene.New();
		GameController game = Scene.Game();
		Plant plant = Scene.Add<Plant>("Plant");
		plant.idleName = "idle";
		Animation plantClips = plant.gameObject.AddComponent<Animation>();
		Scene.Clip(plantClips, "idle", 1);
		Scene.Clip(plantClips, "pick", 1);
		FlowerPlant flower = Scene.Add<FlowerPlant>("Flower", plant.transform);
		flower.gameObject.AddComponent<SphereCollider>();
		flower.plant = plant;
		flower.animationName = "pick";
		GlowRocks green = Scene.Add<GlowRocks>("Green");
		Material glow = Scene.Material(green.gameObject.AddComponent<MeshRenderer>(), "_GlowIntensity");
		green.gameObject.active = false;
		StoneFirefly stone = Scene.Object("StoneFirefly", null, new Vector3(3, 0, 1)).AddComponent<StoneFirefly>();
		Scene.Material(stone.gameObject.AddComponent<MeshRenderer>(), "_GlowIntensity");
		stone.flower = flower;
		stone.greenStone = green.gameObject;
		stone.HalfFlowerStone = Scene.Object("Half");
		stone.fireFlySwam = Scene.Add<NewFireFlies>("Swarm");
		stone.fireFlySwam.followPosition = stone.transform;
		stone.fireFlySwam.speed = 1;
		stone.fireFlySwam.numberOfFireflies = 3;
		stone.fireFlySwam.particleEmitter.minEnergy = stone.fireFlySwam.particleEmitter.maxEnergy = 100;
		Stone other = Scene.Add<Stone>("Other");
		Engine.Frame();
		// The flower can be picked only after a transition.
		Assert.False(flower.CanPickup());

		game.DoTransition();
		Engine.Run(1.1f);
		Assert.True(flower.CanPickup());
		// Attaching marks the flower carried and plays the plant's "pick" clip.
		game.GetPlayerControl().AttachItem(flower);
		Assert.True(flower.carried);
		Assert.True(plantClips.IsPlaying("pick"));
		Assert.False(stone.CanBeUsedWith(other));
		Assert.True(stone.CanBeUsedWith(flower));
		// Using the stone with the flower destroys the stone and the half-stone, activates the
		// green stone at the stone's spot (3, 0, 1), and makes the swarm follow it.
		stone.UsedWith(flower);
		Engine.Frame();
		Assert.False(stone);
		Assert.False(stone.HalfFlowerStone);
		Assert.True(green.gameObject.active);
		Assert.Equal(new Vector3(3, 0, 1), green.transform.position);
		Assert.Same(green.transform, stone.fireFlySwam.followPosition);
		Assert.Equal(PedestalPuzzle.PedestalColor.Green, green.pedestalColor);
		Assert.Equal(0, glow.GetFloat("_GlowIntensity"));

		NewFireFlies swarm = stone.fireFlySwam;
		game.DoTransition();
		Engine.Run(0.5f);
		// Half way through the next transition glow is about 5; the swarm stays within 3.2 units
		// of (3, 0, 1) and is destroyed between 1.9 s and 2.1 s after the transition began.
		Assert.Equal(5, glow.GetFloat("_GlowIntensity"), 0);
		Assert.All(swarm.particleEmitter.particles, p => Assert.True((p.position - new Vector3(3, 0, 1)).magnitude < 3.2f));
		Engine.Run(1.4f);
		Assert.True(swarm);
		Engine.Run(0.2f);
		Assert.False(swarm);
		green.Pickup();
		Engine.Frame();
		// Held, the glow is 10; dropped and half way through a transition, it is about 5 again.
		Assert.Equal(10, glow.GetFloat("_GlowIntensity"));
		green.Drop();
		game.DoTransition();
		Engine.Run(0.5f);
		Assert.Equal(5, glow.GetFloat("_GlowIntensity"), 0);
	}
}
