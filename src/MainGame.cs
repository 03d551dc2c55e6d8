/*
 * Runs the coin-pusher table scene. Awake builds the digit displays and the starting grid of
 * coins. Start finds the buttons and tutorial hints by name. Update turns taps into ability use,
 * menu or store overlays, or fired coins. FixedUpdate drives the per-second money tick, fire-limit
 * refills, hint blinking and the slot machine. State is shared through the static mg instance, the
 * CPlayerInfo singleton and the SetData.sd settings. Prize objects are parented under saveobjects,
 * so getExObjects can pack them as four floats each and buildExObjects can rebuild them from the
 * same layout.
 */
using UnityEngine;
using System.Collections;
using System;
public class MainGame : MonoBehaviour
{

	/// <summary>
	/// Set in Awake; ShowArch and pushAnimation reach the music player, clips and pushers through
	/// it.
	/// </summary>
	public static MainGame mg;
	public MusicPlayer mp;
	/// <summary>
	/// Shots available now, kept between 0 and SetData.sd.firelimit by addFireLimit; each shot in
	/// pushMoney takes one.
	/// </summary>
	private int firelimit;
	private static float firelimit_cdtime = 3.0f;
	/// <summary>
	/// Reset to 0 on every shot; once it reaches firelimit_cdtime it is pinned there, so every
	/// fixed step after that adds one shot until the cap.
	/// </summary>
	private float firelimit_time;
	public AudioClip ac_button;
	public AudioClip ac_fire;
	public AudioClip ac_golddown;
	public AudioClip ac_achievement;
	public AudioClip ac_money;
	public AudioClip ac_nomoney;
	public AudioClip ac_abilitycoin;
	public AudioClip ac_useability;
	public AudioClip ac_store;
	public AudioClip ac_cash;
	public AudioClip ac_barryin;
	public AudioClip ac_barryreward;
	public GameObject[] coin = new GameObject[3];
	public GameObject[] gevent = new GameObject[10];
	public GameObject[] push = new GameObject[3];
	public AnimationState[] pushstate = new AnimationState[3];
	public GameObject[] gb_solider = new GameObject[2];
	public GameObject gb_firelimit;
	public GameObject saveobjects;
	public GameObject coins;
	public GameObject sliver;
	public GameObject gold;
	public GameObject chest;
	public GameObject moneytime;
	public GameObject moveclip;
	public GameObject initcoinplane;
	public GameObject gb_ele;
	public Color[] ocolor;
	public GameObject explain;
	/// <summary>
	/// Four digit displays for money; setShowMoney writes the ones digit to index 3.
	/// </summary>
	public GameObject[] shownumber = new GameObject[4];
	public GameObject achievement;
	public GameObject[] archievement = new GameObject[3];
	public GameObject biling;
	Vector2 pivotPoint;
	Vector2 scale;
	GUIStyle gui = new GUIStyle ();
	public GameObject gb_offmoney;
	public ChangeScene changescene;
	public GameObject gamecolider;
	public GameObject gb_leftrange;
	public GameObject gb_rightrange;
	private Number number_cd;
	private Number[] number_showmoney = new Number[4];
	private Number[] number_showtime = new Number[2];
	GameObject gb_event;
	GameObject button_menu;
	GameObject button_store;
	GameObject[] button_ability = new GameObject[3];
	Material material_store;
	Material[] material_ability = new Material[3];
	MaterialSprite[] ms_ability = new MaterialSprite[3];
	A3DButton a3_menu;
	A3DButton a3_store;
	A3DButton[] a3_ability = new A3DButton[3];
	public GameObject gb_menu;
	UnityEngine.Object menu;
	public GameObject gb_store;
	UnityEngine.Object store;
	GameObject gb_showstore;

	GameObject[] storebarry = new GameObject[2];
	public MaterialSprite[] ms = new MaterialSprite[2];
	public int[] storebarrycount = new int[2];
	Color[] color_s = new Color[2];
	GameObject gb_buy;
	GameObject firemessage, slotmessage, deskmessage;
	/// <summary>
	/// Starts above the 20-second threshold so the tutorial hints show at once, until the first tap
	/// resets it.
	/// </summary>
	float messagetime = 21;
	/// <summary>
	/// tempfps counts Update calls and is copied into fps once per second in FixedUpdate.
	/// </summary>
	int fps, tempfps;
	float time;
	/// <summary>
	/// Seconds left until the next free coin; setMoneyTime shows it as two digits.
	/// </summary>
	int sec;
	public ArrayList temp = new ArrayList();
	/// <summary>
	/// Changed through setIsEvent; while true, doAbility and the slot do not start new events.
	/// </summary>
	bool isevent;
	public GameObject gb_particle;
	float downdelay = 1;
	Color color_store;
	float time_store;
	float time_showstore;
	AnimationState[] pushlong = new AnimationState[3];

