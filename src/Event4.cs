/*
 * From Start, plays a looping push sound and one push animation with a random index from 0 to 2.
 * Once asa compares as null, it stops the sound, queues each pusher's looping normal_i idle and
 * exits.
 */
using UnityEngine;

public class Event4 : EventX {
	AudioSource as_bgm;
	AnimationState asa;
	public AudioClip ac_pushlong;
	// Use this for initialization
	void Start () {
		initShow(4);
		as_bgm=MainGame.mg.mp.playSEReplay(ac_pushlong);
		asa=MainGame.mg.pushAnimation(Random.Range(0,3));
	}
	
	// Update is called once per frame
	void Update () {
		if(asa==null){
			as_bgm.Stop();
			for(int i=0;i<MainGame.mg.push.Length;i++){
				GameObject gb=MainGame.mg.push[i];
				Animation an=gb.GetComponent<Animation>();
				AnimationState idle=an.PlayQueued("normal_"+i);
				idle.wrapMode=WrapMode.Loop;
			}
			exit();
		}
	}
}
