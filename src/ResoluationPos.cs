/*
 * Awake sets pos2 and rot2 (Euler degrees) as the local transform only when getScreenType returns
 * 1, which happens for screen heights 480 and 960.
 */
using UnityEngine;

internal class ResoluationPos : MonoBehaviour {
	public Vector3 pos2;
	public Vector3 rot2;
	void Awake(){
		if(getScreenType()==1){
			transform.localPosition=pos2;
			transform.localRotation=Quaternion.Euler(rot2);
		}
	}
	public static int getScreenType(){
		if(Screen.height==854)
			return 0;
		else if(Screen.height==800)
			return 0;
		else if(Screen.height==480)
			return 1;
		else if(Screen.height==960)
			return 1;
		return 0;
	}
}
