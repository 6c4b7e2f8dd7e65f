using UnityEngine;

/// <summary>
/// Keeps an object active only in its own time state, showing it through every transition.
/// </summary>
public class TimedDisable : MonoBehaviour, TransitionObserver {

	public bool debug = false;
	public TimeState activeState;
  public bool recursive = true;

	// Use this for initialization
	public void Awake() {
    if(debug) {
      Debug.Log("Yo man, i iz listening!");
    }
		// Registers in Awake so the object still hears transitions after it has been deactivated.
		GameController.instance.addTransitionObserver(this);
	}

	public void OnDestroy() {
		GameController controller = GameController.instance;
		if(controller != null) {
			controller.removeTransitionObserver(this);
		}
	}

	// Memberfunctions triggered from GameController

	// Helper method.
	private void setActive(bool active) {

    if (!recursive) {
      gameObject.active = active;
    }
    else {
      gameObject.SetActiveRecursively(active);
    }
	}

	//Memberfunction that is called when we transition from future to past.
	public void StartTransitionToPast() {
		setActive(true);

		if(debug) {
      Debug.Log("TimedDisable:StartTransitionToPast " + activeState + " " + this);
    }
	}
	//Memberfunction that is called when we transition from past to future.
	public void StartTransitionToFuture() {

		setActive(true);

		if(debug) {
      Debug.Log("TimedDisable:StartTransitionToFuture " + activeState + " " + this);
    }


	}

	//Called at the end of the transition from future to past.
	public void StartPast() {
    // Hidden at the end of a transition unless it ended in this object's state.
    if (activeState != TimeState.Past) {
		  setActive(false);
    }

		if(debug) {
      Debug.Log("TimedDisable:StartPast " + activeState + " " + this);
    }
	}

	//Called at the end of the transition from past to future.
	public void StartFuture() {
    if (activeState != TimeState.Future) {
		  setActive(false);
    }

		if(debug) {
      Debug.Log("TimedDisable:StartFuture " + activeState + " " + this);
    }
	}

  public enum TimeState { Past, Future };
}
