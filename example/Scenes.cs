/*
 * Builds each scene's objects in code when the engine loads it. Register maps the names Title,
 * CoinPush and IO to builder methods, and Engine.Load runs these in its building phase, so scripts
 * added here awake only after the whole scene exists. Builders stack small helpers: make places a
 * named object relative to a parent, and mesh, plane, number, trigger, prize, hidden and clip each
 * add one kind of component or state to it. add attaches a script and fills its still-null asset
 * fields with named placeholders, and Engine.Prefab takes objects out of the scene so they serve
 * only as templates.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The three scenes, built in code as the Unity editor would have linked them. World layout: an
/// orthographic "Main Camera" at (0,0,-10), size 5, on a 480 × 800 screen: 80 pixels a unit, x in
/// ±3, y in ±5. Buttons have scale 0.1 (a 1 × 1 box) and stand at least 2.5 units apart.
/// </summary>
public static class Scenes {
	/// <summary>
	/// A scene name given to LoadLevel must be one of these, and registering a name again replaces
	/// its builder.
	/// </summary>
	public static void Register() {
		Engine.Register("Title", title);
		Engine.Register("CoinPush", coinPush);
		Engine.Register("IO", io);
	}

	static void title() {
		camera();
		add<GameManager>(make("GameManager", null, 0, 0));
		plane("Plane01", 0, 0, 0.6f);
		plane("Plane03", 0, -2, 0.3f);
		plane("button_a", 0, -3, 0.3f);
		GameObject logo = clip(mesh("logo", null, 0, 2.5f, 0.4f), "logo_open");
		GameObject changescene = make("ChangeScene", null, 0, 0);
		add<ChangeScene>(changescene);
		Title t = add<Title>(make("Title", null, 0, 0));
		// The three buttons use scale 0.1, the 1 × 1 box. Start sits at (0, -1), and the other two
		// stand 3 units apart at y -3.5.
		t.start = plane("button_b_start", 0, -1, 0.1f);
		t.info = plane("button_b_info", -1.5f, -3.5f, 0.1f);
		t.achievement = plane("button_b_achieven", 1.5f, -3.5f, 0.1f);
		t.logo = logo;
		// ChangeScene is built in the scene so that add fills it, then made a prefab. Prefabs
		// never start, so its Start loads nothing until something instantiates it.
		t.changescene = Engine.Prefab(changescene);
	}

	static void coinPush() {
		add<ResoluationPos>(camera()).pos2 = new Vector3(0, -0.5f, -10);
		add<Gesture>(make("Gesture", null, 0, 0));
		SetData sd = add<SetData>(make("SetData", null, 0, 0));
		for (int i = 0; i < 10; i++) {
			// Both arrays are written by index, so SetData must already hold them with room for
			// ten. The message objects start inactive.
			sd.slotpercent[i] = 10;
			sd.message[i] = hidden(clip(make("message" + i, null, 0, 1), "event_down_i"));
		}
		sd.gb_down = make("coindown", null, 0, 3, 2);
		for (int i = 0; i < 3; i++)
			sd.gb_ability[i] = prize("coinability" + i);

		// The table.
		GameObject desk = make("desk", null, 0, -1);
		GameObject coindozer = make("coindozer", null, 0, -1);
		clip(make("movering", coindozer, 0, 0), "movering_move");
		GameObject coins = make("coins", null, 0, 0), saveobjects = make("saveobjects", null, 0, 0);
		GameObject initcoinplane = make("initcoinplane", null, -1.5f, 0);
		GameObject left = make("leftrange", null, -2, -3), right = make("rightrange", null, 2, -3);
		GameObject[] push = new GameObject[3];
		// push0 to push2 stand at x -1, 0 and 1, each with two clips, and the first of these,
		// normal_i, is the one Play() plays.
		for (int i = 0; i < 3; i++)
			push[i] = clip(make("push" + i, null, i - 1, 0), "normal_" + i, "long_" + i);
		GameObject[] solider = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			string side = i == 0 ? "l" : "r";
			// Soldiers stand at x -2 and 2 (i × 4 - 2). hidden comes after the walking child is
			// made, so the child goes inactive too.
			solider[i] = clip(make("solider_" + side, null, i * 4 - 2, -1), "ele_" + side);
			clip(make("solider_" + side + "0", solider[i], 0, 0), "solider_walk");
			hidden(solider[i]);
		}
		GameObject moveclip = clip(make("moveclip", null, -2, 0), "box_move");
		moveclip.AddComponent<Collider>();
		add<HitTrigger>(moveclip);
		clip(make("chancebox1", moveclip, 0, 0.5f), "open1");
		// moveclip is hidden last, so chancebox1 goes inactive with it.
		hidden(moveclip);
		GameObject ele = hidden(clip(make("ele", null, 0, -0.5f), "ele_move"));
		GameObject[] ring = { hidden(trigger("ring_colider_l", -1, -1)), hidden(trigger("ring_colider_r", 1, -1)) };
		GameObject[] holein = { clip(make("holein_l", null, -2.5f, -2), "holein_anime"), clip(make("holein_r", null, 2.5f, -2), "holein_anime") };

		// Holes and triggers.
		GameObject goldhole = trigger("goldhole", 0, -3.5f);
		// Children of goldhole take their offsets from it, so combo_double sits at y -3.5 + 1 =
		// -2.5.
		GameObject combo = hidden(clip(make("combo_double", goldhole, 0, 1), "combo_go3_i"));
		GameObject cumulative = clip(make("combo_cumulative", goldhole, 0, 1.5f), "combo_up_i");
		// The three meshes sit at local x 0.3, 0 and -0.3 inside cumulative, which is hidden only
		// once they exist.
		for (int i = 0; i < 3; i++)
			mesh("cumulative" + i, cumulative, 0.3f - i * 0.3f, 0);
		hidden(cumulative);
		GoldTrigger gt = add<GoldTrigger>(goldhole);
		gt.gb_double = combo;
		gt.gb_cumulative = cumulative;
		GameObject destroyhole = trigger("destroyhole", 0, -4.5f);
		DestoryTrigger dt = add<DestoryTrigger>(destroyhole);
		dt.gb_effect1 = hidden(make("flash_red1", null, -1, -4));
		dt.gb_effect2 = hidden(make("flash_red2", null, 1, -4));
		dt.gb_goldtrigger = goldhole;
		GameObject deskhole = trigger("deskhole", 0, -2.5f);
		DeskHoleTrigger dht = add<DeskHoleTrigger>(deskhole);
		for (int i = 0; i < 3; i++)
			dht.gb_light[i] = clip(make("star" + i, null, i - 1, 3.5f), "3star_open");
		dht.gb_goldhole = goldhole;
		dht.gb_destoryhole = destroyhole;
		SlotTrigger st = add<SlotTrigger>(trigger("slottrigger", 0, -1.5f));
		st.gb_effect = hidden(clip(make("flash2", null, 0, 2.5f), "flash2_anime"));
		GameObject[] store = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// storetrigger0 stands at x -2.5 and storetrigger1 at 2.5, each told its index, and
			// Event5 later gets both.
			store[i] = trigger("storetrigger" + i, i * 5 - 2.5f, -2);
			add<StoreTrigger>(store[i]).index = i;
		}

		// Screen objects found by name.
		mesh("flash_green1", null, -1, -2);
		mesh("flash_green2", null, 1, -2);
		add<A3DBar>(mesh("button_hp", null, 0, 1.8f, 0.3f));
		add<Slot>(mesh("slot", null, 0, 2.5f, 0.1f));
		mesh("tutorial2", null, 0, 2);
		mesh("tutorial3", null, 0, -3);
		mesh("tutorial4", null, 0, -1);
		mesh("buycoin_plane", null, 0, 3);
		mesh("button_showstore", null, 2, 3);
		mesh("storeleft", null, -2.5f, 2);
		mesh("storeright", null, 2.5f, 2);
		add<A3DButton>(mesh("button_menu", null, -2, 4, 0.1f));
		add<A3DButton>(mesh("button_store", null, 2, 4, 0.1f));
		for (int i = 0; i < 3; i++) {
			// The buttons stand at x -2.5, 0 and 2.5, the least spacing the layout allows, and
			// each carries a coin bar and a number as children.
			GameObject b = mesh("button_ability" + i, null, i * 2.5f - 2.5f, 0.5f, 0.1f);
			add<A3DButton>(b);
			mesh("button_coinbar" + i, b, 0, 0);
			mesh("number_ability" + i, b, 0, 0.3f);
		}
		GameObject[] shownumber = new GameObject[4];
		// money0 to money3 stand at x -0.75, -0.25, 0.25 and 0.75, half a unit apart.
		for (int i = 0; i < 4; i++)
			shownumber[i] = number("money" + i, null, i * 0.5f - 0.75f, 4.5f);
		GameObject moneytime = make("moneytime", null, -1, 3.3f);
		number("time0", moneytime, -0.25f, 0);
		number("time1", moneytime, 0.25f, 0);
		GameObject firelimit = number("firelimit", null, 1.5f, -4.5f);
		GameObject[] arch = new GameObject[3];
		for (int i = 0; i < 3; i++)
			arch[i] = hidden(clip(make("achievement_message" + i, null, 0, 1), "achievement_up_i"));

		// Prefabs.
		GameObject particle = make("star_particle", null, 0, 0);
		particle.AddComponent<ParticleEmitter>();
		GameObject changescene = make("ChangeScene", null, 0, 0);
		add<ChangeScene>(changescene);
		GameObject explain = make("Explain", null, 0, 0);
		add<Explain>(explain);
		GameObject achievement = make("Achievement", null, 0, 0);
		add<Achievement>(achievement);
		GameObject menu = make("Menu", null, 0, 0);
		Menu m = add<Menu>(menu);
		// Engine.Prefab returns its argument, so these fields hold the objects built above, now
		// out of the scene.
		m.gb_changescene = Engine.Prefab(changescene);
		m.gb_achievement = Engine.Prefab(achievement);
		m.gb_explain = Engine.Prefab(explain);
		GameObject getmoney = make("GetMoney", null, 0, 0);
		add<GetMoney>(getmoney);
		GameObject biling = make("Biling", null, 0, 0);
		add<Biling>(biling);
		GameObject[] events = new GameObject[10];
		for (int i = 0; i < 10; i++)
			events[i] = make("Event" + i, null, 0, 0);
		// Event scripts are added while the ten objects are still in the scene, then all ten
		// become prefabs, and gevent keeps them in index order.
		add<Event0>(events[0]);
		add<Event1>(events[1]);
		add<Event2>(events[2]);
		add<Event3>(events[3]);
		add<Event4>(events[4]);
		// Event5 and Event7 get the arrays built earlier, and those hold scene objects, not
		// prefabs.
		add<Event5>(events[5]).gb_colider = store;
		add<Event6>(events[6]).gb_desk = desk;
		Event7 e7 = add<Event7>(events[7]);
		e7.gb_colider = ring;
		e7.gb_destoryhole = destroyhole;
		add<Event8>(events[8]);
		add<Event9>(events[9]);
		foreach (GameObject e in events)
			Engine.Prefab(e);

		MainGame mg = add<MainGame>(make("MainGame", null, 0, 0));
		mg.coin = new[] { prize("coin"), prize("coinfive"), prize("cointen") };
		mg.sliver = prize("sliver");
		mg.gold = prize("gold");
		mg.chest = prize("chest");
		mg.gevent = events;
		mg.push = push;
		mg.gb_solider = solider;
		mg.gb_firelimit = firelimit;
		mg.saveobjects = saveobjects;
		mg.coins = coins;
		mg.moneytime = moneytime;
		mg.moveclip = moveclip;
		mg.initcoinplane = initcoinplane;
		mg.gb_ele = ele;
		mg.shownumber = shownumber;
		mg.archievement = arch;
		mg.gb_offmoney = Engine.Prefab(getmoney);
		mg.gb_leftrange = left;
		mg.gb_rightrange = right;
		mg.gb_menu = Engine.Prefab(menu);
		mg.gb_store = Engine.Prefab(biling);
		mg.gb_particle = Engine.Prefab(particle);
	}

	static void io() {
		camera();
		add<IO_WriteRead>(make("IO_WriteRead", null, 0, 0));
		GameObject gc = make("GCTestObject", null, 0, 0);
		add<GCTestObject>(gc).statusText = gc.AddComponent<GUIText>();
	}

	// An object at (x, y) in its parent, scaled evenly.
	static GameObject make(string name, GameObject parent, float x, float y, float scale = 1) {
		GameObject go = new GameObject(name);
		// The parent is set first, which keeps the new object's world origin, then localPosition
		// overwrites that, so x and y count from the parent.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(scale, scale, scale);
		return go;
	}

	static GameObject camera() {
		GameObject go = make("Main Camera", null, 0, 0);
		// make puts everything at z 0, so the camera is pulled back to z -10. Size 5 shows 10
		// units of height.
		go.transform.localPosition = new Vector3(0, 0, -10);
		go.AddComponent<Camera>().orthographicSize = 5;
		return go;
	}

	static GameObject mesh(string name, GameObject parent, float x, float y, float scale = 1) {
		GameObject go = make(name, parent, x, y, scale);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// A Title plane: its texture is the chosen language's, named like the object.
	static GameObject plane(string name, float x, float y, float scale) {
		GameObject go = mesh(name, null, x, y, scale);
		add<AResources>(go);
		return go;
	}

	static GameObject number(string name, GameObject parent, float x, float y) {
		GameObject go = mesh(name, parent, x, y, 0.05f);
		add<Number>(go);
		return go;
	}

	static GameObject trigger(string name, float x, float y) {
		GameObject go = make(name, null, x, y);
		go.AddComponent<Collider>();
		return go;
	}

	// A coin or prize prefab.
	static GameObject prize(string name) {
		GameObject go = make(name, null, 0, 0, 0.3f);
		// A prize is tagged coin and given Gold, a Rigidbody and a Collider, then taken out of the
		// scene before it is returned.
		go.tag = "coin";
		add<Gold>(go);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		return Engine.Prefab(go);
	}

	static GameObject hidden(GameObject go) {
		// The object goes inactive with its children, and the engine starts and updates only
		// scripts on active objects.
		go.SetActiveRecursively(false);
		return go;
	}

	// One-second clips, the first one being what Play() plays.
	static GameObject clip(GameObject go, params string[] names) {
		// An existing Animation is reused, so clips from repeated calls pile onto one component.
		Animation an = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string n in names) {
			AnimationClip c = new AnimationClip();
			c.name = n;
			c.length = 1;
			an.AddClip(c, n);
		}
		return go;
	}

	static T add<T>(GameObject go) where T : Component {
		// Every script passes through fill at once, while its Awake waits until the builder
		// returns.
		return fill(go.AddComponent<T>());
	}

	// Placeholder audio clips, textures and skins named after their field.
	static T fill<T>(T c) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			// Only public instance fields that are still null are filled, so a value set by the
			// script's own initialiser stays.
			if (f.GetValue(c) != null)
				continue;
			UnityEngine.Object o = null;
			// Types must match exactly, so a field declared as Texture2D, for example, stays null.
			if (f.FieldType == typeof(AudioClip))
				o = new AudioClip();
			else if (f.FieldType == typeof(Texture))
				o = new Texture2D(100, 100);
			else if (f.FieldType == typeof(GUISkin))
				o = new GUISkin();
			if (o != null) {
				o.name = f.Name;
				f.SetValue(c, o);
			}
		}
		return c;
	}
}