	Slot slot;
	/// <summary>
	/// Achievement banners now playing; addShowMessage keeps at most one per kind.
	/// </summary>
	private ArrayList al_arch = new ArrayList ();
	/// <summary>
	/// While this overlay object exists, Update returns early and ignores taps.
	/// </summary>
	UnityEngine.Object offmoney;
	void Awake ()
	{
		// Frame rate is capped at 30; the fps counter in FixedUpdate measures against this.
		Application.targetFrameRate = 30;
		mg = this;

		for (int i = 0; i < shownumber.Length; i++) {
			number_showmoney [i] = shownumber [i].GetComponent<Number> ();
		}
		for (int i = 0; i < moneytime.transform.GetChildCount(); i++) {
			number_showtime[i] = moneytime.transform.GetChild(i).gameObject.GetComponent<Number>();
		}
		// number_cd must be fetched before addFireLimit below, which writes to it.
		number_cd = gb_firelimit.GetComponent<Number> ();
		mp = new MusicPlayer (gameObject);
		// The starting grid is n by m, so 5 by 4 gives 20 coins.
		int n = 5;
		int m = 4;
		// firelimit starts at 0, so adding the maximum fills it exactly.
		addFireLimit (SetData.sd.firelimit);
		// These are the ratios of screen size to design size; scaleToScreen uses them.
		scale.x = (float)Screen.width / Main.width;
		scale.y = (float)Screen.height / Main.height;


		Vector3 vv = new Vector3 ();
		for (int y = 0; y < n; y++) {
			for (int h = 0; h < m; h++) {
				// Spacing is 2.5 coin widths: with a local scale of 0.1, x steps by 0.25 and z by
				// 0.25 from a start of -0.25.
				vv.x = y * coin [0].transform.localScale.x * 2.5f;
				vv.z = h * coin [0].transform.localScale.z * 2.5f - 0.25f;
				vv.y = -0.8f;
				buildGameObject (coin [0], initcoinplane.transform.position + vv);
			}
		}
		// The first run seeds the table with two batches of prizes. Because of downdelay they fall
		// half a second apart, and the flag is cleared so this doesn't happen again.
		if (CPlayerInfo.getInstance ().first) {

			downGold(3,coin[0]);
			downGold(3,coin[1]);
			downGold(3,coin[2]);
			downGold(1,sliver);
			downGold(1,gold);
			downGold(1,chest);
			
			downGold(3,coin[0]);
			downGold(3,coin[1]);
			downGold(3,coin[2]);
			downGold(1,sliver);
			downGold(1,gold);
			downGold(1,chest);
			CPlayerInfo.getInstance().first = false;
		}
		
		// Pushers loop at the configured speed; pushAnimation later switches them to play once.
		for (int i = 0; i < push.Length; i++) {
			Animation anm = push [i].GetComponent<Animation> ();
			anm.wrapMode = WrapMode.Loop;
			foreach (AnimationState anmst in anm) {
				anmst.speed = SetData.sd.pushspeed;
			}
		} 
	}
	void Start ()
	{
		// FixedUpdate toggles these three hints every step, so the objects must exist in the
		// scene.
		slotmessage = GameObject.Find ("tutorial2");
		firemessage = GameObject.Find ("tutorial3");
		deskmessage = GameObject.Find ("tutorial4");
		slot = GameObject.Find ("slot").GetComponent<Slot> ();
		gb_buy = GameObject.Find ("buycoin_plane");
		button_menu = GameObject.Find ("button_menu");
		button_store = GameObject.Find ("button_store");
		for(int i=0;i<button_ability.Length;i++){
			button_ability[i] = GameObject.Find("button_ability"+i);
		}
		a3_menu = (A3DButton)button_menu.GetComponent ("A3DButton");
		a3_store = (A3DButton)button_store.GetComponent ("A3DButton");
		for(int i=0;i<button_ability.Length;i++){
			a3_ability[i] = (A3DButton)button_ability[i].GetComponent("A3DButton");
		}

		// Each ability has a bar material and a 10-by-1 number sprite sheet; setAbilityButtonShow
		// needs both assigned first.
		for (int i = 0; i < ms_ability.Length; i++) {
			MeshRenderer mr = GameObject.Find ("button_coinbar" + i).GetComponent<MeshRenderer> ();
			material_ability [i] = mr.material;
			ms_ability[i] = new MaterialSprite(GameObject.Find("number_ability"+i).GetComponent<MeshRenderer>().material,10,1);
			setAbilityButtonShow(i);
		}
		gb_showstore = GameObject.Find ("button_showstore");
		material_store = gb_showstore.GetComponent<MeshRenderer> ().material;
		color_store = material_store.color;
		color_s [0] = color_store;
		color_s [1] = new Color (1, 1, 1, 1);
		// Store counters are 5-by-2 sprite sheets, one frame per count from 0 to 9; the right one
		// is mirrored.
		ms [0] = new MaterialSprite (GameObject.Find ("storeleft").GetComponent<MeshRenderer> ().material, 5, 2);
		ms [1] = new MaterialSprite (GameObject.Find ("storeright").GetComponent<MeshRenderer> ().material, 5, 2);
		ms [1].setMirror (true);
		// Saved prizes are restored only when save data exists; buildExObjects does not itself
		// handle null.
		if (CPlayerInfo.getInstance ().data != null) {
			buildExObjects(CPlayerInfo.getInstance().data);
		}
		// With the shown money set to 0, the first setShowMoney call sees a difference and
		// refreshes the digits.
		CPlayerInfo.getInstance ().showmoney = 0;
		sec = CPlayerInfo.getInstance().getAddMoneyTime();
		
		button_store.SetActiveRecursively(false);
		gb_buy.SetActiveRecursively (false);
		gb_showstore.SetActiveRecursively (false);
	}
	/// <summary>
	/// Shifts the bar texture to offset x 0.5 when the count is zero and 0 otherwise, and shows the
	/// count as a sprite frame.
	/// </summary>
	public void setAbilityButtonShow(int index){
		Vector2 vt = material_ability[index].GetTextureOffset("_MainTex");
		
		if(CPlayerInfo.getInstance().abiltiy_count[index]==0){
			vt.x = 0.5f;
		}else{
			vt.x = 0;
		}
		ms_ability [index].setFrame (CPlayerInfo.getInstance().abiltiy_count[index]);
		material_ability[index].SetTextureOffset("_MainTex",vt );
	}
	/// <summary>
	/// The wait is summed from Time.deltaTime, so with time 0 and end 2 the object hides after two
	/// scaled seconds, and it stalls while timeScale is 0.
	/// </summary>
	public void closeGameObject (GameObject gb, float time, float end)
	{
		StartCoroutine (closeGameObject_ie(gb, time, end));
	}

