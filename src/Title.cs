/*
 * Title screen controller. The first tap outside the language button hides Plane03 and button_a,
 * plays the logo animation and a tear sound. Later taps hit-test the start, achievement and info
 * objects to load CoinPush, open ShowGameCenter, or open an About panel. While an About,
 * ShowGameCenter or ALanguage panel is open, Update and OnGUI serve only that panel, checked in
 * that order, and drop it when its update returns true. Escape saves the player info and quits.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	public GameObject start;
	public GameObject achievement;
	public GameObject info;
	public GameObject logo;
	public GUISkin gui;
	
	Animation an;
	About about;
	ALanguage alanguage;
	ShowGameCenter sgc;
	
	public Texture FadeTeture;
	
	private Rect rect_screen = new Rect(0,0,Screen.width,Screen.height);
	
	public GameObject changescene;
	
	public MusicPlayer mp;
	public AudioClip ac_tear;

	Sprite sprite_button;
	
	private void OnDestroy(){
		GameManager.setVponShow(false);
	}
	
	void Awake(){
		GameManager.setVponShow(true);
		mp=new MusicPlayer(gameObject);
	}
	
	// Use this for initialization
	void Start () {
		// The texture name ends with the current language index, so this sprite has to be rebuilt
		// whenever the language changes.
		sprite_button = new Sprite((Texture)Resources.Load("buttonup_lang"+ALanguage.getInstace().getLanguageIndex()),1,1);
		sprite_button.setPosition(Main.width-sprite_button.getWidth(),100);

		achievement.SetActiveRecursively(false);
	}
	
	void OnGUI(){
		
		if(about!=null){
			about.OnGUI();
			return;
		}
		if(sgc!=null){
			sgc.OnGUI();
			return;
		}
		if(alanguage!=null){
			alanguage.OnGUI();
			return;
		}
		GUIUtility.ScaleAroundPivot(GameManager.ScreenScale, GameManager.pivotPoint);
		sprite_button.paint();
	}
	
	public void drawBackground() {
		GUI.DrawTexture (rect_screen,FadeTeture);
	}
	
	// Update is called once per frame
	void Update () {
		if(about!=null){
			if(about.update())
				about=null;
			return;
		}
		if(sgc!=null){
			if(sgc.update())
				sgc=null;
			return;
		}
		if(alanguage!=null){
			if(alanguage.Update()){
				// The language is applied before the AResources components below are re-run
				// through Awake, so these objects reload for the new language; each one is skipped
				// if it cannot be found.
				ALanguage.getInstace().setLanguage(alanguage.getLanguage());
	
				alanguage=null;
				if(GameObject.Find("Plane01")!=null){
					AResources a = GameObject.Find("Plane01").GetComponent<AResources>();
					a.Awake();
				}

				if(GameObject.Find("Plane03")!=null){
					AResources a = GameObject.Find("Plane03").GetComponent<AResources>();
					a.Awake();
				}

				if(GameObject.Find("button_b_achieven")!=null){
					AResources a = GameObject.Find("button_b_achieven").GetComponent<AResources>();
					a.Awake();
				}

				if(GameObject.Find("button_b_info")!=null){
					AResources a = GameObject.Find("button_b_info").GetComponent<AResources>();
					a.Awake();
				}

				if(GameObject.Find("button_b_start")!=null){
					AResources a = GameObject.Find("button_b_start").GetComponent<AResources>();
					a.Awake();
				}
				sprite_button = new Sprite((Texture)Resources.Load("buttonup_lang"+ALanguage.getInstace().getLanguageIndex()),1,1);
				sprite_button.setPosition(Main.width-sprite_button.getWidth(),100);
			
			}
			return;
		}
		if(Input.GetButtonDown("Fire1")){
			if(sprite_button.isColide(GameManager.getFixDownPos(Main.width,Main.height))){
				alanguage = new ALanguage();
				alanguage.Awake();
				alanguage.isshowreturn=true;
			}else if(an==null){
				GameObject gb=GameObject.Find("Plane03");
				gb.active=false;
				GameObject gb1=GameObject.Find("button_a");
				gb1.active=false;
				
				an=(Animation)logo.GetComponent("Animation");
				an.Play();
				
				
				mp.playSE(ac_tear);
			}else{
				if(isColide(start)){
					ChangeScene changescene=this.changescene.GetComponent<ChangeScene>();
					changescene.scene="CoinPush";
					Destroy(gameObject);
					Instantiate(this.changescene);
				}else if(isColide(achievement)){
					sgc = new ShowGameCenter(this);
				}else if(isColide(info)){
					Camera cam=(Camera)GameObject.Find("Main Camera").GetComponent("Camera");
					about = new About(gui,cam);
				}
			}
		}else if(Input.GetKeyDown(KeyCode.Escape)){
		
			CPlayerInfo.getInstance().save();
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Tests the mouse's world point against a box centred on the object, sized lossyScale times
	/// 10. For an object at x 0 with scale 0.5, w is 5 and the box spans -2.5 to 2.5. Because mw
	/// widens only the lower bound, a hit counts for mx from -3.5 to 2.5.
	/// </summary>
	public static bool isColide(GameObject gb){
		Vector3 mm=Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		float mx=mm.x;
		float my=mm.y;
		
		float mw=1;
		float mh=1;
		
		
	
		float w=gb.transform.lossyScale.x*10;
		float h=gb.transform.lossyScale.y*10;
		
		float x=gb.transform.position.x-w/2;
		float y=gb.transform.position.y-h/2;
		
		if(mx+mw>=x && my+mh>=y && x+w>=mx && y+h>=my)
				return true;
		return false;
	}
	
	private Rect getTextureRect(Texture text,int x,int y){
		return new Rect(x,y,text.width,text.height);
	}
}
