using UnityEngine;

public class Event3 : EventX {
	
	// Use this for initialization
	void Start () {
		initShow(3);
	}
	
	// Update is called once per frame
	void Update () {
		if(!start)
			return;
		// Grants one slot spin on the first frame start is true, then ends.
		CPlayerInfo.getInstance().addSlotCount(1);
		exit();
	}
}