	IEnumerator closeGameObject_ie (GameObject gb, float time, float end)
	{
		while (true) {
			time += Time.deltaTime;
			if (time >= end) {
				gb.SetActiveRecursively (false);
				break;
			}
			yield return null;
		}

	}
	
	/// <summary>
	/// Adds and clamps: with a maximum of 10 and a current 9, adding 5 gives 10, and adding -12 to
	/// 3 gives 0. The flag passed to the display is true only for positive changes.
	/// </summary>
	public void addFireLimit (int value)
	{
		firelimit += value;
		if (firelimit >SetData.sd.firelimit) {
			firelimit = SetData.sd.firelimit;
		}
		if (firelimit < 0) {
			firelimit = 0;
		}
		number_cd.setNumber (firelimit, value>0);
	}
	void Update ()
	{
		// Menu, store and offline-money overlays each block all input until the object is gone.
		if (menu != null)
			return;
		if (store != null)
			return;
		// The flag is consumed once and spawns the offline-money overlay; later frames return at
		// the next check while it lives.
		if (GameManager.isshow) {
			GameManager.isshow = false;
			offmoney = Instantiate( gb_offmoney);
			return;
		}

		if (offmoney  ) {
			return;
		}
		// The list is walked backwards, so RemoveAt does not skip the following entry.
		for (var i = al_arch.Count-1; i >= 0; i--) {
			ShowArch sa = al_arch[i] as ShowArch; 
			if(sa.isOver()){
				al_arch.RemoveAt(i);
			}
		}
		// Any tap resets the hint timer; the ad is hidden only when no event is running.
		if (Input.GetButtonDown ("Fire1")) {
			messagetime = 0;
			if (gb_event == null) {
				AuerAdWhirl.setVisible(false);
			}
			// Ability buttons are checked on every tap, before the menu and store checks. A tap
			// that hits neither menu nor store still reaches pushMoney, which fires only in the
			// lower screen band.
			for (int i = 0; i < a3_ability.Length; i++) {
				if (a3_ability [i].isDown ()) {
					doAbility (i);
				}
			}
			if (a3_menu.isDown ()) {
				
				mp.playSE (ac_button);
				// A timeScale of 0 freezes physics and every coroutine here driven by deltaTime
				// until the overlay restores it.
				Time.timeScale = 0;
				menu = Instantiate (gb_menu);
			} else if (a3_store.isDown ()) {
				mp.playSE (ac_store);
				Time.timeScale = 0;
				store = Instantiate (gb_store);
			} else {
							pushMoney ();
			}
		}
		tempfps ++;
	}
	/// <summary>
	/// During an event this does nothing. With stock it shows the ad, builds the event mapped by
	/// slotkind_light and uses one charge; without stock it tries to buy one.
	/// </summary>
	void doAbility (int index)
	{
		CPlayerInfo info = CPlayerInfo.getInstance ();
		if (isevent == false) {
			if (info.abiltiy_count [index] > 0) {
				AuerAdWhirl.setVisible(true);
				mp.playSE (ac_useability);
				buildEvent (SetData.sd.slotkind_light [index]);
				info.delAbility (index);
			} else {
				buyAbility (index);
			}
		}
	}
	/// <summary>
	/// At the maximum count it returns silently. Otherwise it charges the price, or, when money is
	/// short, plays the no-money sound and sets time_showstore.
	/// </summary>
	void buyAbility (int index)
	{
		CPlayerInfo info = CPlayerInfo.getInstance ();
		if (info.abiltiy_count [index] >= SetData.sd.ability_maxcount) {
			return;
		}
		if (info.money >= SetData.sd.ability_price [index]) {
			info.money -= SetData.sd.ability_price [index];
			mp.playSE (ac_useability);
			info.addAbility (index);
		} else {
			mp.playSE(ac_nomoney);
			time_showstore = 3;
		}
	}
	void FixedUpdate ()
	{
		time += Time.deltaTime;
		firelimit_time += Time.deltaTime;
		messagetime += Time.deltaTime;
		// Subtracting 1 instead of zeroing keeps the remainder, so the one-second ticks don't
		// drift.
		if (time >= 1) {
			time--;
			fps = tempfps;
			tempfps = 0;
			int addsec = CPlayerInfo.getInstance().getAddMoneyTime();
			// Below maxmoney, sec counts down and a coin is added when it hits 0: with an interval
			// of 30, one coin every 30 ticks. At the cap, sec is held at the full interval.
			if(CPlayerInfo.getInstance().money<SetData.sd.maxmoney){
				sec--;
				if (sec <= 0) {
					sec = addsec;
					CPlayerInfo.getInstance ().addMoney (1);
				}
			}else{
				sec = addsec;
			}
		}

		// After 20 seconds without a tap, all hints show. firemessage is switched back off on even
		// whole seconds, so it is visible at 21, hidden at 22, and so on.
		if (messagetime > 20) {
			AuerAdWhirl.setVisible( true);
			firemessage.SetActiveRecursively(true);
			if(((int)messagetime) % 2 ==0){
				firemessage.SetActiveRecursively(false);
			}
			slotmessage.SetActiveRecursively(true);
			deskmessage.SetActiveRecursively(true);
		} else {
			// Hints are deactivated only when active, to avoid repeated recursive calls.
			if(firemessage.active){
				firemessage.SetActiveRecursively(false);
			}
			if(slotmessage.active){
				slotmessage.SetActiveRecursively(false);
			}
			if(deskmessage.active){
				deskmessage.SetActiveRecursively(false);
			}
		}
		// While spins remain and no event runs, a STANDBY slot starts spinning. A RESULT turns
		// into an event, returns the slot to standby and uses one spin. Other states just wait.
		if (CPlayerInfo.getInstance().getSlowCount() > 0 && isevent == false) {
			switch(slot.state){
			case Slot.STATE.STANDBY:
				slot.run();
				break;
			case Slot.STATE.RESULT:
				buildEvent(slot.getResult());
				slot.state = Slot.STATE.STANDBY;
				CPlayerInfo.getInstance().addSlotCount(-1);

				break;
			}
		}
		setShowMoney ();
		setMoneyTime ();
		// This refills one shot per fixed step once the cooldown has elapsed; see firelimit_time.
		if (firelimit_time >= firelimit_cdtime) {
			firelimit_time = firelimit_cdtime;
			addFireLimit (1);
		}
		if (CPlayerInfo.getInstance ().money == 0) {
			time_showstore = 1;
		} else {
			material_store.color = color_store;
		}
	}


	
	/// <summary>
	/// Scales immediate-mode GUI by the screen ratio around pivotPoint, which is never assigned
	/// here and stays (0,0).
	/// </summary>
	public void scaleToScreen ()
	{
		GUIUtility.ScaleAroundPivot (scale, pivotPoint);
	}
	/// <summary>
	/// Marks every GameObject in the scene to survive the next scene load.
	/// </summary>
	private void saveGameObject ()
	{
		object[] objs = UnityEngine.Object.FindSceneObjectsOfType (typeof(GameObject));
		foreach (object obj in objs) {
			GameObject g = (GameObject)obj;
			DontDestroyOnLoad (g);
		}
	}
	/// <summary>
	/// Only one event at a time: nothing is built while an object named "event" exists, or when
	/// index is negative.
	/// </summary>
	public void buildEvent (int index)
	{
		if (GameObject.Find ("event") == null) {
			if (index >= 0) {
				gb_event = (GameObject)Instantiate (gevent [index]);
			}
		}
		
	}
	/// <summary>
	/// During an event the ability numbers are tinted through setColor; afterwards their default
	/// color returns.
	/// </summary>
	public void setIsEvent (bool isevent)
	{
		this.isevent = isevent;
		if (isevent) {
			for (int i = 0; i < ms_ability.Length; i++) {
				ms_ability [i].setColor (60, 60, 60, 60);
			}
		} else {	
			for (int i = 0; i < ms_ability.Length; i++) {
				ms_ability [i].setDefaultColor ();
			}
		}
	}
	public void setShowMoney ()
	{
		// The digits are refreshed only when the real and shown money differ; the comparison is
		// taken before the shown value is updated.
		bool isincrease = CPlayerInfo.getInstance ().getMoney () > CPlayerInfo.getInstance ().getShowMoney ();
		if (CPlayerInfo.getInstance ().getMoney () != CPlayerInfo.getInstance ().getShowMoney ()) {
			CPlayerInfo.getInstance ().setShowMoney ();
			mp.playSE (ac_money);
		} else {
			return;
		}
		int money = CPlayerInfo.getInstance ().getShowMoney ();
		// Every digit is cleared first, then filled from the ones place. 507 writes 7 to index 3,
		// 0 to index 2 and 5 to index 1, and index 0 stays 0. Values above 9999 keep only their
		// lowest four digits.
		for (int i = 0; i < number_showmoney.Length; i++) {
			number_showmoney [i].setNumber (0, isincrease);
		}
		for (int i = 3; money > 0 && i >= 0; i--, money /= 10) {
			int v = money % 10;
			number_showmoney [i].setNumber (v, isincrease);
			money -= v;
		}
	}

