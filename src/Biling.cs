/*
 * Shows a scrollable list of six purchasable rows with a buy button, and keeps the list aligned to
 * whole rows. Gesture callbacks change the scroll offset offy directly, or set a momentum value
 * rollevalue that OnGUI eases out frame by frame. When the list stops, fixRoate snaps it to the
 * nearest row, and getIndex picks which explanation sprite is drawn. While the connect flag is
 * set, taps and gestures are ignored and a waiting message is drawn. Timed overlays for too much
 * money and for no money count down inside OnGUI.
 */
using UnityEngine;

/// <summary>
/// Gets scroll and tap gestures through OnGestureListener, after Awake registers it with the
/// Gesture object.
/// </summary>
public class Biling : MonoBehaviour,OnGestureListener {
	private Sprite sprite_background;
	private Sprite sprite_mask;
	private Sprite sprite_backgroundup;
	private Sprite[] sprite_icon;
	private Sprite[] sprite_titlename;
	private Sprite[] sprite_name;
	private Sprite sprite_line;
	private Sprite sprite_down;
	/// <summary>
	/// The outer array has one group; Awake fills it with six explanation sprites, and that count
	/// sets the number of rows.
	/// </summary>
	private Sprite[][] sprite_explain = new Sprite[1][];
	private	Sprite sprite_explainrect;
	private Sprite sprite_explainicon;

	/// <summary>
	/// Horizontal offsets are indexed by row part (1 title, 2 name, 3 icon, 4 divider line); yy
	/// gives the matching vertical offsets.
	/// </summary>
	private int[] xx = {209,29,72,222,10};
	private int[] yy = {0,25,51,33,82};
	private int start_y = 200;
	private int height = 105;
	private int off_bx0 = -10;
	private int off_by0 = -20;
	private int off_x0 = 71;
	private int off_y0 = 93;
	private int off_x1 = 76;
	private int off_y1 = 92;

	/// <summary>
	/// Momentum still to apply to offy; OnGUI applies one twentieth of it per call.
	/// </summary>
	private float rollevalue=0;
	private float offy=0;
	private bool scroll=false;
	
	private Sprite sprite_purchase;
	private Sprite sprite_purchased;
	private Sprite sprite_purchaseicon;
	private Sprite sprite_overmoney;
	private Sprite sprite_nomoney;
	private float nomoney=0;
	private System.Collections.Generic.List<StoreKitTransaction> list;
	private Sprite sprite_connect;
	private bool connect=false;
	private float overmoney=0;
	private Gesture ge;

