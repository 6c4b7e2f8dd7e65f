using UnityEngine;

/// <summary>
/// Stone that lifts and spins when played through the anim clip.
/// </summary>
public class StoneUpAndRotate : FunnyStone {
	// Use this for initialization
	void Start () {
    float y = gameObject.transform.position.y;
    // Reads a quaternion component, not an angle in degrees.
    float z = gameObject.transform.rotation.z;

    // Rises 2 units at 1 second and returns at 2 seconds.
    AnimationCurve y_pos = new AnimationCurve (
      new Keyframe(0f, y),
      new Keyframe(1f, y + 2),
      new Keyframe(2f, y)
    );

    // Keys the quaternion z component, not an angle.
    AnimationCurve z_rot = new AnimationCurve (
      new Keyframe(0.2f, z),
      new Keyframe(1f, z + 180),
      new Keyframe(1.8f, z + 360)
    );

    AnimationClip transformationClip = new AnimationClip();
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", y_pos);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", z_rot);
    animation.AddClip(transformationClip, "anim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void Touch () {
		base.Touch();
		animation.Play("anim");
	}
}
