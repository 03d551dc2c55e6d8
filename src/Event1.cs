using UnityEngine;

public class Event1 : EventX {
	public int coin_count=1;
	public int coinfive_count=1;
	public int cointen_count=1;
	// Use this for initialization
	void Start () {
		initShow(1);
	}
	
	// Update is called once per frame
	void Update () {
		if(!start)
			return;
		// Each coin kind coin[0], coin[1], coin[2] drops by its own count in a single frame, then
		// the event ends.
		MainGame.mg.downGold(coin_count,MainGame.mg.coin[0]);
		MainGame.mg.downGold(coinfive_count,MainGame.mg.coin[1]);
		MainGame.mg.downGold(cointen_count,MainGame.mg.coin[2]);
		exit();
	}
}
