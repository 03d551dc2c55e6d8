/*
 * Start shows the two colliders. The first Update finds coindozer/movering, loops movering_move,
 * starts a time1 timer and a looping sound, and tells the DestoryTrigger on gb_destoryhole to
 * start adding money.
 */
using UnityEngine;
using System.Collections;

public class Event7 : EventX {
	Animation an;
	AnimationState ass;
	CTimer ct=new CTimer();
	public float time1=30;
	public GameObject[] gb_colider=new GameObject[2];
	bool b;
	public GameObject gb_destoryhole;
	public AudioClip ac_180;
	private AudioSource as_bgm;
	// Use this for initialization
	void Start () {
		initShow(7);
		an=null;
		gb_colider[0].SetActiveRecursively(true);
		gb_colider[1].SetActiveRecursively(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(an==null){
			GameObject gb=GameObject.Find("coindozer").transform.FindChild("movering").gameObject;
			an=gb.GetComponent<Animation>();
			ass=an.PlayQueued("movering_move");
			ass.wrapMode=WrapMode.Loop;
			ct.setIntervalTime(time1);
			ct.start();
			as_bgm=MainGame.mg.mp.playSEReplay(ac_180);
			
			DestoryTrigger dt=gb_destoryhole.GetComponent<DestoryTrigger>();
			dt.startAddMoney();
		}
		
		// b makes this closing run only once, even if the timer reports on later frames.
		if(ct.updateTime() && !b){
			b=true;
			gb_colider[0].SetActiveRecursively(false);
			gb_colider[1].SetActiveRecursively(false);
			
			// Disabling the looping state before queuing the reverse one stops the loop from
			// running beside it; the reverse starts at the clip's end with speed -1.
			ass.enabled=false;
			ass=null;
			
			ass=an.PlayQueued("movering_move");
			ass.speed=-1;
			ass.time=ass.length;
			
			DestoryTrigger dt=gb_destoryhole.GetComponent<DestoryTrigger>();
			dt.stopAddMoney();
			
			as_bgm.Stop();
			exit();
		}
	}
	
	IEnumerator closeGameObject_ie(){
		ass.enabled=false;
		ass=null;
		ass=an.PlayQueued("movering_move");
		ass.speed=-1;
			
		
		DestoryTrigger dt=gb_destoryhole.GetComponent<DestoryTrigger>();
		dt.stopAddMoney();
		yield return null;
		ass.enabled=false;
		ass=null;
		as_bgm.Stop();
		exit();
	}
}