	public void setMoneyTime(){
		int ss = sec;
		for (int i = 0; i < number_showtime.Length; i++) {
			number_showtime [i].setNumber (0, false);
		}
		// This is the same digit split over two places: 45 shows 4 and 5, 7 shows 0 and 7.
		for (int i = 1; ss > 0 && i >= 0; i--, ss /= 10) {
			int v = ss % 10;
			number_showtime [i].setNumber (v, false);
			ss -= v;
		}
	}
	/// <summary>
	/// Fires four free shots at x 0.2, 0.4, 0.6 and 0.8 with y 0.2, spaced 0.3 seconds apart. It
	/// bypasses money and the fire limit.
	/// </summary>
	private void demoFire(){
		Vector2 v = new Vector2 ();
		v.y = 0.2f;
		for (int i = 0; i < 4; i++) {
			v.x = i * 0.2f + 0.2f;
			StartCoroutine(delayfire(i * 0.3f,v));
		}
	}
	IEnumerator delayfire (float end, Vector2 v)
	{
		float time = 0;
		while (true) {
			time += Time.deltaTime;
			if (time >= end) {
				
				fireMoney (v);
				break;
			}
			yield return null;
		}
	}
	private void pushMoney ()
	{
		int temp = CPlayerInfo.getInstance ().money;
		Vector2 ret = Camera.mainCamera.ScreenToViewportPoint (Input.mousePosition);
		// Only taps in the lower 30% of the viewport count, and only with shots left and at least
		// 1 money. Each shot costs 1 money and one shot, and restarts the refill timer.
		if (ret.y < 0.3 && firelimit >0 ) {
			if (temp < 1) {
				return;
			}	
			CPlayerInfo.getInstance ().delMoney (1);
			fireMoney (ret);
			addFireLimit (-1);
			firelimit_time = 0;
			}
	}
	private void fireMoney (Vector2 v)
	{
		mp.playSE (ac_fire);
		// Only the x span is scaled by the tap position, so the spawn point takes the y and z of
		// the right marker. For example, markers at x -1 and 1 with v.x 0.25 give x -0.5.
		Vector3 vv = gb_rightrange.transform.position - gb_leftrange.transform.position;
		vv.x *= v.x;
		Vector3 vf = gb_leftrange.transform.forward;
		GameObject gb = buildGameObject(coin[0], gb_leftrange.transform.position+vv);
		Gold g = gb.GetComponent<Gold> ();
		g.isfire = true;
		// Higher taps push harder: base front power plus v.y times firerange along the left
		// marker's forward axis, with z then negated.
		vf *= SetData.sd.initpowerfront + v.y * SetData.sd.firerange;
		vf.y += SetData.sd.initpowerup;
		vf.z = -vf.z;
		gb.rigidbody.AddForce (vf);

		gb.rigidbody.AddTorque (Vector3.right * SetData.sd.torque);

	}


