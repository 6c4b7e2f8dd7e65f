/*
 * Touchable stone that plays a one-second clip, moving, scaling and rotating it to the target's
 * local transform and back, with an optional sound. Start builds the clip from both transforms as
 * they are at that moment. If no collider exists, Start also adds a trigger sphere and an
 * interaction point, and Touch plays the clip.
 */
using UnityEngine;

/// <summary>
/// The clip is added to and played through the Animation component, which this attribute makes sure
/// is present.
/// </summary>
[RequireComponent (typeof (Animation))]
public class ScaleStone : Interactible {
  public AudioRandomizer auTouch;
  public Transform target;
  public Direction direction;

	// Use this for initialization
	void Start () {
    // The clip stores the stone's and the target's transforms at Start, so later changes to either
    // one do not show in it.
    animation.AddClip(CreateTransformationClip(), "anim");
    gameObject.layer = 0;
    // The interaction point is created only when this code adds the collider.
    if (gameObject.collider == null) {
      SphereCollider sCol = gameObject.AddComponent<SphereCollider>();
      sCol.radius = 1;
      sCol.isTrigger = true;

      if (interactionLocation == null) {
        GameObject interactionLoc = new GameObject("InteractionLocation");
        interactionLocation = interactionLoc.transform;
        interactionLocation.position = gameObject.transform.position;

        Vector3 dirVec = new Vector3();
        // Offsets one radius along the chosen side: left -x, right +x, up +z, down -z; the new
        // object has no parent, so it does not follow the stone.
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
      }
    }
	}
	
	// Update is called once per frame
	void Update () {
	}

  public override bool CanBeTouched() {
    return true;
  }

  private AnimationClip CreateTransformationClip() {
    Transform clipTransform = gameObject.transform;

    // Each channel keys the start value at 0 s, the target's value at 0.5 s and the start value
    // again at 1 s; with a start x of 0 and a target x of 4, x is 4 at 0.5 s and 0 again at 1 s.
    AnimationCurve lPosXCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localPosition.x),
      new Keyframe(0.5f, target.localPosition.x),
      new Keyframe(1f, clipTransform.localPosition.x)
    });

    AnimationCurve lPosYCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localPosition.y),
      new Keyframe(0.5f, target.localPosition.y),
      new Keyframe(1f, clipTransform.localPosition.y)
    });

    AnimationCurve lPosZCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localPosition.z),
      new Keyframe(0.5f, target.localPosition.z),
      new Keyframe(1f, clipTransform.localPosition.z)
    });

    AnimationCurve lScaXCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localScale.x),
      new Keyframe(0.5f, target.localScale.x),
      new Keyframe(1f, clipTransform.localScale.x)
    });

    AnimationCurve lScaYCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localScale.y),
      new Keyframe(0.5f, target.localScale.y),
      new Keyframe(1f, clipTransform.localScale.y)
    });

    AnimationCurve lScaZCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localScale.z),
      new Keyframe(0.5f, target.localScale.z),
      new Keyframe(1f, clipTransform.localScale.z)
    });

    // Rotation is animated as four separate quaternion components, and each curve interpolates its
    // own component between the keys.
    AnimationCurve lRotXCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localRotation.x),
      new Keyframe(0.5f, target.localRotation.x),
      new Keyframe(1f, clipTransform.localRotation.x)
    });

    AnimationCurve lRotYCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localRotation.y),
      new Keyframe(0.5f, target.localRotation.y),
      new Keyframe(1f, clipTransform.localRotation.y)
    });

    AnimationCurve lRotZCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localRotation.z),
      new Keyframe(0.5f, target.localRotation.z),
      new Keyframe(1f, clipTransform.localRotation.z)
    });

    AnimationCurve lRotWCurve = new AnimationCurve( new Keyframe[] {
      new Keyframe(0f, clipTransform.localRotation.w),
      new Keyframe(0.5f, target.localRotation.w),
      new Keyframe(1f, clipTransform.localRotation.w)
    });

    //Animation clip
    AnimationClip transformationClip = new AnimationClip();
    // An empty path binds the curves to this object's own Transform.
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", lPosXCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", lPosYCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", lPosZCurve);

    transformationClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", lScaXCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localScale.y", lScaYCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", lScaZCurve);

    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", lRotWCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.x", lRotXCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.y", lRotYCurve);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", lRotZCurve);
    
    return transformationClip;
  }

  /// <summary>
  /// The sound is optional; the clip plays either way.
  /// </summary>
  public override void Touch () {
    if (auTouch != null) {
      auTouch.PlayAudio();
    }
    animation.Play("anim");
  }

  public enum Direction { left, right, up, down};
}
