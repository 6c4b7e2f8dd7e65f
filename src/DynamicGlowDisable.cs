using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows glowing objects only during a transition and in their active time state, pulsing glow
/// strongest mid-transition.
/// </summary>
public class DynamicGlowDisable : MonoBehaviour, TransitionObserver {

	public GameController controller;
	public TimeState activeState;
  protected Material[] materials;
  public bool recursive = true;
  public bool enableGlow = true;

	/// <summary>
	/// Registering in Awake makes sure the object hears transitions even if it starts out inactive.
	/// </summary>
	public void Awake() {
		controller = GameController.instance;

		controller.addTransitionObserver(this);
	}

	public void OnDestroy() {
		controller.removeTransitionObserver(this);
	}

  void Start() {
    // Only materials that expose "_GlowIntensity" are collected; renderers without it are left
    // alone.
    List<Material> materialList = new List<Material>();

    foreach (MeshRenderer mesh in GetComponentsInChildren<MeshRenderer>()) {
      if (mesh.material.HasProperty("_GlowIntensity")) {
        materialList.Add(mesh.material);
      }
    }
    foreach (SkinnedMeshRenderer mesh in GetComponentsInChildren<SkinnedMeshRenderer>()) {
      if (mesh.material.HasProperty("_GlowIntensity")) {
        materialList.Add(mesh.material);
      }
    }

    materials = materialList.ToArray();
  }

  void Update() {
    if (enableGlow) {
      float alpha = controller.GetTransitionAlpha();
      // Glow peaks at alpha 0.5 and falls to zero at both ends, e.g. alpha 0.25 gives 0.5 and
      // alpha 0 gives 0.
      float glowAlpha = 1 - Mathf.Abs(alpha - 0.5f) * 2;

      // Fades in toward the active state: a Past object has alpha 1 at transition alpha 0.
      float selfAlpha = (activeState == TimeState.Past) ? 1 - alpha : alpha;
      foreach (Material mat in materials) {
        mat.SetFloat("_GlowTexAlpha", glowAlpha * 0.5f);
        mat.SetFloat("_GlowIntensity", glowAlpha * 1f);
        mat.SetFloat("_Alpha", selfAlpha);
      }
    }
  }


	protected void SetActive(bool active) {

    if (!recursive) {
      gameObject.active = active;
    }
    else {
      gameObject.SetActiveRecursively(active);
    }
	}

	//Memberfunction that is called when we transition from future to past.
	public void StartTransitionToPast() {
		SetActive(true);
	}

	//Memberfunction that is called when we transition from past to future.
	public void StartTransitionToFuture() {
		SetActive(true);
	}

	//Called at the end of the transition from future to past.
	public void StartPast() {
    // The object stays visible only when the transition ended in its own state.
    if (activeState != TimeState.Past) {
		  SetActive(false);
    }
	}

	//Called at the end of the transition from past to future.
	public void StartFuture() {
    if (activeState != TimeState.Future) {
		  SetActive(false);
    }
	}

  public enum TimeState { Past, Future };
}
