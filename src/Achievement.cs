/*
 * Shows the achievement screen: three tabs of achievements in a list that scrolls by gesture, with
 * tap counts, a description and progress for the centred row, and a button that closes it. Awake
 * loads the sprites and registers the component with the Gesture object. Its callbacks change the
 * tab, the scroll offset offy and the inertia value rollevalue. OnGUI reads that state on each
 * call to paint the rows, run the inertia and snap to a row. getIndex rounds offy to a row, and
 * paintExplain and paintMessage both use that row.
 */
using System;
using UnityEngine;

/// <summary>
/// 実績画面.
/// </summary>
class Achievement : MonoBehaviour, OnGestureListener
{
	/// <summary>
	/// 名称テキスト用画像.
	/// </summary>
	private Sprite[] sprite_kindtext = new Sprite[2];

	/// <summary>
	/// Title and name strips, one per kind. Their frame counts in Awake (6, 8 and 15) match the
	/// lengths of explain_id0, explain_id1 and explain_id2, and paintArch picks the frame by row
	/// index.
	/// </summary>
	private Sprite[] sprite_name1	  = new Sprite[3];
	private Sprite[] sprite_name2	  = new Sprite[3];
	/// <summary>
	/// Offsets inside one row for, in order, the NEW badge, the title, the name, the state icon and
	/// the divider line, as paintArch uses them.
	/// </summary>
	private int[]    xx               = new int[] {209, 10, 10, 221, 8};
	private int[]    yy               = new int[] {0, 25, 51, 33, 82};
	/// <summary>
	/// start_y places the highlighted row below the top of the background. height is the row pitch
	/// in pixels, used both for layout and for snapping.
	/// </summary>
	private int      start_y          = 200;
	private int      height           = 105;

	private Sprite[][] sprite_explain = new Sprite[3][]; // [種類][種類の個数]
	/// <summary>
	/// Maps each row of a kind to its description sprite, so rows can share one. For example, row 3
	/// of kind 2 uses sprite 0, the same as row 0.
	/// </summary>
	private int[] explain_id0 = {0, 0, 0, 1, 1, 1};
	private int[] explain_id1 = {0, 1, 2, 3, 4, 5, 6, 7};
	private int[] explain_id2 = {0, 1, 2, 0, 1, 3, 4, 5, 6, 7, 8, 0, 4, 9, 7};

	/// <summary>
	/// Selected tab, 0 to 2. It indexes the achievement table and the sprite arrays, and it picks
	/// the explain_id array.
	/// </summary>
	private int kind;

	private Sprite sprite_background;
	private Sprite sprite_mask; // 上の非表示に使う黒画像.
	private Sprite sprite_backgroundup;
	private Sprite sprite_kindbutton;
	private Sprite sprite_icon;
	private Sprite sprite_line;
	private Sprite sprite_down;
	private Sprite sprite_new;

	private Sprite sprite_explainrect;
	private Sprite sprite_explainicon;

	/// <summary>
	/// rollevalue is the inertia distance still to travel, offy is the scroll offset that addOffy
	/// clamps, and scroll is true while a drag is in progress.
	/// </summary>
	private float rollevalue;
	private float offy;
	private bool scroll;

	private Sprite sprite_messageicon;
	private Sprite sprite_messagerect;

	private Sprite sprite_text;
	private Sprite sprite_number;
	private Sprite sprite_slottext;
	private Sprite sprite_slotnumber;

	/// <summary>
	/// Tab button offset from its slot, then the label offset from the button for an unselected tab
	/// (0) and for the selected tab (1).
	/// </summary>
	private int off_bx0 = -10;
	private int off_by0 = -20;
	private int off_x0  =  71;
	private int off_y0  =  93;
	private int off_x1  =  76;
	private int off_y1  =  92;