	/// <summary>
	/// Turns the ad display on here; OnDestroy turns it off again.
	/// </summary>
	void Awake () {
		GameManager.setVponShow (true);
		name = "Biling";

		sprite_backgroundup = new Sprite(AResources.Load("achievement/system_up"),1,1);
		sprite_background = new Sprite((Texture2D)Resources.Load("system_back"),1,1);
		sprite_background.setPosition(0, sprite_backgroundup.getHeight());
		sprite_down = new Sprite(AResources.Load("achievement/system_down"),1,1);
		sprite_down.setPosition(0, sprite_background.getY()+sprite_background.getHeight());

		sprite_mask = new Sprite(AResources.Load("achievement/system_mask"),1,1);
		sprite_mask.setPosition(sprite_background.getX(),sprite_background.getY());

		sprite_icon = new Sprite[1];
		sprite_icon[0] = new Sprite((Texture2D)Resources.Load("igb_icon"),6,1);
		
		sprite_titlename = new Sprite[1];
		sprite_titlename[0] = new Sprite(AResources.Load("biling/igb_titlename00"),1,6);
		
		sprite_name = new Sprite[1];
		sprite_name[0] = new Sprite((Texture2D)Resources.Load("igb_name00"),1,6);
		
		sprite_explain[0] = new Sprite[6];
		// Only j = 0 runs, so the assets loaded are "biling/igb_infoname00" through "...05".
		for(int j=0; j< sprite_explain.Length; j++) {
			for(int i=0; i< sprite_explain[j].Length; i++) {
				sprite_explain[j][i] = new Sprite(AResources.Load("biling/igb_infoname"+j+i),1,1);
				sprite_explain[j][i].setPosition(290,350);
			}
		}
		sprite_line = new Sprite(AResources.Load("achievement/system_line"),1,1);

		sprite_explainrect = new Sprite(AResources.Load("system/button_set00"),1,1);
		sprite_explainrect.setPosition(310,Main.height-sprite_explainrect.getHeight());
		sprite_explainicon = new Sprite(AResources.Load("system/button_set01"),2,1);
		sprite_explainicon.setFrame(1);
		sprite_explainicon.setPosition(sprite_explainrect.getX()+(sprite_explainrect.getWidth()-sprite_explainicon.getWidth())/2,
		                               sprite_explainrect.getY()+(sprite_explainrect.getHeight()-sprite_explainicon.getHeight())/2);

		sprite_purchase = new Sprite(AResources.Load("biling/igb_buy"),2,1);
		sprite_purchase.setPosition(290,start_y);

		sprite_purchased = new Sprite(AResources.Load("biling/igb_buy01"),1,1);
		sprite_purchased.setPosition(sprite_purchase.getX()+30,sprite_purchase.getY()+70);

		sprite_purchaseicon = new Sprite(AResources.Load("biling/igb_buy00"),1,1);

		sprite_overmoney = new Sprite(AResources.Load("biling/igb_message00"),1,1);
		sprite_overmoney.setPosition((Main.width-sprite_overmoney.getWidth())/2,(Main.height-sprite_overmoney.getHeight())/2);

		sprite_connect = new Sprite(AResources.Load("biling/igb_message01"),1,1);
		sprite_connect.setPosition((Main.width-sprite_connect.getWidth())/2,(Main.height-sprite_connect.getHeight())/2);
		sprite_nomoney = new Sprite(AResources.Load("biling/igb_message02"),1,1);
		sprite_nomoney.setPosition((Main.width-sprite_connect.getWidth())/2,(Main.height-sprite_connect.getHeight())/2);


		ge = (Gesture)GameObject.Find("Gesture").GetComponent("Gesture");
		ge.addListenerOnly(this);

		// Starts on the third row: offy = 105 * 2 = 210, so getIndex returns 2.
		offy = height *2;
	}
	
	public void OnDestroy() {
		GameManager.setVponShow (false);
	}

	/// <summary>
	/// With 9990 coins, a count of 10 gives 10000, which is over 9999 and returns true.
	/// </summary>
	public bool isOverMoney(int count) {
		int money = CPlayerInfo.getInstance().money + count;
		if(money > 9999) { return true; }
		return false;
	}

