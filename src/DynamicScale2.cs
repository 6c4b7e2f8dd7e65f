/*
 * Lerps the local scale between the scale read in Start and otherScale by the transition alpha.
 */
using UnityEngine;

public class DynamicScale2 : MonoBehaviour {
	protected GameController controller;
  private Vector3 oriScale;
  public TimeState normalState = TimeState.Future;
  public Vector3 otherScale = Vector3.one;

	public void Start () {
    oriScale = transform.localScale;
	}

	public void Update () {
    float lerpFactor = GameController.instance.GetTransitionAlpha();

    // With Future as the normal state, alpha 1 gives the original scale and alpha 0 gives
    // otherScale.
    if(normalState == TimeState.Future) {
      lerpFactor = 1.0f - lerpFactor;
    }
        
    transform.localScale = Vector3.Lerp(oriScale, otherScale, lerpFactor);
	}

  public enum TimeState { Past, Future };
}
