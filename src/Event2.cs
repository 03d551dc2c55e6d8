/*
 * Plays the moveclip box_move animation once, or three times when the player info reports
 * isAngleBox, then hides the moveclip and exits. Each pass reuses the existing chest child or
 * instantiates one at chancebox1, makes it kinematic and parents it to the moveclip so it rides
 * the animation; Update starts the next pass only after asa compares as null.
 */
using UnityEngine;

public class Event2 : EventX {

	AnimationState asa;
	private int count=1;
	public AudioClip ac_anglebox;

	private GameObject gb;
	private Vector3 pos;
	private Transform t;

	public float speed=1.1f;

	void Start () {
		initShow(2);

		if(CPlayerInfo.getInstance().isAngleBox())
			count=3;

		gb=MainGame.mg.moveclip;
		gb.SetActiveRecursively(true);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!start)
			return;
		if(asa==null){
			if(count<=0){
				gb.SetActiveRecursively(false);
				exit();
			}else{
				moveAngleBox();
				count--;
			}
		}
	}

	private void moveAngleBox(){
		MainGame.mg.mp.playSE(ac_anglebox);
		pos=gb.transform.FindChild("chancebox1").transform.position;
		t=gb.transform.FindChild("chest");
		GameObject box=null;
		if(t==null){
			box=(GameObject)Instantiate(MainGame.mg.chest,pos,Quaternion.identity);
			box.name="chest";
			box.transform.parent=MainGame.mg.saveobjects.transform;		
		}else{
			box=t.gameObject;
		}

		box.rigidbody.isKinematic=true;
		box.transform.parent=this.gb.transform;
		Animation an=this.gb.GetComponent<Animation>();
		asa=an.PlayQueued("box_move");
		asa.speed=speed;
	}

}
