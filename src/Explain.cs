/*
 * Each OnGUI paints a page, a button rect and an icon over them. When a press this frame hits the
 * rect, it plays a button sound and destroys its own object.
 */
using UnityEngine;

/// <summary>
/// The how-to-play window of the menu: a page and the close button.
/// </summary>
public class Explain : MonoBehaviour {
	private Sprite sprite_page;
	private Sprite sprite_explainrect;
	private Sprite sprite_explainicon;
	
	void Awake(){
		sprite_page=new Sprite(AResources.Load("explain/explain00"),1,1);
		
		sprite_explainrect=new Sprite(AResources.Load("system/button_set00"),1,1);
		sprite_explainrect.setPosition(310,Main.height-sprite_explainrect.getHeight());
		sprite_explainicon=new Sprite(AResources.Load("system/button_set01"),2,1);
		sprite_explainicon.setFrame(1);
		// The icon is placed 53 from the rect's corner, so it moves with the rect.
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
	}
	
	void Update(){
		if(Input.GetButtonDown("Fire1") &&
				sprite_explainrect.isColide(Gesture.getInstance().getFixDownPos())){
			MainGame.mg.mp.playSE(MainGame.mg.ac_button);
			Destroy(gameObject);
		}
	}
	
	void OnGUI(){
		// Scaling is applied first on every OnGUI, so the three sprites paint under MainGame's
		// scaling.
		MainGame.mg.scaleToScreen();
		sprite_page.paint();
		sprite_explainrect.paint();
		sprite_explainicon.paint();
	}
}
