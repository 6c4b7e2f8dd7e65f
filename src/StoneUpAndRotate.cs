/*
 * Touchable stone that, besides the particle burst, rises 2 units and spins a full turn about z
 * over two seconds.
 */
using UnityEngine;

public class StoneUpAndRotate : FunnyStone {
	// Use this for initialization
	void Start () {
    float y = gameObject.transform.position.y;
    float z = gameObject.transform.rotation.eulerAngles.z;

    AnimationCurve y_pos = new AnimationCurve (
      new Keyframe(0f, y),
      new Keyframe(1f, y + 2),
      new Keyframe(2f, y)
    );

    // Spins through z, z+180 and z+360 between 0.2 and 1.8 s using quaternion components; for z of
    // 0, the z part goes 0, 1, 0 and w goes 1, 0, -1.
    AnimationCurve z_rot = new AnimationCurve (
      new Keyframe(0.2f, Quaternion.Euler(0, 0, z).z),
      new Keyframe(1f, Quaternion.Euler(0, 0, z + 180).z),
      new Keyframe(1.8f, Quaternion.Euler(0, 0, z + 360).z)
    );
    AnimationCurve w_rot = new AnimationCurve (
      new Keyframe(0.2f, Quaternion.Euler(0, 0, z).w),
      new Keyframe(1f, Quaternion.Euler(0, 0, z + 180).w),
      new Keyframe(1.8f, Quaternion.Euler(0, 0, z + 360).w)
    );

    AnimationClip transformationClip = new AnimationClip();
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", y_pos);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", z_rot);
    transformationClip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", w_rot);
    animation.AddClip(transformationClip, "anim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Emits the base particle burst, then plays the clip built in Start.
	/// </summary>
	public override void Touch () {
		base.Touch();
		animation.Play("anim");
	}
}
