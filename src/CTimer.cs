using UnityEngine;

/// <summary>
/// Counts scaled time from start(); updateTime reports true once the interval is reached.
/// </summary>
public class CTimer {
	private float intervaltime;
	private float time;
	
	public void setIntervalTime(float intervaltime){
		this.intervaltime=intervaltime;
	}
	
	public void start(){
		time=0;
	}
	
	public bool updateTime(){
		time+=Time.deltaTime;
		return time>=intervaltime;
	}
}