	public void setCoinToFire(GameObject gb,Vector3 fire){
		Transform tr = gb.transform;
		
		// A zero vector is skipped, so no force call is made.
		if (fire != Vector3.zero) {
			tr.rigidbody.AddForce (fire);
		}
	}

	public void addShowMessage(int kind)
	{
		// A banner of the same kind already showing makes the request a no-op.
		for (var i = al_arch.Count-1; i >= 0; i--) {
			ShowArch sa = al_arch[i] as ShowArch; 
			if(sa.kind == kind){
				return;
			}
		}
		al_arch.Add (new ShowArch (archievement,kind));
	}

	public void addStoreBarry (int index, int count)
	{
		mp.playSE (ac_barryin);


		// Each call counts one per side. On reaching 10 the counter resets to 0 and drops a chest,
		// so frames run from 0 to 9.
		storebarrycount [index] ++;
		if (storebarrycount [index] >= 10) {
			mp.playSE(ac_barryreward);
			storebarrycount [index] = 0;
			downGold(1,chest);
		}
		ms [index].setFrame (storebarrycount [index]);
	}

	public Vector3 getRandomDownPos ()
	{
		GameObject gg = SetData.sd.gb_down;
		Vector3 vec;
		// Because size is an int, Random.Range excludes its upper bound. A lossy scale of 2 gives
		// size 100 and offsets from -1.00 to 0.99 on each axis.
		int size = (int)(gg.transform.lossyScale.x * 50);
		vec.x = UnityEngine.Random.Range (-size, size) / 100f;
		vec.y = UnityEngine.Random.Range (-size, size) / 100f;
		vec.z = UnityEngine.Random.Range (-size, size) / 100f;
		return SetData.sd.gb_down.transform.position + vec;
	}
	/// <summary>
	/// downdelay spaces drops half a second apart. Each pending drop adds 0.5 here and gives it
	/// back once it spawns. Two drops in a row wait 1.0 and 1.5 seconds, and a later batch queues
	/// after any still pending.
	/// </summary>
	public void downGold (int count, GameObject gold)
	{

		for (int i = 0; i < count; i++) {
			StartCoroutine (downObject (gold,downdelay));
			downdelay += 0.5f;
		}
	}
	/// <summary>
	/// After end seconds it spawns the object at a random drop point, pushes it up and spins it. It
	/// then gives its 0.5 back to downdelay.
	/// </summary>
	IEnumerator downObject(GameObject gold,float end){
		float time = 0;
		while(true){

			
			time+= Time.deltaTime;
			if(time >= end)
			{
				mp.playSE(ac_fire);
				Vector3 pos = getRandomDownPos();
				GameObject gb = buildGameObject(gold, pos);
				Gold g = gb.GetComponent<Gold>();
				g.isupvalue = true;
				gb.rigidbody.AddForce(0, 300 , 0,ForceMode.Force);
				gb.rigidbody.AddRelativeTorque(Vector3.right * 1000);
				downdelay -= 0.5f;
				break;
			}
			yield return null;
			
		}
	}
	/// <summary>
	/// All pushers are set to play once, so their loops stop. The "long_" clip for index is queued
	/// after the current clip, and its state is returned to the caller.
	/// </summary>
	public AnimationState pushAnimation (int index)
	{
		for (int i = 0; i < push.Length; i++) {
			Animation anm = mg.push [i].GetComponent<Animation> ();
			anm.wrapMode = WrapMode.Once;
		}
		Animation an = push [index].GetComponent<Animation> ();
		pushlong [index] = an.PlayQueued ("long_" + index);
		pushlong [index].wrapMode = WrapMode.Once;
		return pushlong [index];
	}

