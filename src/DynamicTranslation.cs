using UnityEngine;

/// <summary>
/// Offsets the world position by translation scaled by the transition progress.
/// </summary>
public class DynamicTranslation : MonoBehaviour, TransitionObserver {
	protected GameController controller;
  public Vector3 translation;
  private Vector3 origin;

  public TimeState normalState = TimeState.Future;

	// Use this for initialization
	public void Start () {
    controller = GameController.instance;
    // Origin is a world position captured once, so moving the object later is overridden every
    // update.
    origin = transform.position;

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

  private void UpdateDynamics() {
    float lerpFactor = GameController.instance.GetTransitionAlpha();

    if(normalState == TimeState.Future) {
      lerpFactor = 1.0f - lerpFactor;
    }

    // E.g. translation (0, 4, 0) at factor 0.25 places it 1 unit above origin.
    transform.position = origin + translation * lerpFactor;
    
  }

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
    // Writes the end position before disabling per-frame updates.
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
