using UnityEngine;

/// <summary>
/// Drives a material float from the transition alpha and runs per frame only during transitions.
/// </summary>
public class DynamicTexture : MonoBehaviour, TransitionObserver {
  public bool recursive = false;
  public string propertyName = "_BlendFactor";

	public void Start() {
		GameController.instance.addTransitionObserver(this);
	}

	public void OnDestroy() {
		GameController controller = GameController.instance;

		if(controller != null) {
			controller.removeTransitionObserver(this);
		}
	}

	public void Update () {
    UpdateDynamics();
	}

  public void UpdateDynamics() {
    // Inverted alpha, so the property is 1 at alpha 0 and 0 at alpha 1.
    float blendFactor = 1f - GameController.instance.GetTransitionAlpha();

    if (recursive) {
      RecursiveBlend(blendFactor);
    }
    else {
      TryBlend(renderer, blendFactor);
    }
  }



  private void TryBlend(Renderer render, float alpha) {
    // Renderers whose material lacks the property are skipped rather than set.
    if (render.material.HasProperty(propertyName)) {
      render.material.SetFloat(propertyName, alpha);
    }
  }

  private void RecursiveBlend(float alpha) {
    foreach (Renderer render in GetComponentsInChildren<Renderer>()) {
      TryBlend(render, alpha);
    }
  }

	//Memberfunction that is called when we transition from future to past.
	public void StartTransitionToPast() {
		// Applies the current value at once before per-frame updates resume.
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
    // A final update pins the end value before Update is switched off.
    UpdateDynamics();
    enabled = false;
	}

	//Called at the end of the transition from past to future.
	public void StartFuture() {
    UpdateDynamics();
    enabled = false;
	}
}
