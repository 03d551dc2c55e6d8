using UnityEngine;

public class GCTestObject : MonoBehaviour
{
	public	GUIText		statusText;
	public	GCTestObject()
	{
	
	}

	//Awake is called immediately after the script instance is being loaded/attached.
	//The order in which Start(), Awake() and OnEnable() are called is fixed and deterministic.
	void	Awake()
	{
		// Fixes the object's name to "GCTestObject" so status messages addressed by name reach it.
		this.name = "" + this.GetType();
	}

	//--- receive from native status
	public	void	receiveTime(string	data)
	{
		statusText.text = data;
	}
}
