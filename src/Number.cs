using UnityEngine;

/// <summary>
/// One digit on a 3D object: a frame of its material's 10 × 1 sheet.
/// </summary>
public class Number : MonoBehaviour {
	private MaterialSprite ms;
	
	// The sprite is made on first use, because MainGame.Awake may call this before this Awake.
	public void setNumber(int digit, bool up){
		if(ms==null)
			ms=new MaterialSprite(GetComponent<MeshRenderer>().material,10,1);
		ms.setFrame(digit);
		if(up){
			Animation an=GetComponent<Animation>();
			if(an!=null)
				an.Play();
		}
	}
}
