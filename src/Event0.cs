using UnityEngine;

public class Event0 : EventX {
	public int count=3;
	// Use this for initialization
	void Start () {
		initShow(0);
	}
	
	// Update is called once per frame
	void Update () {
		if(!start)
			return;
		// On the first frame start is true, this drops count silver coins at once and ends the
		// event.
		MainGame.mg.downGold(count,MainGame.mg.sliver);
		exit();
	}
}
