/*
 * Activates both gb_solider objects, plays their ele_l and ele_r openings and every child
 * animation, and starts a timer of time2 seconds when isVibrate reports true, otherwise time1. The
 * closeSolider coroutine applies forceAll at a fixed rhythm until the timer reports, then plays
 * both openings in reverse; on a later frame where the timer reports again and both reverse states
 * compare as null, it hides the soldiers, stops the sound, exits and ends the loop.
 */
using UnityEngine;
using System.Collections;

internal class Event6 : EventX {
	Animation an;
	CTimer ct=new CTimer();
	Vector3 oldshock;
	Vector3 shock;
	float Frequency=0.50f;  //振動間隔 
	public GameObject gb_desk;
	AudioSource as_bgm;
	public float time1=14;
	public float time2=35;
	public AudioClip ac_solider;
	int powerup1 = 30;
	int powerfront1 = 10;
	
	int powerup2 = 30;
	int powerfront2 = 10;
	float ftime;
	
	void Start () {
		initShow(6);
		
		MainGame.mg.gb_solider[0].SetActiveRecursively(true);
		MainGame.mg.gb_solider[1].SetActiveRecursively(true);
		
		Animation an1=MainGame.mg.gb_solider[0].GetComponent<Animation>();
		oldshock=gb_desk.transform.position;
		shock=oldshock;
		
		an1["ele_l"].time=0;
		// Forces a positive speed from time 0, so the opening runs forward even if this state was
		// left with zero or negative speed.
		if(an1["ele_l"].speed<=0)
			an1["ele_l"].speed=1;
		
		an1.Play();
		
		Animation an2=MainGame.mg.gb_solider[1].GetComponent<Animation>();
		an2["ele_r"].time=0;
		if(an2["ele_r"].speed<=0)
			an2["ele_r"].speed=1;
		
		an2.Play();
		for(int i=0;i<MainGame.mg.gb_solider.Length;i++){
			for(int j=0;j<MainGame.mg.gb_solider[i].transform.childCount;j++){
				Animation an=MainGame.mg.gb_solider[i].transform.GetChild(j).GetComponent<Animation>();
				an.Play();
			}
		}
		
			
		if(CPlayerInfo.getInstance().isVibrate())
			ct.setIntervalTime(time2);
		else
			ct.setIntervalTime(time1);
			
			
		ct.start();
		
		as_bgm=MainGame.mg.mp.playSEReplay(ac_solider);
		
		StartCoroutine(closeSolider(an1,an2));
	}
	IEnumerator closeSolider(Animation an1,Animation an2){
		bool waitback=false;
		AnimationState aas1=null;
		AnimationState aas2=null;
		while(true){
		
			ftime += Time.deltaTime;
			
			if(ct.updateTime()){
				// waitback makes the reverse playback start only once; later timer reports just
				// check whether both reverse states are gone.
				if(!waitback){
					gb_desk.transform.position=oldshock;
					aas1=an1.PlayQueued("ele_l");
					aas1.time=aas1.length;
					aas1.speed=-1;
					
					aas2=an2.PlayQueued("ele_r");
					aas2.time=aas2.length;
					aas2.speed=-1;
					waitback=true;
				}
				else if( aas1==null && aas2==null){
					
					
					MainGame.mg.gb_solider[0].SetActiveRecursively(false);
					MainGame.mg.gb_solider[1].SetActiveRecursively(false);
					as_bgm.Stop();
					exit();
					
					break;
				}
				
			}else if(ftime > Frequency ){
				// Subtracting instead of zeroing keeps the remainder, so the rhythm stays near
				// Frequency: 0.53 seconds becomes 0.03, and the next force comes about 0.47
				// seconds later.
				ftime -= Frequency;
				Vector3 v=Vector3.zero;
				v.x++;
				
				float y=Random.Range( 0, 20) * 50/100f;
				float z=Random.Range(-2, 2) * 5/100f;
				v.y += y;
				v.z += z;
				MainGame.mg.forceAll(powerup1,powerfront1,powerup2,powerfront2);
			}
			yield return null;
		}
	}
}
