/*
 * Checks point-and-click movement and item handling on the level built by Scene.Level: a camera at
 * (0, 12, -8) looking at the origin, a 40 x 40 ground and a 20 x 20 pathfinding grid spanning -10
 * to 10 on x and z. Scene.ClickAt turns a world point into a screen click through that camera, and
 * Engine.Run advances simulated seconds so each walk can finish. Stones and pedestals get
 * colliders centred half a unit up, so a click aimed there hits them.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {

	static Stone Stone (string name, Vector3 position) {
		Stone stone = Scene.Object(name, null, position).AddComponent<Stone>();
		stone.gameObject.AddComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0);
		return stone;
	}

	static Pedestal Pedestal (Vector3 position, Stone initial) {
		Pedestal pedestal = Scene.Object("Pedestal", null, position).AddComponent<Pedestal>();
		pedestal.gameObject.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		// The attach point is one unit above the pedestal and the interaction spot 1.5 units in
		// front on z, so for a pedestal at (4, 0, 4) the player must stop at (4, 0, 2.5).
		pedestal.pedestalAttachementPoint = Scene.Object("Attach", pedestal.transform, position + Vector3.up).transform;
		pedestal.interactionLocation = Scene.Object("Front", pedestal.transform, position - new Vector3(0, 0, 1.5f)).transform;
		pedestal.stoneInitial = initial;
		return pedestal;
	}

	[Fact]
	public void PlayerWalksPicksUpDropsAndUsesItems () {
		Scene.New();
		GameController game = Scene.Level();
		PlayerControl player = game.GetPlayerControl();
		Animation model = game.Player.GetComponentInChildren<Animation>();
		Stone stone = Stone("Stone", new Vector3(-3, 0, 3));
		Pedestal pedestal = Pedestal(new Vector3(4, 0, 4), null);
		Engine.Frame();

		Scene.ClickAt(new Vector3(3, 0, 0));
		Assert.True(player.walking);
		Assert.True(model.IsPlaying("walk"));
		// Walking from the origin toward (3, 0, 0) turns the player to face +x.
		Assert.True(player.transform.forward.x > 0.99f);
		Engine.Run(2);
		Assert.Equal(new Vector3(3, 0, 0), player.transform.position);
		Assert.True(model.IsPlaying("idle1"));

		Scene.ClickAt(stone.transform.position + new Vector3(0, 0.5f, 0));
		Engine.Run(4);
		Assert.Same(stone, player.GetItem());
		Assert.Equal(player.playerItemAttachPoint.position, stone.transform.position);
		// A carried stone sits on the attach point with its collider off; dropping it later turns
		// the collider back on.
		Assert.False(stone.collider.enabled);

		Scene.ClickAt(pedestal.transform.position + new Vector3(0, 1, 0));
		Engine.Run(5);
		Assert.Equal(new Vector3(4, 0, 2.5f), player.transform.position);
		Assert.Null(player.GetItem());
		Assert.Same(stone, pedestal.GetCurrentStone());

		// Clicking the filled pedestal with empty hands must play "touch" and take the stone back.
		Scene.ClickAt(pedestal.transform.position + new Vector3(0, 1, 0));
		Engine.Run(0.2f);
		Assert.True(model.IsPlaying("touch"));
		Assert.Same(stone, player.GetItem());

		Scene.ClickAt(new Vector3(0, 0, -3));
		Engine.Run(4);
		Assert.Null(player.GetItem());
		Assert.Null(stone.transform.parent);
		Assert.Equal(new Vector3(0, 0, -3), stone.transform.position);
		Assert.True(stone.collider.enabled);
	}

	[Fact]
	public void LockedOrUnreachableClicksAreIgnored () {
		Scene.New();
		GameController game = Scene.Level();
		BoxCollider wall = Scene.Add<BoxCollider>("Wall");
		wall.center = new Vector3(0, 1, 5);
		wall.size = new Vector3(20, 2, 1);
		Engine.Frame();
		PlayerControl player = game.GetPlayerControl();

		game.LockPlayerControl("test");
		Scene.ClickAt(new Vector3(3, 0, 0));
		Assert.False(player.walking);
		game.UnlockPlayerControl("test");

		// The camera ray toward (0, 0, 8) meets the wall's top near z 5.3, and the wall spans the
		// grid's full width; (0, 0, 30) lies beyond the grid's edge at z 10. Neither click may
		// start a walk.
		Scene.ClickAt(new Vector3(0, 0, 8));
		Assert.False(player.walking);
		Scene.ClickAt(new Vector3(0, 0, 30));
		Assert.False(player.walking);

		Scene.ClickAt(new Vector3(3, 0, 0));
		// Locking mid-walk holds the player near x = 0 without ending the walk; once unlocked it
		// still reaches (3, 0, 0).
		game.LockPlayerControl("test");
		Engine.Run(2);
		Assert.True(player.walking && player.transform.position.x < 0.1f);
		game.UnlockPlayerControl("test");
		Engine.Run(2);
		Assert.Equal(new Vector3(3, 0, 0), player.transform.position);
	}

	[Fact]
	public void StoneCoveringItsNodeIsPickedUpFromBesideIt () {
		Scene.New();
		GameController game = Scene.Level();
		Stone stone = Stone("Stone", new Vector3(2.5f, 0, 2.5f));
		Engine.Frame();
		PlayerControl player = game.GetPlayerControl();
		Scene.ClickAt(stone.transform.position + new Vector3(0, 0.5f, 0));
		Engine.Run(4);
		Assert.Same(stone, player.GetItem());
		Scene.ClickAt(new Vector3(-3, 0, 0));
		Engine.Run(4);
		Assert.Equal(new Vector3(-3, 0, 0), player.transform.position);
	}

	[Fact]
	public void OccupiedPedestalSwapsThroughTheHand () {
		Scene.New();
		GameController game = Scene.Level();
		Stone old = Stone("Old", Vector3.zero);
		Pedestal pedestal = Pedestal(new Vector3(2, 0, 2), old);
		Stone held = Stone("Held", new Vector3(-2, 0, 0));
		Engine.Frame();
		// Puts the stone straight into the hand, with no walk or pickup.
		game.GetPlayerControl().AttachItem(held);

		Scene.ClickAt(pedestal.transform.position + new Vector3(0, 1, 0));
		Engine.Run(1.5f);
		Assert.Same(held, pedestal.GetCurrentStone());
		Assert.Same(old, game.GetPlayerControl().GetItem());
		Assert.True(game.Player.GetComponentInChildren<Animation>().IsPlaying("touch"));
	}

	[Fact]
	public void PickupRefusedByCanPickupLeavesTheItem () {
		Scene.New();
		GameController game = Scene.Level();
		FlowerPlant flower = Scene.Object("Flower", null, new Vector3(2, 0, 2)).AddComponent<FlowerPlant>();
		flower.gameObject.AddComponent<SphereCollider>();
		Engine.Frame();
		// CanPickup refuses this flower, so the click must neither start a walk nor move the
		// flower.
		Scene.ClickAt(flower.transform.position);
		Engine.Run(3);
		Assert.False(game.GetPlayerControl().walking);
		Assert.Null(game.GetPlayerControl().GetItem());
		Assert.Null(flower.transform.parent);
	}
}
