using UnityEngine;

/// <summary>
/// Held by the menus and never called.
/// </summary>
public class GUIIxleRix : MonoBehaviour {
}
