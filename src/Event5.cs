/*
 * Shows gb_ele with its two colliders for a timed period. Start plays ele_move forward with a
 * looping sound, then the run coroutine waits time2 seconds when isExStoreTime reports true,
 * otherwise time1.
 */
using UnityEngine;
using System.Collections;

public class Event5 : EventX {
	Animation an;
	AnimationState asa;
	AudioSource as_bgm;
	public float time1=30;
	public float time2=50;
	public GameObject[] gb_colider=new GameObject[2];
	public AudioClip ac_storebarry;
	void Start () {
		initShow(5);
		
		
		MainGame.mg.gb_ele.SetActiveRecursively(true);
		an=MainGame.mg.gb_ele.GetComponent<Animation>();
		
		gb_colider[0].SetActiveRecursively(true);
		gb_colider[1].SetActiveRecursively(true);
		an.PlayQueued("ele_move");
		
		as_bgm=MainGame.mg.mp.playSEReplay(ac_storebarry);
		
		if(CPlayerInfo.getInstance().isExStoreTime())
			StartCoroutine(run(0,time2));
		else
			StartCoroutine(run(0,time1));
	}
	
	IEnumerator run(float time,float end){
		AnimationState ass = null;
		int step=0;
		while(step!=2){
			time+=Time.deltaTime;
			if(step==0){
				if(time>=end){
					ass=an.PlayQueued("ele_move");
					// Starting at the clip's end with speed -1 plays ele_move backwards; when that
					// queued state compares as null, step 1 stops the sound, hides everything and
					// exits.
					ass.speed = -1;
					ass.time=ass.length;
					step=1;
				}
			}else if(step==1){
				if(ass==null){
					as_bgm.Stop();
					gb_colider[0].SetActiveRecursively(false);
					gb_colider[1].SetActiveRecursively(false);
					MainGame.mg.gb_ele.SetActiveRecursively(false);
					step=2;
					exit();
				}
			}
			yield return null;
		}
	}
}
