/*
 * Plays three long push animations in a row with a looping push sound, starting on a random pusher
 * from 0 to 2 and stepping the index modulo 3, for example 2, 0, 1.
 */
using UnityEngine;

public class Event8 : EventX {
	Animation an;
	AnimationState asa;
	int r;
	int count;
	public AudioClip ac_push;
	AudioSource as_bgm;

	// Use this for initialization
	void Start () {
		initShow(8);
	}
	
	// Update is called once per frame
	void Update () {
		// an stays null only until the first pushAnimation call sets it, so this block runs once
		// and sets count to 1.
		if(an==null){
			r=Random.Range(0,3);

			pushAnimation(r);
			r=(r+1) %3;
			
			as_bgm=MainGame.mg.mp.playSEReplay(ac_push);
			count=1;
		}
		
		if(asa==null){
			// count holds how many pushes have been started; after the third finishes, each pusher
			// loops its normal_i idle, the sound stops and the event exits.
			if(count==3){
				for(int i=0;i<MainGame.mg.push.Length;i++){
					GameObject gb=MainGame.mg.push[i];
					Animation an2=gb.GetComponent<Animation>();
					an2.PlayQueued("normal_"+i);
					an2.wrapMode=WrapMode.Loop;
				}
				as_bgm.Stop();
				exit();
			}else{
				pushAnimation(r);
				r=(r+1) %3;
				count++;
			}
		}
	}
	
	public void pushAnimation(int index){
		for(int i=0;i<MainGame.mg.push.Length;i++){
			GameObject gb=MainGame.mg.push[i];
			Animation an=gb.GetComponent<Animation>();
			
			an.wrapMode=WrapMode.Once;
		}
	
		GameObject gb1=MainGame.mg.push[index];
		an=gb1.GetComponent<Animation>();
		an.wrapMode=WrapMode.Once;
		
		asa=an.PlayQueued("long_"+index);
	}
}