	#region save
	/// <summary>
	/// Returns null when there are no prizes. Otherwise it writes four floats per child: a type
	/// code, then x, y and z. A child with any other name keeps the 0 of the new array.
	/// </summary>
	public float[] getExObjects ()
	{
		if (saveobjects.transform.GetChildCount () == 0) {
			return null;
		}
		float[] ret = new float[saveobjects.transform.GetChildCount () * 4];
		for (int i = 0; i < saveobjects.transform.GetChildCount (); i++) {
			GameObject gg = saveobjects.transform.GetChild (i).gameObject;		
			if (gg.name.Equals ("coinfive")) {
				ret [i * 4] = 0;
			} else if (gg.name.Equals ("cointen")) {
				ret [i * 4] = 1;
			} else if (gg.name.Equals ("sliver")) {
				ret [i * 4] = 2;
			} else if (gg.name.Equals ("gold")) {
				ret [i * 4] = 3;
			} else if (gg.name.Equals ("chest")) {
				ret [i * 4] = 4;
			} else if (gg.name.Equals ("coinability0")) {
				ret [i * 4] = 5;
			} else if (gg.name.Equals ("coinability1")) {
				ret [i * 4] = 6;
			} else if (gg.name.Equals ("coinability2")) {
				ret [i * 4] = 7;
			} 
			ret [i * 4 + 1] = gg.transform.position.x;
			ret [i * 4 + 2] = gg.transform.position.y;
			ret [i * 4 + 3] = gg.transform.position.z;
		}
		return ret;
	}
	/// <summary>
	/// Reads whole groups of four, ignoring leftover floats. Each object is lifted 0.2 so it
	/// settles onto the table. Entries below y -50 are skipped, and unknown codes fall through the
	/// switch.
	/// </summary>
	public void buildExObjects (float[] data)
	{
		if (data.Length == 0) {
			return;
		}
		for (int i =0; i<data.Length /4;i++) {
			Vector3 vec = Vector3.zero;
			vec.x = data[i*4+1];
			vec.y = data[i*4+2]+0.2f;
			vec.z = data[i*4+3];
			if(vec.y<-50){
				continue;
			}
			switch((int)data[i*4+0]){
			case 0:
				buildGameObject(coin[1], vec);
				break;
			case 1:
				buildGameObject(coin[2],vec);
				break;
			case 2:
				buildGameObject(sliver,vec);
				break;
			case 3:
				buildGameObject(gold,vec);
				break;
			case 4:
				buildGameObject(chest,vec);
				break;
			case 5:
				buildGameObject(SetData.sd.gb_ability[0],vec);	
				break;
			case 6:
				buildGameObject(SetData.sd.gb_ability[1],vec);	
				break;
			case 7:
				buildGameObject(SetData.sd.gb_ability[2],vec);	
				break;
			}
		}
	}