	// コンストラクタ:画像などを用意.
	void Awake ()
	{	
		name = "Achievement";
		// Layout is chained: the top strip sits at the origin, the background starts at its bottom
		// edge, the bottom strip sits below the background, and the mask shares the background's
		// origin.
		sprite_backgroundup = new Sprite(AResources.Load("achievement/system_up"), 1, 1);
		sprite_background = new Sprite(AResources.Load("achievement/system_back"), 1, 1);
		sprite_background.setPosition(0, sprite_backgroundup.getHeight());
		sprite_down        = new Sprite(AResources.Load("achievement/system_down"), 1, 1);
		sprite_down.setPosition(0,
				sprite_background.getY()+sprite_background.getHeight());
		sprite_mask        = new Sprite(AResources.Load("achievement/system_mask"), 1, 1);
		sprite_mask.setPosition(sprite_background.getX(), sprite_background.getY());
		sprite_kindbutton  = new Sprite(AResources.Load("achievement/button_set04"), 2, 1);
		sprite_kindtext[0]   = new Sprite(AResources.Load("achievement/button_set05"), 5, 1);
		sprite_kindtext[1]   = new Sprite(AResources.Load("achievement/button_set06"), 5, 1);
		sprite_icon        = new Sprite(AResources.Load("achievement/system_icon"), 4, 1);
		sprite_name1[0]      = new Sprite(AResources.Load("achievement/system_titlename00"), 1, 6);
		sprite_name1[1]      = new Sprite(AResources.Load("achievement/system_titlename01"), 1, 8);
		sprite_name1[2]      = new Sprite(AResources.Load("achievement/system_titlename02"), 1, 15);
		sprite_name2[0]      = new Sprite(AResources.Load("achievement/system_name00"), 1, 6);
		sprite_name2[1]      = new Sprite(AResources.Load("achievement/system_name01"), 1, 8);
		sprite_name2[2]      = new Sprite(AResources.Load("achievement/system_name02"), 1, 15);

		sprite_explain[0] = new Sprite[2];
		sprite_explain[0][0] = new Sprite (AResources.Load ("achievement/system_effectname0000"), 1, 1);
		sprite_explain[0][1] = new Sprite (AResources.Load ("achievement/system_effectname0001"), 1, 1);
		sprite_explain[1] = new Sprite[8];
		for (int i = 0; i < sprite_explain[1].Length; ++i) {
			// Concatenation gives names ending 0100 to 0107 here and 0200 to 0209 below. The
			// suffix stays one digit only while an array holds at most 10 sprites.
			sprite_explain[1][i] = new Sprite (AResources.Load ("achievement/system_effectname010" + i), 1, 1);
		}
		sprite_explain[2] = new Sprite[10];
		for (int i = 0; i < sprite_explain[2].Length; ++i) {
			sprite_explain[2][i] = new Sprite (AResources.Load ("achievement/system_effectname020" + i), 1, 1);
		}
		sprite_line        = new Sprite(AResources.Load("achievement/system_line"), 1, 1);
		sprite_new         = new Sprite(AResources.Load("achievement/system_new"), 1, 1);

		sprite_explainrect = new Sprite(AResources.Load("system/button_set00"), 1, 1);
		// Close button anchored to the bottom edge, with its icon shown at frame 1 and inset 53
		// pixels.
		sprite_explainrect.setPosition(310, Main.height-sprite_explainrect.getHeight());
		sprite_explainicon = new Sprite(AResources.Load("system/button_set01"), 2, 1);
		sprite_explainicon.setFrame(1);
		sprite_explainicon.setPosition(sprite_explainrect.getX()+53, sprite_explainrect.getY()+53);

		sprite_messagerect = new Sprite(AResources.Load("achievement/system_light01"), 1,  1);
		// The box hangs 10 pixels past the right edge and sits half its own height below the top
		// strip. The icon is centred inside it.
		sprite_messagerect.setPosition(Main.width-sprite_messagerect.getWidth()+10,
				sprite_backgroundup.getHeight()+sprite_messagerect.getHeight()/2);
		sprite_messageicon = new Sprite(AResources.Load("achievement/system_light02"), 3, 1);
		sprite_messageicon.setPosition(sprite_messagerect.getX()+(sprite_messagerect.getWidth()-sprite_messageicon.getWidth())/2,
				sprite_messagerect.getY()+(sprite_messagerect.getHeight()-sprite_messageicon.getHeight())/2);

		sprite_text   = new Sprite(AResources.Load("achievement/system_got"), 1, 1);
		sprite_text.setPosition(295, 550);
		sprite_number = new Sprite(AResources.Load("achievement/system_gotnumber"), 11, 1);
		sprite_slottext   = new Sprite(AResources.Load("achievement/system_number00"), 1, 1);
		sprite_slotnumber = new Sprite(AResources.Load("achievement/system_number01"), 11, 1);

		// After this registration, onDown, onUp, onScroll and onFling drive the tab and scroll
		// state.
		Gesture gesture = (Gesture)GameObject.Find("Gesture").GetComponent("Gesture");
		gesture.addListenerOnly(this);

		// Starts on row 2: offy 210 divided by height 105.
		offy = height*2;
	}

