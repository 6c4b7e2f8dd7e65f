/*
 * Scales this object's leaf transforms, or only the root, between their original size and zero as
 * the GameController alpha changes. The object is full size in its activeState and shrinks to zero
 * in the other. It registers in Awake, records scales in Start and rescales in Update. It
 * activates at each transition start and deactivates on arrival in the other state.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicBouncyScale : MonoBehaviour, TransitionObserver {
	
	public enum TimeState {Past,Future};
	
	public GameController controller;
	protected Vector3 originalScale;
	
	public bool recursiveDisable = true;
	public bool scaleRoot = false;
	
	public TimeState activeState = TimeState.Past;
	
	protected Transform[] transforms;
	protected Vector3[] originalScales;
	
	protected float lastAlpha = 616.0f;
	
	public void Awake () {
		controller = GameController.instance;
		controller.addTransitionObserver(this);
	}
	
	public void OnDestroy () {
		controller.removeTransitionObserver(this);
	}
	
	void Start () {
		
		originalScale = transform.localScale;
		
		List<Transform> transformslist = new List<Transform>();
		List<Vector3> originalScaleslist = new List<Vector3>();
		
		if (scaleRoot) {
			transformslist.Add (transform);
			originalScaleslist.Add(transform.localScale);
		}
		else {
			foreach (Transform t in GetComponentsInChildren<Transform>()) {
				
				// Only transforms without children are scaled. GetComponentsInChildren includes
				// this object, so a childless object scales itself.
				if (t.childCount > 0) continue;
				
				transformslist.Add(t);
				originalScaleslist.Add(t.localScale);
			}
		}
		
		transforms = transformslist.ToArray();
		originalScales = originalScaleslist.ToArray();

		
		if (activeState == TimeState.Past) 
		{
			foreach (Transform t in transforms) 
			{
				t.localScale = Vector3.zero;
			}
		}
	}
	
	void Update () {
		float alpha = controller.GetTransitionAlpha();
		// Skips the work while the alpha has not changed since the last applied frame.
		if (alpha == lastAlpha) return;
		lastAlpha = alpha;

		if (activeState == TimeState.Future) alpha = 1 - alpha;
		
		for (int i = 0; i < transforms.Length; i++) 
		{
			// Example: activeState Future with controller alpha 0.75 gives a lerp of 0.25, so 75%
			// of the original scale.
			transforms[i].localScale = Vector3.Lerp(originalScales[i],Vector3.zero,alpha);
		}
	}
	
	protected void SetActive (bool active) {
		if (!recursiveDisable) gameObject.active = active;
		else gameObject.SetActiveRecursively(active);
	}
	
	#region TransitionObserver implementation
	public void StartTransitionToPast () {
		SetActive(true);
	}
	
	public void StartTransitionToFuture () {
		SetActive(true);
	}
	
	public void StartPast () {
		if (activeState == TimeState.Past) return;
		SetActive(false);
	}
	
	public void StartFuture () {
		if (activeState == TimeState.Future) return;
		SetActive(false);
	}
	#endregion
}