	#endregion
	/// <summary>
	/// Copying the name drops Unity's "(Clone)" suffix, so the name checks here and in getExObjects
	/// still match. "coin" goes under coins and is not saved; prize names go under saveobjects;
	/// anything else is left unparented.
	/// </summary>
	public GameObject buildGameObject (GameObject gb, Vector3 pos)
	{
		GameObject gg = (GameObject)Instantiate (gb, pos, Quaternion.identity);
		gg.name = gb.name;
		if (gg.name.Equals ("coin")) {
			gg.transform.parent = coins.transform;
		}else if (gg.name.Equals ("coinfive")) {
			gg.transform.parent = saveobjects.transform;
		}else if (gg.name.Equals ("cointen")) {
			gg.transform.parent = saveobjects.transform;
		}else if (gg.name.Equals ("sliver")) {
			gg.transform.parent = saveobjects.transform;
		}else if (gg.name.Equals ("gold")) {
			gg.transform.parent = saveobjects.transform;
		}else if (gg.name.Equals ("chest")) {
			gg.transform.parent = saveobjects.transform;
		} else if(gg.name.Equals ("coinability0")){
			gg.transform.parent = saveobjects.transform;
		} else if(gg.name.Equals ("coinability1")){
			gg.transform.parent = saveobjects.transform;
		} else if(gg.name.Equals ("coinability2")){
			gg.transform.parent = saveobjects.transform;
		}
		return gg;
	}
	public static void setIgnoreCollision (GameObject ob, GameObject ggb, bool b)
	{
		Collider c1 = ob.collider;
		Collider c2 = ggb.collider;
		Physics.IgnoreCollision (c1, c2, b);
	}
	/// <summary>
	/// Coins whose Gold.init is false get force and torque from pu1 and pf1. Every saved object
	/// gets force from pu2 and pf2, with no init check.
	/// </summary>
	public void forceAll (int pu1, int pf1, int pu2, int pf2)
	{
		for (int i = 0; i < coins.transform.GetChildCount(); i++) {
			GameObject gg = coins.transform.GetChild (i).gameObject;
			Gold g = gg.GetComponent<Gold>();
			if(!g.init){
				Rigidbody rb = gg.GetComponent<Rigidbody> ();
				rb.AddForce (0, pu1, pf1, ForceMode.Force);
				rb.AddTorque (pu1, 0, pf1, ForceMode.Force);
			}
		}
		for (int i = 0; i < saveobjects.transform.GetChildCount(); i++) {
			GameObject gg = saveobjects.transform.GetChild (i).gameObject;
			Rigidbody rb = gg.GetComponent<Rigidbody> ();
			rb.AddForce (0, pu2, pf2, ForceMode.Force);
		}
	}
	/// <summary>
	/// Every branch returns 1, so ShowArch's check against 0 always picks "achievement_up_i".
	/// </summary>
	public static int getScreenType ()
	{
		if (Screen.height == 854) {
			return 1;
		} else if (Screen.height == 800) {
			return 1;
		} else if (Screen.height == 480) {
			return 1;
		} else if (Screen.height == 960) {
			return 1;
		} else if (Screen.height ==1024) {
			return 1;
		}
		return 1;

	}

