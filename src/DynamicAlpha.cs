/*
 * Fades this object and its children with the GameController transition. Every frame, and on each
 * transition event, it writes a value to the _Alpha property of each child material that has one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicAlpha : MonoBehaviour, TransitionObserver {
	
	public enum TimeState {Past,Future};
	
	protected Material[] materials;
	public TimeState normalState = TimeState.Future;
	
	public void Start () {
		List<Material> materialList = new List<Material>();
		foreach (Renderer component in GetComponentsInChildren<Renderer>()) {
			// renderer.material gives each renderer its own material instance, so the changes
			// affect only this object.
			if (component.material.HasProperty("_Alpha")) materialList.Add(component.material);
		}
		materials = materialList.ToArray();
		
		GameController controller = GameController.instance;
		controller.addTransitionObserver(this);
	}

	public void OnDestroy () {
		GameController controller = GameController.instance;
		if (controller != null) controller.removeTransitionObserver(this);
	}
	
	public void Update () {
		UpdateDynamics();
	}
	
	public void UpdateDynamics () {
		float alpha = GameController.instance.GetTransitionAlpha();
		// Net effect: _Alpha equals the controller alpha for Future and one minus it for Past. At
		// 0.25 that is 0.25 and 0.75.
		if (normalState == TimeState.Future) alpha = 1 - alpha;
		
		foreach (Material m in materials) 
		{
			m.SetFloat("_Alpha",1 - alpha);
		}	
	}
	
	#region TransitionObserver implementation
	public void StartTransitionToPast () {
		UpdateDynamics();
	}
	
	public void StartTransitionToFuture () {
		UpdateDynamics();
	}
	
	public void StartPast () {
		UpdateDynamics();
	}
	
	public void StartFuture () {
		UpdateDynamics();
	}
	#endregion
}
