/*
 * Keeps the camera behind lookAt at a fixed distance, raises it by up to 5 units as the mouse
 * moves up, and steers lookAt's facing by the mouse's horizontal position.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {

	public Transform lookAt;
	
	public float height;
	public float distance;
	
	public float left;
	public float right;
	
	public float rotateFactor;
	
	public Vector3 directionLeft;
	public Vector3 directionRight;
	Vector3 lastDirection;
	
	void Update () {
		transform.position = lookAt.position + (-lookAt.forward * distance) + new Vector3(0.0f, Mathf.Lerp(height, height + 5.0f, Input.mousePosition.y / Screen.height), 0.0f);
		transform.LookAt(lookAt, Vector3.up);
		// The mouse-chosen direction is added to last frame's facing, so the heading drifts toward
		// it instead of snapping; lastDirection starts at zero.
		lookAt.forward = lastDirection + Vector3.Lerp(directionLeft, directionRight, Input.mousePosition.x / Screen.width);
		lastDirection = lookAt.forward;
	}
}
