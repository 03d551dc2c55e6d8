using UnityEngine;

public class A3DButton : MonoBehaviour {
	
	/// <summary>
	/// The same world-space test as Title.isColide: the box is lossyScale × 10 centred on the
	/// position, the pointer 1×1.
	/// </summary>
	public bool isDown(){
		Vector3 mm=Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		float mx=mm.x;
		float my=mm.y;
		
		float mw=1;
		float mh=1;
		
		float w=transform.lossyScale.x*10;
		float h=transform.lossyScale.y*10;
		
		float x=transform.position.x-w/2;
		float y=transform.position.y-h/2;
		
		if(mx+mw>=x && my+mh>=y && x+w>=mx && y+h>=my)
				return true;
		return false;
	}
}
