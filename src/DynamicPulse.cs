/*
 * Pulses a renderer's glow between min and max, or lets it sink to min when the object's enabled
 * time state is not the current one. Outside a transition, each frame moves the intensity and then
 * writes the same value to both glow properties.
 */
using UnityEngine;

public class DynamicPulse : MonoBehaviour {

  protected GameController controller;
  public float intensity;
  public float min = 6.0f, max = 10.0f;
  public float speed = 6.0f;

  protected float direction = 1;

  public EnableTimeState enabledTimeState = EnableTimeState.Both;

  // Use this for initialization
	void Start () {
    controller = GameController.instance;
    intensity = renderer.material.GetFloat("_GlowIntensity");
	}
	
	// Update is called once per frame
	void Update () {
    // While a transition is running, the intensity stays at its last value.
    if (GameController.instance.IsInTransition()) return;

    if (enabledTimeState == EnableTimeState.Past &&
        GameController.instance.timeIsFuture) {

      intensity -= Time.deltaTime * 10;
      if (intensity < min) {
        intensity = min;
      }

    }
    else if (enabledTimeState == EnableTimeState.Future &&
      GameController.instance.timeIsPast) {
      
      intensity -= Time.deltaTime * 10;
      if (intensity < min) {
        intensity = min;
      }

    }

    else {
      // With min 6, max 10 and speed 6, one sweep from 6 to 10 takes about 0.67 seconds before
      // direction flips to -1.
      intensity += Time.deltaTime * direction * speed;
      if (intensity < min) {
        intensity = min;
        direction = 1;
      }
      if (intensity > max) {
        intensity = max;
        direction = -1;
      }
    }
    renderer.material.SetFloat("_GlowIntensity", intensity);
    renderer.material.SetFloat("_GlowTexAlpha", intensity);
	}

  public enum EnableTimeState { Past, Future, Both };
}
