/*
 * In-game menu overlay with three stacked buttons and a bottom-right close button drawn over a
 * half-transparent fade. Update and OnGUI do nothing while a spawned achievement or explain object
 * still exists. A tap selects and acts on a button: achievement or explain opens its object, and
 * the third saves the player info and changes scene to Title. The close button restores
 * Time.timeScale to 1 and destroys the menu.
 */
using UnityEngine;

internal class Menu : MonoBehaviour {
	public GameObject gb_changescene;
	Sprite[] sprite;
	int select = 0;
	public GameObject gb_achievement;
	Object achievement;
	public GameObject gb_explain;
	Object explain;
	Color FadeColor = new Color(0, 0, 0, 0);
	Sprite sprite_explainrect;
	Sprite sprite_explainicon;
	public Texture FadeTeture;
	
	private Rect rect_screen = new Rect(0,0,Screen.width,Screen.height);

	private void OnDestroy(){
		GameManager.setVponShow(false);
	}

	void Awake(){
		GameManager.setVponShow(true);
		
		sprite = new Sprite[3];
		sprite[0] = new Sprite(AResources.Load("system/button_set02"),2,1);
		sprite[1] = new Sprite(AResources.Load("system/button_set03"),2,1);
		sprite[2] = new Sprite(AResources.Load("system/button_set13"),2,1);
		sprite_explainrect = new Sprite(AResources.Load("system/button_set00"),1,1);
		sprite_explainrect.setPosition(Main.width-sprite_explainrect.getWidth(),Main.height-sprite_explainrect.getHeight());
		sprite_explainicon = new Sprite(AResources.Load("system/button_set01"),2,1);
		sprite_explainicon.setFrame(1);
		// The icon sits 53 pixels in from the rect's top-left corner.
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
		
		name = "Menu";
	}
	// Update is called once per frame
	void Update () {
		if(achievement!=null)
			return;
		if(explain!=null)
			return;

		if(Input.GetButtonDown("Fire1")) {
			var pos = Gesture.getInstance().getFixDownPos();
			if(sprite_explainrect.isColide(pos)){
				MainGame.mg.mp.playSE(MainGame.mg.ac_button);
				Time.timeScale=1;
				Destroy(gameObject);
				return;
			}else{
				bool click = false;
				// The loop does not stop at the first hit, so if sprites overlap, the last one hit
				// sets select.
				for(int i=0;i<sprite.Length;i++){
					if(sprite[i].isColide(pos)){
						MainGame.mg.mp.playSE(MainGame.mg.ac_button);
						select = i;
						click = true;
					}
				}
				if(!click)
					return;
			}
			switch(select){
			case 0:
				achievement=Instantiate(gb_achievement);
				break;
			case 1:
				explain=Instantiate(gb_explain);
				break;
			case 2:
				// The player info is saved and the time scale restored before the scene changer
				// prefab is instantiated; scene is set on the prefab's ChangeScene first, so the
				// instance takes Title.
				CPlayerInfo.getInstance().save();
				Destroy(gameObject);
				Time.timeScale=1;
				ChangeScene changescene=gb_changescene.GetComponent<ChangeScene>();
				changescene.scene="Title";
				Instantiate(gb_changescene);
				break;
			}
		}
	}
	
	public void drawBackground() {
		GUI.DrawTexture (rect_screen,FadeTeture);
	}

	void OnGUI(){
		if(achievement!=null)
			return;
		if(explain!=null)
			return;

		FadeColor.a = 0.5f;
		Color col = GUI.color;
		GUI.color = FadeColor;
		drawBackground();
		// Called after drawBackground, so the fade has been drawn before whatever transform
		// scaleToScreen applies.
		MainGame.mg.scaleToScreen();
		GUI.color =col;
		
		// Centres the three buttons vertically: with Main.height 800 and a 100-pixel button, top
		// is 250 and the buttons sit at 250, 350 and 450.
		int top = (Main.height-sprite[0].getHeight()*3)/2;
		
		for(int i=0;i<sprite.Length;i++){
			if(select==i)
				sprite[i].setFrame(1);
			else
				sprite[i].setFrame(0);
			sprite[i].setPosition((Main.width - sprite[i].getWidth())/2,top+sprite[0].getHeight()*i);
			sprite[i].paint();
		}
		sprite_explainrect.paint();
		sprite_explainicon.paint();
	}
	public Vector2 getFixDownPos() {
		// Viewport y grows upward, so 1 - y flips it to a top-left origin in pixels: on a
		// 480-pixel-high screen, viewport y 0.25 gives 360.
		Vector2 result = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		result.x *= Screen.width;
		result.y = (1-result.y) * Screen.height;
		return result;
	}

}
