/*
 * Drifts the light toward random points near the target, within size of a spot 2 units above it,
 * and picks a new point after each random wait.
 */
using UnityEngine;
using System.Collections;

public class LightControl : MonoBehaviour {
  public Transform target;
  public float speed;
	public float size = 5f;
  public float maxTime = 5f;
  private Vector3 nextPosition = Vector3.zero;
  public Vector3 velocity = Vector3.zero;

  void Start() {
    transform.position = Vector3.zero;
    StartCoroutine(WaitAndChange(0.0f));
  }

  void Update() {
    // Each frame the light covers a deltaTime*speed share of the remaining distance, so it slows
    // as it nears the point.
    transform.position = Vector3.Lerp(transform.position, nextPosition, Time.deltaTime * speed);
  }

  IEnumerator WaitAndChange(float waitTime) {
    yield return new WaitForSeconds(waitTime);
    nextPosition = target.position + new Vector3(0, 2, 0) + Random.insideUnitSphere * size;
    StartCoroutine(WaitAndChange(Random.value * maxTime));
  }

}
