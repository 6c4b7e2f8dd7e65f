using UnityEngine;

/// <summary>
/// Moves, rotates and scales this object between its starting local transform and that of other,
/// shaped by curve.
/// </summary>
public class DynamicTransform : MonoBehaviour, TransitionObserver {
	protected GameController controller;
  public Transform other;

  private Vector3 initPos;
  private Quaternion initRot;
  private Vector3 initScl;

	public AnimationCurve curve;

  public TimeState normalState = TimeState.Future;

	// Use this for initialization
	public void Start () {
    //Defaults setup!
    initPos = transform.localPosition;
    // Initial values are captured in Start, so the pose the object has then is the one blended
    // from.
    initRot = transform.localRotation;
    initScl = transform.localScale;

		GameController.instance.addTransitionObserver(this);
	}


	public void OnDestroy() {
		GameController controller = GameController.instance;

		if(controller != null) {
			controller.removeTransitionObserver(this);
		}
	}

	// Update is called once per frame
  public void Update () {
    UpdateDynamics();
	}

  //Update the dynamic thingy
  public void UpdateDynamics() {
    float lerpFactor = GameController.instance.GetTransitionAlpha();

    if(normalState == TimeState.Future) {
      // With Future as the normal state the initial pose is reached at alpha 1.
      lerpFactor = 1.0f - lerpFactor;
    }

    // The curve remaps the 0 to 1 blend; values outside 0 to 1 are clamped by the lerps.
    float eval = curve.Evaluate(lerpFactor);

    transform.localPosition = Vector3.Lerp(initPos, other.localPosition, eval);
    transform.localRotation = Quaternion.Lerp(initRot, other.localRotation, eval);
    transform.localScale = Vector3.Lerp(initScl, other.localScale, eval);
  }

  //Functions we need from TransitionObserver
	//Memberfunction that is called when we transition from future to past.
	public void StartTransitionToPast() {
		UpdateDynamics();
    enabled = true;
	}
	//Memberfunction that is called when we transition from past to future.
	public void StartTransitionToFuture() {
    UpdateDynamics();
    enabled = true;
	}
	//Called at the end of the transition from future to past.
	public void StartPast() {
    // The end pose is written once, then per-frame updates stop until the next transition.
    UpdateDynamics();
		enabled = false;
	}
	//Called at the end of the transition from past to future.
	public void StartFuture() {
    UpdateDynamics();
    enabled = false;
	}

  public enum TimeState { Past, Future };
}