	// 毎フレーム実行.
	void Update ()
	{
		// The close button is hit-tested against the Gesture's fixed down position.
		if(Input.GetButtonDown("Fire1") &&
				sprite_explainrect.isColide(Gesture.getInstance().getFixDownPos()))
		{
			MainGame.mg.mp.playSE(MainGame.mg.ac_button);
			byte[][] count = CPlayerInfo.getInstance().achievement;
			for(int i = 0; i < count.Length; ++i)
			{
				for(int j=0; j<count[i].Length; ++j)
				{
					if(count[i][j] == 1)
					{
						// State 1, which isShowNew shows as NEW, becomes 2, which paintArch still
						// counts as got. The array is the player's own table, so the change is
						// made in place.
						count[i][j] = 2;
					}
				}
			}
			Destroy(this.gameObject);
		}
	}

	// 画像を描画.
	void OnGUI()
	{
		MainGame.mg.scaleToScreen();
		sprite_background.paint();

		// HIT数(タップ回数)
		sprite_text.paint();
		// The three counts stack 35 pixels apart, to the right of the label.
		sprite_number.setPosition(sprite_text.getX()+170, sprite_text.getY()+25);
		sprite_number.paintNumber(CPlayerInfo.getInstance().normalcount);
		sprite_number.setPosition(sprite_text.getX()+170, sprite_text.getY()+60);
		sprite_number.paintNumber(CPlayerInfo.getInstance().slivercount);
		sprite_number.setPosition(sprite_text.getX()+170, sprite_text.getY()+95);
		sprite_number.paintNumber(CPlayerInfo.getInstance().goldcount);

		// 各実績.
		int len = CPlayerInfo.getInstance().achievement[kind].Length;
		for(int i=0; i<len; ++i)
		{
			int x = 0;
			int y = getShowY(i);

			paintArch(sprite_name1[kind], sprite_name2[kind], x, y, i);
		}

		// 惰性スクロール.
		if(scroll == false)
		{
			// Each call moves offy by a twentieth of the remaining inertia and shrinks the inertia
			// by the same amount, so 400 moves 20, then 19, and so on. Once it is within 1,
			// fixRoate starts a small inertia toward the nearest row if offy is off a row
			// boundary. OnGUI can run more than once per frame, so this step runs per call.
			if(Math.Abs(rollevalue) > 1)
			{
				addOffy(rollevalue/20);
				rollevalue = rollevalue-rollevalue/20;
			}
			else if(offy%height!=0)
			{
				fixRoate();
			}
		}

		// 上の非表示に使う黒画像.
		sprite_mask.paint();

		// Painted after the rows and the mask, so the tab strip stays on top of rows scrolled
		// upward.
		paintKind();
		sprite_down.paint();

		// 効果の説明.
		paintExplain();
		paintMessage();

		sprite_explainrect.paint();
		sprite_explainicon.paint();
	}

	private void paintKind()
	{
		// 各種類の名称.
		sprite_backgroundup.setPosition(0, 0);
		sprite_backgroundup.paint();
		// Each tab takes a third of Main.width. onDown repeats this placement for hit-testing, so
		// the two must change together.
		for (int i = 0; i < 3; ++i)
		{
			int x = Main.width*i/3;
			int y = 0;

			if(kind == i)
			{
				sprite_kindbutton.setFrame(1);
			}
			else
			{
				sprite_kindbutton.setFrame(0);
			}
			
			sprite_kindbutton.setPosition(x+off_bx0, y+off_by0);
				sprite_kindbutton.paint();
			
			sprite_kindtext[0].setFrame (i);
			sprite_kindtext[1].setFrame (i);
			if(kind == i)
			{
				sprite_kindtext[1].setPosition(
						sprite_kindbutton.getX()+off_x1,
						sprite_kindbutton.getY()+off_y1);
				sprite_kindtext[1].paint();
			}
			else
			{
				sprite_kindtext[0].setPosition(
						sprite_kindbutton.getX()+off_x0,
						sprite_kindbutton.getY()+off_y0);
				sprite_kindtext[0].paint();
			}
		}
	}
	