	public void changeCoinToAbility (GameObject gb_ability)
	{
		mp.playSE (ac_abilitycoin);
		downGold (1, gb_ability);
	}
	public void playCash(){
		mp.playSE (ac_cash);
	}
	public void playStar(int index){
		StartCoroutine(playStar(1,a3_ability[index].transform));
	}
	/// <summary>
	/// The particle object is parented to the button so it follows it. After end seconds emission
	/// stops and the object is destroyed.
	/// </summary>
	public IEnumerator playStar(float end, Transform tr){
		GameObject gg = (GameObject)Instantiate(gb_particle,tr.position,Quaternion.identity);
		gg.transform.parent = tr;
		float time = 0;
		while(true){


			
			time+= Time.deltaTime;
			if(time >= end)
			{
				gg.particleEmitter.emit = false;
				Destroy(gg);
				break;
			}
			yield return null;
			
		}
	}
}
/// <summary>
/// Shows one achievement banner from the array by kind, queues its rise animation and plays the
/// achievement sound. isOver reports when the queued state compares equal to null, then hides the
/// banner; Update polls it every frame.
/// </summary>
class ShowArch
{
	private GameObject[] gb;
	public int kind;
	private AnimationState asa;
	public ShowArch(GameObject[] gb, int kind)
	{
		this.gb = gb;
		this.kind = kind;
		gb [kind].SetActiveRecursively (true);
		Animation an = gb [kind].GetComponent<Animation> ();
		if (MainGame.getScreenType () == 0) {
			asa = an.PlayQueued ("achievement_up");
		} else {
			asa = an.PlayQueued ("achievement_up_i");
		}
		MainGame.mg.mp.playSE (MainGame.mg.ac_achievement);
		
	}
	public bool isOver ()
	{
		if (asa == null) {
			gb [kind].SetActiveRecursively (false);
			return true;
		}
		return false;
	}
}
