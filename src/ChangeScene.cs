/*
 * Loads the scene named in its scene field as soon as it starts.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {
	public string scene;
	
	void Start(){
		Application.LoadLevel(scene);
	}
}
