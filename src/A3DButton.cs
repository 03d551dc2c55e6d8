using UnityEngine;

public class A3DButton : MonoBehaviour {
	
	/// <summary>
	/// The pointer lies on this button: the world-space test the title's buttons use.
	/// </summary>
	public bool isDown(){
		return Title.isColide(gameObject);
	}
}
