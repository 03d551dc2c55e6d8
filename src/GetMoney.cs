/*
 * Shows a modal overlay: the current GameManager.value drawn in digit sprites over a darkened
 * screen, with a close button in the bottom-right corner. Start lays out the sprites, and OnGUI
 * draws them in design-canvas units on each GUI pass. Update closes the overlay when Fire1 is
 * pressed on the button, zeroing the value and destroying this object. GameManager.setVponShow is
 * set true in Start and false in OnDestroy.
 */
using UnityEngine;
public class GetMoney : MonoBehaviour {
	public Texture FadeTeture;	
	public Texture texture_button;
	private Rect rect_button;
	
	private Sprite sprite_number;
	private Sprite sprite_show;
	private Sprite sprite_explainrect;
	private Sprite sprite_explainicon;
	
	private int value;
	/// <summary>
	/// Position of the right-most digit; paintNumber draws any further digits leftward from here.
	/// </summary>
	private int number_x = 180;
	private int number_y = 326;
	private Rect rect_screen = new Rect(0,0,Main.width,Main.height);
	private Color FadeColor = new Color(0,0,0,0);
	
	void OnDestroy(){
		GameManager.setVponShow(false);
	}
	
	// Use this for initialization
	void Start () {
		GameManager.setVponShow(true);
		// Ten frames in one row, where frame n shows digit n, as paintNumber's setFrame(digit)
		// requires.
		sprite_number = new Sprite(AResources.Load("titlemessage_number"), 10, 1);
		
		sprite_show = new Sprite(AResources.Load("titlemessage"), 1, 1);
		sprite_show.setPosition((Main.width-sprite_show.getWidth())/2,(Main.height-sprite_show.getHeight())/2);
		
		rect_button = new Rect((Main.width-300)/2,sprite_show.getY()+sprite_show.getHeight(),300, 100);
		
		sprite_explainrect= new Sprite(AResources.Load("system/button_set00"), 1, 1);
		sprite_explainrect.setPosition(Main.width-sprite_explainrect.getWidth(),Main.height-sprite_explainrect.getHeight());
		
		sprite_explainicon= new Sprite(AResources.Load("system/button_set01"), 2, 1);
		sprite_explainicon.setFrame(1);
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
	}
	
	public void drawBackground(){
		GUI.DrawTexture(rect_screen ,FadeTeture);
	}
	
	void Update(){
		if(Input.GetButtonDown("Fire1")){
			Vector2 whichPagePos = Gesture.getInstance().getFixDownPos();
			if(sprite_explainrect.isColide(whichPagePos)){
				GameManager.value = 0;
				Destroy(gameObject);
			}
		}
		
	}
	
	void OnGUI(){
		// Everything below is positioned in canvas units, so the scaling must be applied first.
		MainGame.mg.scaleToScreen();
		// Black at 80% alpha tints the fade texture. The previous GUI.color is then restored so
		// later sprites draw untinted.
		FadeColor.a = 0.8f;
		Color oldColor = GUI.color;		
		GUI.color = FadeColor;
		drawBackground();
		GUI.color = oldColor;
		
		sprite_show.paint();
		
		sprite_number.setPosition(number_x ,number_y);
		sprite_number.paintNumber(GameManager.value);
		
		sprite_explainrect.paint();
		sprite_explainicon.paint();
	}
	
	public Vector2 getFixDownPos(){
		Vector2 pos=Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);
		// Unlike Gesture's version, this maps to screen pixels, not canvas units; Update uses
		// Gesture's.
		pos.x*=Screen.width;
		pos.y=(1-pos.y)*Screen.height;
		
		return pos;
	}
}