	void Update () {
		// Taps do nothing while connect is set. The explain button restores time scale 1 and
		// destroys this screen.
		if (Input.GetButtonDown("Fire1")) {
			if(!connect) {
				if(sprite_explainrect.isColide(Gesture.getInstance().getFixDownPos())) {
					MainGame.mg.mp.playSE(MainGame.mg.ac_button);
					Time.timeScale = 1;
					Destroy(this.gameObject);
				}
				else {
					if(sprite_purchase.isColide(Gesture.getInstance().getFixDownPos())) {
						CPlayerInfo.getInstance().save();
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a StoreKit purchase and sets connect, or shows the overflow message for 3 seconds if
	/// the money would go past 9999.
	/// </summary>
	void buy(int money,string message) {
		if(!isOverMoney(money)) {
			StoreKitBinding.purchaseProduct(message,1);
			connect = true;
		}
		else {
			overmoney = 3;
		}
	}

	void OnGUI () {
		MainGame.mg.scaleToScreen ();
		sprite_background.paint();

		// Rows are drawn before the mask and frame sprites, so those sprites cover any row that
		// scrolls out of view.
		for(int i=0; i< getShowCount(); i++) {
			int x = 0;
			int y = getShowY(i);
			paintArch(x,y,i); 
		}
		
		if(!scroll) {
			// Easing example: a rollevalue of 50 adds 2.5 to offy and leaves 47.5. Once it is at
			// or below 1, any leftover part of a row is snapped.
			if(System.Math.Abs(rollevalue) > 1) {
				addOffy(rollevalue/20);
				rollevalue=rollevalue-rollevalue/20;
			}else if(offy%height != 0) {
				fixRoate();
			}
		}

		sprite_mask.paint();
		sprite_down.paint();
		paintExplain();
		sprite_explainrect.paint();
		sprite_explainicon.paint();
		sprite_backgroundup.paint();
		paintKind();

		sprite_purchase.paint ();

		if (overmoney > 0) {
			// Counts down by the fixed timestep on each OnGUI call, so how long it stays visible
			// depends on how often OnGUI runs.
			overmoney -= Time.fixedDeltaTime;
			sprite_overmoney.paint();
		}
		if (nomoney > 0) {
			nomoney -= Time.fixedDeltaTime;
			sprite_nomoney.paint();
		}
		if (connect) {
			sprite_connect.paint();
		}
	}

	void paintKind() {
		sprite_backgroundup.paint();
	}


	public void paintExplain() {
		int index = getIndex();
		sprite_explain[0][index].paint();
	}


	/// <summary>
	/// Six rows give a limit of 5 * 105 = 525, which keeps the last row at the top.
	/// </summary>
	int getMaxOffy(int count) {
		return (count-1)*height;
	}

	/// <summary>
	/// Clamps offy to the range 0 to maxoffy.
	/// </summary>
	void addOffy(float value) {
		int maxoffy = getMaxOffy(getShowCount());
		offy += value;
		if(offy > maxoffy) { 
			offy = maxoffy; 
		}else if(offy<0) { 
			offy = 0;
		}
	}

	int getShowCount() {
		return sprite_explain [0].Length;
	}

	void paintArch(int x,int y,int i) {
		sprite_titlename[0].setFrame(i);
		sprite_titlename[0].setPosition(x+xx[1],y+15);
		sprite_titlename[0].paint();
		
		sprite_name[0].setFrame(i);
		sprite_name[0].setPosition(x+xx[2],y+50);
		sprite_name[0].paint();
		
		sprite_icon[0].setFrame(i);
		sprite_icon[0].setPosition(x+xx[3],y+yy[3]);
		sprite_icon[0].paint();					
		
		sprite_line.setPosition(x+xx[4],y+yy[4]);
		sprite_line.paint();
	}
	
	/// <summary>
	/// True when the player's achievement table marks this row with 1.
	/// </summary>
	bool isShowNew(int index) {
		if(CPlayerInfo.getInstance().achievement[0][index] == 1) return true;
		return false;
	}
	
	public bool onDown(Vector2 mousePos) {
		if(connect) {
			return false;
		}
		// A new touch clears any remaining momentum.
		rollevalue=0;
		return false;
	}
	
	public bool onUp(Vector2 mousePos) {
		if(connect) {
			return false;
		}
		if(scroll) { fixRoate(); }
		scroll = false;
		return false;
	}
	
	/// <summary>
	/// Example: offy 160 gives o = 55, which is above 52 (height/2 after integer division), so
	/// rollevalue becomes 50 and moves toward 210. With offy 130, rollevalue becomes -25.
	/// </summary>
	void fixRoate() {
		float o = offy % height;
		if(System.Math.Abs(o) > height/2) {
			rollevalue = height - o;
		}else {
			rollevalue = -o;
		}
	}
	
	public void onShowPress(Vector2 e) {}
	
	public void onLongPress(Vector2 e) {}
	
	public bool onScroll(Vector2 e1,Vector2 e2,float distanceX,float distanceY) {
		if(connect) {
			return false;
		}
		scroll = true;
		// A drag moves the content with the finger, and offy is clamped by addOffy.
		addOffy(-distanceY);
		return false;
	}
	
	public bool onFling(Vector2 e1,Vector2 e2, float velocityX,float velocityY) {
		if(connect) {
			return false;
		}
		scroll = false;
		// The fling speed becomes momentum, which OnGUI then eases out.
		rollevalue = -velocityY;
		return false;
	}
	
	public bool onSingleTapUp(Vector2 e) {
		return false;
	}
	
	/// <summary>
	/// Rounds to the nearest row: offy 160 / 105 ≈ 1.52, so the index is 2.
	/// </summary>
	public int getIndex() {
		return (int)System.Math.Round(offy/height);
	}
	
	/// <summary>
	/// Row i sits 200 below the background top, moved by i*105 and shifted up by offy. At offy 210,
	/// row 2 lands exactly at start_y.
	/// </summary>
	public int getShowY(int index) {
		return sprite_background.getY()+index*height+start_y-(int)offy;
	}
}
