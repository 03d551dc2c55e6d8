/*
 * Turns the Fire1 button and the pointer position into gesture callbacks (down, scroll,
 * show-press, long-press, single-tap, fling, up) for every registered listener. One instance
 * registers itself in Awake and is reached through getInstance. Update polls the button each
 * frame. The press, drag and release handlers share the start point, the previous point, the hold
 * time and the last per-frame movement.
 */
using UnityEngine;
using System.Collections;

public class Gesture : MonoBehaviour {
	
	private static Gesture instance = null;
	private bool downlong = false;
	private bool scroll = false;
	/// <summary>
	/// Tap window in seconds: a release counts as a tap only if the hold lasted strictly between
	/// these two bounds.
	/// </summary>
	private static float[] tap_time=new float[]{0,0.5f};
	
	private float downtime;
	/// <summary>
	/// Real time at the end of the previous Update, used to accumulate hold time.
	/// </summary>
	private float lastframe;
	private float dx,dy;
	
	private Vector2 startpos;
	private Vector2 oldpos;
	ArrayList al=new ArrayList();
	
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public static Gesture getInstance(){
		return instance;
	}
	
	/// <summary>
	/// Replaces all current listeners with this one.
	/// </summary>
	public void addListenerOnly(OnGestureListener listener){
		al.Clear();
		al.Add(listener);
	}
	
	public void addListener(OnGestureListener listener){
		al.Add(listener);
	}
	
	public void removeListener(OnGestureListener listener){
		al.Remove(listener);	
	}
	
	// Update is called once per frame
	void Update () {
		// On the press frame both mouseDown and mouseDrag run, so scroll callbacks can begin on
		// that same frame.
		if(Input.GetButtonDown("Fire1"))
			mouseDown();
		if(Input.GetButtonUp("Fire1"))
			mouseRelease();
		if(Input.GetButton("Fire1"))
			mouseDrag();
		lastframe=Time.realtimeSinceStartup;
	}
	
	private bool isLongDown(){
		// Returns true only once per press, on the first drag after more than 2 seconds of
		// holding. mouseRelease resets the flag.
		if(!downlong&&downtime>2){
			downlong=true;
			return true;
		}
		return false;
	}
	
	private void mouseDown(){
		startpos= getChangePos();
		oldpos=getChangePos();
		downtime=0;
		
		scroll=true;
		
		for(int i=0;i<al.Count;i++){
			OnGestureListener listener=(OnGestureListener)al[i];
			listener.onDown(startpos);
		}
	}
	
	private void  mouseDrag(){
		// Real seconds, so the hold time runs on while the game is paused.
		downtime+=Time.realtimeSinceStartup-lastframe;
		bool longdown=isLongDown();
		for(int i=0;i<al.Count;i++){
			OnGestureListener listener=(OnGestureListener)al[i];
			// dx and dy hold the movement since the previous drag frame, and mouseRelease reuses
			// their last values for the fling speed.
			dx=getChangePos().x-oldpos.x;
			dy=getChangePos().y-oldpos.y;

			if(scroll){
				listener.onScroll(startpos,getChangePos(),dx,dy);
			}
			
			if(longdown){	
				if(dx==0 && dy==0){
					listener.onShowPress(getChangePos());	
				}
				listener.onLongPress(getChangePos());
			}
		}
		oldpos= getChangePos();
	}
	
	private void  mouseRelease(){
		downlong=false;
		scroll=false;
		
		for(int i=0;i<al.Count;i++){
			OnGestureListener listener=(OnGestureListener)al[i];
			float distx=getChangePos().x-startpos.x;
			float disty=getChangePos().y-startpos.y;
			// A tap needs a hold between 0 and 0.5 s and no movement at all from the press point.
			if(downtime>tap_time[0]&&downtime<tap_time[1] && distx==0 && disty==0){		
					listener.onSingleTapUp(getChangePos());
			}
			// Speed is the last drag frame's movement divided by the total hold time. For example,
			// dx 60 over a 0.5 s hold gives 120, above the threshold of 30.
			if(Mathf.Abs(dx/downtime)>30||Mathf.Abs(dy/downtime)>30){
				listener.onFling(startpos,getChangePos(),dx/downtime,dy/downtime);
			}
		}
		// onUp goes to the listeners only after tap and fling have been delivered to all of them.
		for(int i=0;i<al.Count;i++){
			OnGestureListener listener=(OnGestureListener)al[i];
			listener.onUp(getChangePos());
		}
	}

	
	public Vector2 getChangePos(){
		// Screen pixels with y flipped so the origin is at the top-left.
		Vector2 p=new Vector2();
		p.x=Input.mousePosition.x;
		p.y=Screen.height-Input.mousePosition.y;
		
		return p;
	}
	
	public Vector2 getFixDownPos(){
		Vector2 pos=Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		pos.x*=Main.width;
		pos.y=(1-pos.y)*Main.height;
		
		return pos;
	}
}
