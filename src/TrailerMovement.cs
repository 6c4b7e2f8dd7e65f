/*
 * Keeps the camera distance behind and height above lookAt, and turns lookAt between directionLeft
 * and directionRight by the player's horizontal screen position. It faces left at x 0 and right at
 * the screen width.
 */
using UnityEngine;

public class TrailerMovement : MonoBehaviour {
	
	public Transform lookAt;
	public float height;
	public float distance;
	public float left;
	public float right;
	public float rotateFactor;
	public Vector3 directionLeft;
	public Vector3 directionRight;

	void Update () 
	{
		transform.position = lookAt.position + -lookAt.forward * distance + new Vector3 (0f, height, 0f);
		transform.LookAt (lookAt, Vector3.up);

		lookAt.forward = Vector3.Lerp(directionLeft, directionRight, 
		                              Camera.main.WorldToScreenPoint(GameController.instance.Player.transform.position).x / Screen.width);
	}
}
