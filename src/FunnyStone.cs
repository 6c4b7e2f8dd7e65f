/*
 * Touchable stone that emits a burst from the bloom object's particle emitter when touched. On
 * Start it adds a 1-unit trigger sphere and an interaction point if the object has no collider.
 */
using UnityEngine;

public class FunnyStone : Interactible {
  public GameObject bloom;
  public Direction direction;

	// Use this for initialization
	void Start () {
    gameObject.layer = 0;
    // The interaction point is built only when the collider is added here, not when one already
    // exists.
    if (gameObject.collider == null) {
      SphereCollider sCol = gameObject.AddComponent<SphereCollider>();
      sCol.radius = 1;
      sCol.isTrigger = true;

      if (interactionLocation == null) {
        GameObject interactionLoc = new GameObject("InteractionLocation");
        interactionLocation = interactionLoc.transform;
        interactionLocation.position = gameObject.transform.position;

        Vector3 dirVec = new Vector3();
        // Offsets the point one radius along the chosen side: left is -x, right +x, up +z, down
        // -z; a stone at (3,0,5) facing up gets (3,0,6).
        switch(direction) {
          case Direction.left :
            dirVec = Vector3.right * -1 * sCol.radius;
            break;
          case Direction.right :
            dirVec = Vector3.right * sCol.radius;
            break;
          case Direction.up :
            dirVec = Vector3.forward * sCol.radius;
            break;
          case Direction.down :
            dirVec = Vector3.forward * -1 * sCol.radius;
            break;
          default :
            break;
        }

        interactionLocation.position += dirVec;
        interactionLocation.parent = transform;
      }
    }
	}
	
	// Update is called once per frame
	void Update () {
	}

  public override bool CanBeTouched() {
    return true;
  }

  public override void Touch() {
    if (bloom != null) {

      ParticleEmitter em = bloom.GetComponent<ParticleEmitter>();
      if (em != null)
      em.Emit();
    }
  }

  public enum Direction { left, right, up, down};

}
