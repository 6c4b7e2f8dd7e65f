/*
 * Stone that joins with a carried FlowerPlant. Using the flower on it in the past activates
 * greenStone at this position and retargets the firefly swarm onto it. It also marks the swarm to
 * delete itself and destroys both HalfFlowerStone and this object. Touch is allowed only while the
 * flower is carried in the past.
 */
using UnityEngine;

public class StoneFirefly : Interactible {

	public FlowerPlant flower;

	public bool activated;
	
	public GameObject greenStone;
	public GameObject HalfFlowerStone;

	public NewFireFlies fireFlySwam;
	public AudioRandomizer auJoinIntoStone;

	public void Start () {
		renderer.material.SetFloat ("_GlowIntensity", 0);	
	}

	public void Update () {
		if (activated)
		{
			flower.goTo = true;
		}
	}

	public override bool CanBeUsedWith ( Item item ) {
		if(item == null) {
			return false;
		}

		// An exact type comparison, so subclasses of FlowerPlant are rejected.
		bool isFlower = item.GetType() == typeof( FlowerPlant );
		bool timeIsPast = GameController.instance.timeIsPast;
		return isFlower && timeIsPast;
	}

	public override void UsedWith (Item item)
	{	
		if(item == null) {
			return;
		}

		if( CanBeUsedWith( item ) )
		{
			if(auJoinIntoStone != null) auJoinIntoStone.PlayAudio();

			greenStone.active = true;
			greenStone.transform.position = transform.position;
			greenStone.transform.rotation = transform.rotation;

			fireFlySwam.followPosition = greenStone.transform;
			fireFlySwam.DeleteSelf();

			Destroy( HalfFlowerStone );
			Destroy( gameObject );
		}
	}
	
	public override bool CanBeTouched () {
		bool carried = flower.carried;
		bool timeIsPast = GameController.instance.timeIsPast;
		return carried && timeIsPast;
	}
}
