/*
 * Chains events by instantiating gevent entries 2, 5, 8 and 6 in that order, each only after the
 * previous instance compares as null, then drops three gold and exits.
 */
using UnityEngine;

internal class Event9 : EventX {
	int step;
	GameObject gb;
	bool isrun;
	// Use this for initialization
	void Start () {
		initShow(9);
	}
	
	// Update is called once per frame
	void Update () {
		if(!start)
			return;
		switch(step){
		case 0:
			runEvent(2);
			break;
		case 1:
			runEvent(5);
			break;
		case 2:
			runEvent(8);
			break;
		case 3:
			runEvent(6);
			break;
		case 4:
			MainGame.mg.downGold(3,MainGame.mg.gold);
			exit();
			break;
		}
	}
	void runEvent(int index){
		if(!isrun){
			gb=(GameObject)Instantiate(MainGame.mg.gevent[index]);
			isrun=true;
		}else if(gb==null){
			isrun=false;
			step++;
		}
	}
}
