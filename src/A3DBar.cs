using UnityEngine;

public class A3DBar : MonoBehaviour {
	private float scalex;
	
	void Awake(){
		scalex=transform.localScale.x;
	}
	
	/// <summary>
	/// The x scale becomes percent of the x scale at Awake.
	/// </summary>
	public void setPercent(float percent){
		Vector3 v=transform.localScale;
		v.x=scalex*percent/100;
		transform.localScale=v;
	}
}
