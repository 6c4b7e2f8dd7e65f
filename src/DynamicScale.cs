/*
 * Scales the object evenly from past to future by the transition alpha, also in the editor; with
 * past 1 and future 3, alpha 0.5 gives scale 2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DynamicScale : MonoBehaviour {
  public float past;
  public float future;


	public void Update() {
    GameController controller = GameController.instance;

    if (controller == null) {
      return;
    }

    if (transform == null) {
      return;
    }

    float alpha = controller.GetTransitionAlpha();

    float scale = past + (future - past) * alpha;

    transform.localScale = Vector3.one * scale;

	}
}
