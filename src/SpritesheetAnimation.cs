using UnityEngine;

/// <summary>
/// Added to the game play object by name; nothing calls a member of it.
/// </summary>
public class SpritesheetAnimation : MonoBehaviour {
}
