/*
 * Each frame sets this renderer's material color to past blended toward future by the
 * GameController transition alpha. It does nothing without a controller or renderer.
 */
using UnityEngine;

public class DynamicColor : MonoBehaviour {

	public Color past;
	public Color future;
	
	public void Update () {
		GameController gc = GameController.instance;
		if (gc == null) return;
		if (renderer == null) return;
		
		Color blend = Color.Lerp(past, future, gc.GetTransitionAlpha());
		renderer.material.color = blend;
	}
}