	/// <summary>
	/// 各実績説明.
	/// </summary>
	public void paintExplain()
	{
		int x = 290;
		int y = 350;
		Sprite[] spr = sprite_explain [kind];
		int idx = getIndex ();
		int[] explain_id = null;
		switch (kind) {
		case 0:
			explain_id = explain_id0;
			break;
		case 1:
			explain_id = explain_id1;
			break;
		case 2:
			explain_id = explain_id2;
			break;
		}
		// The row index goes through explain_id to a sprite, so kind 0 rows 0 to 2 show sprite 0
		// and rows 3 to 5 show sprite 1.
		Sprite s = spr [explain_id [idx]];
		s.setPosition (x + 10, y);
		s.paint ();
		// Only the second tab shows progress, as a current value against a fixed target for each
		// row. Rows 6 and 7 both read lightcount, against 1 and 500.
		if (kind == 1) {
			sprite_slottext.setPosition(300, 475);
			sprite_slottext.paint();
			CPlayerInfo pi = CPlayerInfo.getInstance ();
			switch (idx) {
			case 0:
				paintCount (pi.slotcount, 50);
				break;
			case 1:
				paintCount (pi.getEventKindCount(), 10);
				break;
			case 2:
				paintCount (pi.eventkind[9], 20);
				break;
			case 3:
				paintCount (pi.eventkind[5], 30);
				break;
			case 4:
				paintCount (pi.eventkind[2], 40);
				break;
			case 5:
				paintCount (pi.eventkind[6], 30);
				break;
			case 6:
				paintCount (pi.lightcount, 1);
				break;
			case 7:
				paintCount (pi.lightcount, 500);
				break;
			}
		}
	}

	private void paintCount(int now, int all)
	{
		int x = 460;
		int y = 500;
		sprite_slotnumber.setPosition (x, y);
		// The returned n sets the spacing: frame 10 of the strip goes n cell widths left of x, and
		// the current value goes one more width further left.
		int n = sprite_slotnumber.paintNumber (all);
		sprite_slotnumber.setPosition (x-n*sprite_slotnumber.getWidth(), y);
		sprite_slotnumber.setFrame (10);
		sprite_slotnumber.paint ();
		sprite_slotnumber.setPosition (x-(n+1)*sprite_slotnumber.getWidth(), y);
		sprite_slotnumber.paintNumber(now);
	}

	private int getMaxOffy(int count)
	{
		// The largest offset puts the last row at the highlight. With 15 rows it is 14*105 = 1470.
		return (count-1) * height;
	}

	private void addOffy(float value)
	{
		int maxy = getMaxOffy(CPlayerInfo.getInstance().achievement[kind].Length);
		offy = offy + value;
		// The new offset is clamped to 0 to maxy, so a drag or inertia never scrolls past the
		// first or last row.
		if(offy > maxy)
		{ // 下端まで突っ切ってたら。
			offy = maxy;
		}
		else if(offy < 0)
		{
			offy = 0;
		}
	}

	/// <summary>
	/// 実績を表示する.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="index">Index.</param>
	private void paintArch(Sprite sprite_name1,
			Sprite sprite_name2, int x, int y, int index)
	{
		// The NEW badge is shown only for state 1.
		if(isShowNew(index))
		{
			sprite_new.setPosition(x+xx[0], y+yy[0]);
			sprite_new.paint();
		}
		
		sprite_name1.setFrame(index);
		sprite_name1.setPosition(x+xx[1], y+yy[1]);
		sprite_name1.paint();
		
		sprite_name2.setFrame(index);
		sprite_name2.setPosition(x+xx[2], y+yy[2]);
		sprite_name2.paint();
		
		// Icon frame 0 marks a row not yet got. Otherwise the frame is kind+1, so each tab has its
		// own icon among the 4 frames.
		if(CPlayerInfo.getInstance().achievement[kind][index] > 0)
		{
			sprite_icon.setFrame(kind+1);
		}
		else
		{
			sprite_icon.setFrame(0);
		}
		sprite_icon.setPosition(x+xx[3], y+yy[3]);
		sprite_icon.paint();
		
		sprite_line.setPosition(x+xx[4], y+yy[4]);
		sprite_line.paint();
	}

