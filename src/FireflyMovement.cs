/*
 * Wanders a light around the origin. A coroutine picks a new random point and target brightness
 * after random waits, and Update steers the heading toward that point and eases the light's
 * intensity toward the target.
 */
using UnityEngine;
using System.Collections;

public class FireflyMovement : MonoBehaviour {

  public float speed;
  public float turnigSpeed;
  float nextIntensity;
  public float spawnSize = 5f;
  public float maxChangeDirectionTime = 5;
  public float minChangeDirectionTime = 1;
  // direction of firefly
  private Vector3 nextPosition = Vector3.zero;
  private Vector3 nextPosition2 = Vector3.zero;
  private Vector3 velocity = Vector3.zero;
  private Vector3 direction = Vector3.zero;
  private Vector3 newDirection = Vector3.zero;

  void Start() {
    transform.position = Vector3.zero;
    StartCoroutine(WaitAndChange(0.0f));
    direction = Vector3.right;
  }

  void Update() {

    //position of firefly is changed each update
    direction = new Vector3(Mathf.Lerp(direction.x, newDirection.x, turnigSpeed * Time.smoothDeltaTime), Mathf.Lerp(direction.y, newDirection.y, turnigSpeed * Time.smoothDeltaTime), Mathf.Lerp(direction.z, newDirection.z, turnigSpeed * Time.smoothDeltaTime)).normalized;
    velocity = direction * speed * Time.smoothDeltaTime;
    transform.position += velocity;
    light.intensity = Mathf.Lerp(light.intensity, nextIntensity, Time.deltaTime);
  }

  //wait function
  IEnumerator WaitAndChange(float waitTime) {
    yield return new WaitForSeconds(waitTime);
    // The heading aims at the point chosen on the previous call, so each target lags one pick
    // behind the newest random point.
    nextPosition = nextPosition2;
    nextPosition2 = Random.insideUnitSphere * spawnSize;
    newDirection = (nextPosition - transform.position).normalized;
    nextIntensity = (Random.value) * 1f;
    // Each run schedules the next one, with a wait between 0 and maxChangeDirectionTime seconds.
    StartCoroutine(WaitAndChange(Random.value * maxChangeDirectionTime));
  }

  /// <summary>
  /// Evaluates a quadratic Bézier, (1-T)^2 A + 2(1-T)T B + T^2 C; with T 0.5 this gives A/4 + B/2 +
  /// C/4.
  /// </summary>
  Vector3 BezierQuadratic(Vector3 InputA, Vector3 InputB, Vector3 InputC, float T) {
    Vector3 tempResult;
    float tempEndPoint = 1f - T;
    float tempInbetweenPoint = T;
    float tempSquaredEndPoint = tempEndPoint * tempEndPoint;
    float tempFirstTerm = tempEndPoint * tempInbetweenPoint * 2;
    float tempSquaredInbetweenPoint = tempInbetweenPoint * tempInbetweenPoint;
    tempResult.x = InputA.x * tempSquaredEndPoint + InputB.x * tempFirstTerm + InputC.x * tempSquaredInbetweenPoint;
    tempResult.y = InputA.y * tempSquaredEndPoint + InputB.y * tempFirstTerm + InputC.y * tempSquaredInbetweenPoint;
    tempResult.z = InputA.z * tempSquaredEndPoint + InputB.z * tempFirstTerm + InputC.z * tempSquaredInbetweenPoint;
    return tempResult;
  }
}
