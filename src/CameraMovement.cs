/*
 * Keeps the camera distance behind and height above a pivot, and turns the pivot by the player's
 * screen position. In look-at mode, Update stops and LateUpdate only rotates toward the given
 * point.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	public Transform lookAt;
	public Transform leftPosition;
	public Transform rightPosition;
	public float height;
	public float distance;
	public float left;
	public float right;
	public float rotateFactor;
	public Vector3 directionLeft;
	public Vector3 directionRight;
	public bool lookatModeEnabled = false;
	public bool lookatLerp;

	void Start () {

	}
	
	void Update () 
	{
		if (lookatModeEnabled) return;
		transform.position = lookAt.position + -lookAt.forward * distance + new Vector3 (0f, height, 0f);
		transform.LookAt (lookAt, Vector3.up);
		
		// Player screen x divided by Screen.width picks the blend. At the left edge the pivot
		// faces leftPosition, and halfway across it faces the midpoint direction. The camera uses
		// this forward on the next frame.
		lookAt.forward = Vector3.Lerp(leftPosition.position - lookAt.position, rightPosition.position -lookAt.position, 
		                              Camera.main.WorldToScreenPoint(GameController.instance.Player.transform.position).x / Screen.width);
	}
	
	public void EnableLookatMode (Transform lookAtPoint)
	{
		this.lookAt = lookAtPoint;
		this.lookatModeEnabled = true;
	}
	
	void OnDrawGizmos () 
	{
		Debug.DrawLine(leftPosition.position, lookAt.position, Color.green);
		Debug.DrawLine(rightPosition.position, lookAt.position, Color.red);
		Debug.DrawLine(rightPosition.position, leftPosition.position , Color.blue);
		
	}
	
	public void LateUpdate () {
		
		if (lookatModeEnabled) {
			if (lookatLerp) {
				Quaternion toPos = Quaternion.LookRotation (lookAt.position - transform.position);
				// Each frame covers a Time.deltaTime fraction of the remaining angle, so the turn
				// slows as it closes in.
				transform.rotation = Quaternion.Slerp(transform.rotation, toPos, Time.deltaTime);
			}
			else {
				transform.LookAt(lookAt);
			}
		}
	}
}
