/*
 * Holds four animation clip names as static strings so other code can refer to them by field.
 */
using UnityEngine;

public class PlanetAnimation : MonoBehaviour {

	public static string animationNameOpenSlightly = "open_slightly";
	public static string animationNameOpenFully = "open_fully";
	public static string animationNameClose = "close";
	public static string animationNameRumbleExplode = "rumble_explode";
}
