using UnityEngine;

/// <summary>
/// Marks a coin or prize: fired by the player, dropped from above, or laid at the start.
/// </summary>
public class Gold : MonoBehaviour {
	public bool isfire;
	public bool isupvalue;
	public bool init;
}
