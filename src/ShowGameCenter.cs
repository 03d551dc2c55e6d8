using UnityEngine;

/// <summary>
/// A sub-screen owned by Title that draws sort and achievement buttons plus a bottom-right return
/// button over Title's faded background. Title calls OnGUI and update on it every frame while it
/// holds the instance. Tapping a button only moves the highlight, and update returns true only when
/// the return button is tapped, which makes Title drop the instance.
/// </summary>
internal class ShowGameCenter {
	Color FadeColor = new Color(0, 0, 0, 0);
	Sprite sprite_sort;
	Sprite sprite_achievement;
	Sprite sprite_explainrect;
	Sprite sprite_explainicon;
	Title title;
	
	int select=0;
		
	public ShowGameCenter(Title t){
		title=t;
		sprite_sort = new Sprite(AResources.Load("system/button_set12"),2,1);
		sprite_achievement = new Sprite(AResources.Load("system/button_set11"),2,1);
		
		int d=50;
		// Both buttons are centred horizontally, with sort directly above achievement and the pair
		// raised by d: for Main.height 800 and 100-pixel buttons, sort is at 250 and achievement
		// at 350.
		sprite_sort.setPosition((Main.width - sprite_sort.getWidth())/2,Main.height/2-sprite_sort.getHeight()-d);
		sprite_achievement.setPosition((Main.width - sprite_achievement.getWidth())/2,Main.height/2-d);
		
		sprite_explainrect = new Sprite(AResources.Load("system/button_set00"),1,1);
		sprite_explainrect.setPosition(Main.width-sprite_explainrect.getWidth(),Main.height-sprite_explainrect.getHeight());
		sprite_explainicon = new Sprite(AResources.Load("system/button_set01"),2,1);
		sprite_explainicon.setFrame(1);
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
		
	}
	public void OnGUI() {
		FadeColor.a = 0.5f;
		Color col = GUI.color;
		GUI.color = FadeColor;
		title.drawBackground();
		GUI.color =col;
		sprite_sort.setFrame(0);
		sprite_achievement.setFrame(0);
		if(select==0)
			sprite_sort.setFrame(1);
		else if(select==1)
			sprite_achievement.setFrame(1);
		
		// The scale is applied after the background, so the fade is drawn first and the following
		// sprites are painted under the scaled GUI matrix.
		GUIUtility.ScaleAroundPivot(GameManager.ScreenScale, GameManager.pivotPoint);
		sprite_sort.paint();
		sprite_achievement.paint();
		sprite_explainrect.paint();
		sprite_explainicon.paint();
	}
	public bool update(){
		if(Input.GetButtonDown("Fire1")) {
			Vector2 v=GameManager.getFixDownPos(Main.width,Main.height);
			if(sprite_achievement.isColide(v)){
				select=1;
			}else if(sprite_sort.isColide(v)){
				select=0;
			}else if(sprite_explainrect.isColide(v)){
				return true;
			}
			
		}
		return false;
	}
}
