/*
 * Rotates the object away from its starting rotation by rotationChange, scaled by the transition
 * alpha.
 */
using UnityEngine;

public class LightRotation : MonoBehaviour {


  private Quaternion oriRot;
  public Vector3 rotationChange;
  public TimeState normalState = TimeState.Future;

	// Use this for initialization
	public void Start () {
    oriRot = transform.localRotation;
	}

	// Update is called once per frame
	public void Update () {
    float lerpFactor = GameController.instance.GetTransitionAlpha();

    if(normalState == TimeState.Future) {
      lerpFactor = 1.0f - lerpFactor;
    }

    // With Future as the normal state, alpha 1 keeps the starting rotation and alpha 0 adds the
    // full rotationChange to its Euler angles.
    transform.localRotation = Quaternion.Euler(oriRot.eulerAngles + rotationChange * lerpFactor);

	}

  public enum TimeState { Past, Future };
}
