using UnityEngine;

/// <summary>
/// The slot reel: run() spins it for two seconds, then it shows the picked event and waits in
/// RESULT until MainGame takes the result.
/// </summary>
public class Slot : MonoBehaviour {
	public enum STATE { STANDBY, RUN, RESULT }
	public STATE state=STATE.STANDBY;
	private static float spintime=2;
	private float time;
	private int result;
	private MaterialSprite ms;
	
	void Awake(){
		ms=new MaterialSprite(GetComponent<MeshRenderer>().material,10,1);
	}
	
	public void run(){
		time=0;
		state=STATE.RUN;
	}
	
	void Update(){
		if(state==STATE.RUN){
			time+=Time.deltaTime;
			if(time>=spintime){
				result=SetData.sd.getSlotValue();
				ms.setFrame(result);
				state=STATE.RESULT;
			}
		}
	}
	
	public int getResult(){
		return result;
	}
}
