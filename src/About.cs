/*
 * Shows a credits screen: a framed panel with a list of text lines scrolling upward without end,
 * plus a close button whose release is reported to the caller. The constructor loads the text and
 * lays out the frame sprites relative to one another in design-canvas units. OnGUI must run every
 * GUI pass to advance and draw the scroll. update must be polled each frame and returns true when
 * the button is released over it.
 */
using UnityEngine;
using System.Collections;


public class About
{
	public Sprite sprite_backgroundtitle;
	public Sprite sprite_background;
	public Sprite sprite_backgrounddown;
	public Sprite sprite_backleft;
	public Sprite sprite_backright;
	
	/// <summary>
	/// Top of the first text row, in canvas units. It starts halfway down the canvas and decreases
	/// as the text scrolls.
	/// </summary>
	private float show_y ;
	private int fontsize = 20;
	
	/// <summary>
	/// Each entry fills one 30-unit row (fontsize plus 10 padding), and empty strings act as spacer
	/// rows.
	/// </summary>
	public ArrayList al;
	
	private Sprite sprite_explainrect;
	private Sprite sprite_explainicon;
	
	public GUISkin gui;
	private Rect rect = new Rect();
	/// <summary>
	/// Never assigned, so it stays at (0,0) and the GUI scale is applied from the top-left corner.
	/// </summary>
	private Vector2 pivotPoint;
	private Vector2 scale;
	
	private Camera camera;
	
	
	
	public About (GUISkin gui,Camera camera)
	{
		// Scale from the design canvas to the real screen; 960×1600 gives 2,2.
		scale.x = (float)Screen.width/Main.width;
		scale.y = (float)Screen.height/Main.height;
		
		show_y = Main.height/2;
		this.camera= camera;
		this.gui= gui;
		
		loadText();
		
		sprite_explainrect= new Sprite(AResources.Load("system/button_set00"), 1, 1);
		// The close button sits at x 370 and hangs 30 units below the bottom edge of the canvas.
		sprite_explainrect.setPosition(370,Main.height-sprite_explainrect.getHeight()+30);
		
		sprite_explainicon= new Sprite(AResources.Load("system/button_set01"), 2, 1);
		sprite_explainicon.setFrame(1);
		// The icon uses frame 1 of a two-frame strip and is inset 53 units into the button.
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53,sprite_explainrect.getY()+53);
		
		sprite_backleft = new Sprite(AResources.Load("info/info_backleft"), 1, 1);
		sprite_background = new Sprite(AResources.Load("info/info_back"), 1, 1);
		// The frame runs left to right: the left strip at x 0, the main background right after it,
		// then the right strip. The title and bottom bars align with the background's left edge.
		sprite_background.setPosition(sprite_backleft.getWidth(),0);
		sprite_backgroundtitle= new Sprite(AResources.Load("info/info_back00"), 1, 1);
		sprite_backgroundtitle.setPosition(sprite_background.getX(),sprite_background.getY());
		sprite_backright= new Sprite(AResources.Load("info/info_backright"), 1, 1);
		sprite_backright.setPosition(sprite_background.getWidth()+sprite_background.getX(),0);
		sprite_backgrounddown= new Sprite(AResources.Load("info/info_back01"), 1, 1);
		sprite_backgrounddown.setPosition(sprite_background.getX(),Main.height-sprite_backgrounddown.getHeight());
		
	}
	
	private void  loadText(){
		this.al= new ArrayList();
		al.Add("3D Coin Pusher");
		al.Add("V 1.0");
		al.Add(string.Empty);
		
		al.Add("zh_TW");
		al.Add(string.Empty);
		
		al.Add("Chief Director");
		al.Add("Sam");
		al.Add(string.Empty);

		al.Add("Deputy Director");
		al.Add("Lee");
		al.Add(string.Empty);

		al.Add("Project Manager");
		al.Add("Robin");
		al.Add(string.Empty);
		
		al.Add("Main Game Designer");
		al.Add("Morgan");
		al.Add(string.Empty);
		
		al.Add("Programmer");
		al.Add("Robin");
		al.Add(string.Empty);
		
		al.Add("Visual Designer");
		al.Add("Casey");
		al.Add("Drew");
		al.Add(string.Empty);
		
		al.Add("Sound Engineer");
		al.Add("Taylor");
		al.Add(string.Empty);

		al.Add("Tester");
		al.Add("Jordan");
		al.Add("Quinn");
		al.Add(string.Empty);
		
		al.Add("Marketing Representative");
		al.Add("Avery");
		al.Add("Riley");
		al.Add("Parker");
		al.Add("Reese");
		al.Add("Skyler");
		al.Add("Blake");
		al.Add("Rowan");
		al.Add(string.Empty);

	}
	
	public bool update(){

		// Fires on release rather than press, and only when the pointer, mapped into canvas units,
		// overlaps the close button.
		if(Input.GetButtonUp("Fire1")&& sprite_explainrect.isColide(getFixDownPos())){
			return true;
		}
		return false;
	}
	
	public void OnGUI(){

		GUIUtility.ScaleAroundPivot(scale,pivotPoint);
		// The background is drawn before the text and the frame pieces after it, so the title,
		// side and bottom pieces cover the text that scrolls beneath them.
		sprite_background.paint();
		// Moves 25 canvas units per second, whatever the frame rate.
		show_y-=25*Time.deltaTime;
		for(int i=0;i<al.Count;i++){
			rect.x=25;
			rect.y= i*(fontsize+10)+show_y;
			rect.width= Main.width-50;
			rect.height=fontsize+10;
			GUI.Label(rect,(string)al[i],gui.GetStyle("Label"));
		}
		// Once the last line has scrolled past the top, the text starts again from the bottom of the
		// canvas.
		if(show_y< -(al.Count*(fontsize+10))){
			// Example: the 40 entries loaded here form a 1200-unit block, so the reset happens
			// once show_y falls below -1200.
			show_y= Main.height;
		}
		
		sprite_backgroundtitle.paint();		
		sprite_backleft.paint();
		sprite_backright.paint();
		
		sprite_explainrect.paint();
		sprite_explainicon.paint();
		sprite_backgrounddown.paint();
	}

	public Vector2 getFixDownPos(){
		// Viewport coordinates run from 0 to 1, starting at the bottom-left. Scaling by the canvas
		// size and flipping y gives top-left canvas units, so viewport (0.25, 0.75) maps to
		// (0.25·Main.width, 0.25·Main.height).
		Vector2 pos=camera.ScreenToViewportPoint(Input.mousePosition);
		pos.x*=Main.width;
		pos.y=(1-pos.y)*Main.height;
		
		return pos;
	}
}