	/// <summary>
	/// メッセージを表示する.
	/// </summary>
	public void paintMessage()
	{
		sprite_messagerect.paint();

		int index = getIndex();
		// The frame is the centred row's state, 0, 1 or 2, which matches the 3 frames loaded in
		// Awake.
		sprite_messageicon.setFrame(CPlayerInfo.getInstance().achievement[kind][index]);
		sprite_messageicon.paint();
	}
	
	/// <summary>
	/// 実績が取得したばっかりのやつならtrueを返す.
	/// </summary>
	/// <returns><c>true</c> if is show new the specified id; otherwise, <c>false</c>.</returns>
	/// <param name="id">Identifier.</param>
	private bool isShowNew(int id)
	{
		if(CPlayerInfo.getInstance().achievement[kind][id] == 1)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 表示するカテゴリをセットする.
	/// </summary>
	/// <param name="kind">Kind.</param>
	private void setKind(int kind)
	{
		this.kind = kind;
	}
	
	/// <summary>
	/// 指を押した時の処理.
	/// </summary>
	/// <param name="mousePos">Mouse position.</param>
	public bool onDown(Vector2 mousePos)
	{
		// Changing tabs leaves offy as it is. This method always returns false.
		rollevalue = 0; // 惰性スクロールを停止する.
		
		for (int i = 0; i < 3; ++i)
		{
			int x = Main.width*i/3;
			int y = 0;
			
			// Moving the shared button sprite here does no harm, because paintKind sets its
			// position again before each paint.
			sprite_kindbutton.setPosition(x+off_bx0, y+off_by0);
			if(sprite_kindbutton.isColide(Gesture.getInstance().getFixDownPos()))
			{
				MainGame.mg.mp.playSE(MainGame.mg.ac_button);
				kind = i;
				break;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 指を離したときの処理.
	/// </summary>
	/// <param name="mousePos">Mouse position.</param>
	public bool onUp(Vector2 mousePos)
	{
		// After a drag, fixRoate sets an inertia that OnGUI plays out to land on a row.
		if(scroll)
		{ /* もしスクロール中だったらスクロール上がりの止まりかたの計算をして惰性スクロールで戻す。 */
			fixRoate();
		}
		scroll = false;
		return false;
	}
	
	private void fixRoate()
	{
		// height/2 is 52 by integer division. With offy 250, fx is 40, so rollevalue is -40 and
		// offy goes back to 210. With offy 280, fx is 70, so rollevalue is +35 and offy moves on
		// to 315.
		float fx = offy%height;
		
		if(Math.Abs(fx) > height/2)
		{
			rollevalue = height-fx;
		}
		else
		{
			rollevalue = -fx;
		}
	}
	
	public void onShowPress(Vector2 e) {}
	
	public void onLongPress(Vector2 e) {}

	public bool onScroll(Vector2 e1, Vector2 e2, float distanceX, float distanceY)
	{
		// scroll stays true until onUp or onFling. The offset moves opposite to distanceY.
		scroll = true;
		addOffy(-distanceY);
		return false;
	}
	
	public bool onFling(Vector2 e1, Vector2 e2, float velocityX, float velocityY)
	{
		scroll = false;
		// The fling velocity becomes inertia. scroll is cleared, so onUp does not snap, and OnGUI
		// snaps once the inertia runs out.
		rollevalue = -velocityY;
		return false;
	}

	public bool onSingleTapUp(Vector2 e)
	{
		return false;
	}

	public int getIndex ()
	{
		// Math.Round rounds half to even, so offy 157.5 gives 1.5, which rounds to row 2. Offy 150
		// gives 1.43, which rounds to row 1.
		return (int)Math.Round (offy / height);
	}

	public int getShowY(int index)
	{
		// With offy 210, row 2 lands at the background top plus 200 (start_y), and rows above or
		// below follow at 105-pixel steps.
		return sprite_background.getY()+index*height+start_y-(int)offy;
	}

	public int axx;
	public int ayy;
}
