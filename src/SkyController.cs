/*
 * Keeps the sky object centred on the main camera every frame.
 */
using UnityEngine;

public class SkyController : MonoBehaviour {

  public void Update() {
    transform.position = Camera.main.transform.position;
  }
}
