/*
 * Holds at most one Stone under pedestalAttachementPoint, finding it by searching that point's
 * children rather than storing it. Touch hands the stone to an empty-handed player. UsedWith
 * places a carried stone and swaps any existing one into the player's hand. Each successful attach
 * sends AttachedStone upwards so a parent can check HasCorrectStone. The pedestal is hidden on
 * arriving in the past and shown when a transition to the future starts.
 */
using UnityEngine;

public class Pedestal : Interactible, TransitionObserver {
	public Transform pedestalAttachementPoint;
	public PedestalPuzzle.PedestalColor pedastalColor;
	public Stone stoneInitial;

	public void Start () {
		GameController.instance.addTransitionObserver( this );

		if(stoneInitial != null) {
			// Attaching here sends AttachedStone upwards just like a later player attach.
			AttachStone( stoneInitial );
		}
	}

	public override PlayerControl.InteractionType getUseWithType () {
		return PlayerControl.InteractionType.Touch;
	}

	public override bool CanBeTouched () {
		return GetCurrentStone() != null;
	}

	public override void Touch () {
		if ( GetCurrentStone() == null ) {
			Debug.LogError("pedestal: " + name + " is touched but has not stone");
			return;
		}
		
		PlayerControl player = GameController.instance.GetPlayerControl();
		if( player.GetItem() != null ) {
			Debug.LogError("pedestal: " + name + " is touched but player already had a item, this should not happen");
			return;
		}

		Debug.Log("pedestal: " + name + " is touched: player receives stone from pedestal");
		
		Stone stone = DetachCurrentStone();
		player.AttachItem( stone );
	}

	public override bool CanBeUsedWith ( Item item ) {
		if(item == null) {
			return false;
		}

		if( item is Stone ) {
			return true;
		}

		return false;
	}

	public override void UsedWith (Item item) {
		if(item == null) {
			return;
		}

		if( item is Stone ) {
			Stone stone = (Stone)item;
			stone.ColliderDisable();

			// The old stone is detached first, so the following AttachStone finds the point empty
			// and succeeds.
			if( GetCurrentStone() != null ) {
				PlayerControl player = GameController.instance.GetPlayerControl();
				player.AttachItem( DetachCurrentStone() );
			}
			
			AttachStone( stone );
		}
	}
	
	public bool HasCorrectStone () {
		Stone stone = GetCurrentStone();
		
		// if no stone or non-matching stone then fail:
		
		if( stone == null || stone.pedestalColor != pedastalColor ) {
			return false;
		}
		
		// otherwise we have the correct stone
		
		return true;
	}
	
	public Stone GetCurrentStone () {
		if( ! pedestalAttachementPoint ) {
			return null;
		}
		
		// Returns the first Stone on the attach point or its descendants, or null if there is
		// none.
		return pedestalAttachementPoint.GetComponentInChildren<Stone>();
	}
	
	public bool AttachStone ( Stone stone ) {
		if( GetCurrentStone() != null ) {
			return false;
		}
		
		stone.gameObject.transform.parent = pedestalAttachementPoint;
		stone.gameObject.transform.localPosition = Vector3.zero;

		stone.transform.localRotation = Quaternion.identity;

		stone.ColliderDisable();
		
		// RequireReceiver logs an error if neither this object nor any ancestor has an
		// AttachedStone method.
		SendMessageUpwards( "AttachedStone", SendMessageOptions.RequireReceiver ); // tell parent we are have something

		return true;
	}
	
	public Stone DetachCurrentStone () {
		Stone stone = GetCurrentStone();
		if( ! stone ) {
			return null;
		}
		
		// Unparenting keeps the world position, and the caller decides where the stone goes next.
		stone.gameObject.transform.parent = null;
		
		return stone;
	}

	public void OnDestroy () {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver( this );
		}
	}

	public void StartTransitionToPast () {
	}
	
	public void StartTransitionToFuture () {
		gameObject.active = true;
	}
	
	public void StartPast () {
		gameObject.active = false;
	}

	public void StartFuture () {
	}
}
