/*
 * Drives the coin-pusher scene end to end. Each test starts from Game.Fresh and CoinPush, either
 * directly or through Table, and plays it with scripted Game.Do commands such as taps, waits and
 * coin entries. It then checks money, coin counts, spawned objects, animation states and
 * Time.timeScale. The helpers count the children of a parent, push a coin into a named trigger and
 * run one frame, or drop a copy of one of MainGame's coin prefabs. Tests that need a running table
 * without welcome prizes use Table, which clears the player's first flag before loading.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinPushTests {
	/// <summary>
	/// Read at each use, so it always follows the MainGame of whichever scene is loaded at that
	/// moment.
	/// </summary>
	static MainGame Mg => MainGame.mg;

	// CoinPush for a player past the first run, so no welcome prizes fall.
	static void Table() {
		Game.Fresh();
		// Set between Fresh and Load, so the flag is already in place when the scene starts.
		Game.Player.first = false;
		Game.Load("CoinPush");
	}

	/// <summary>
	/// Counts direct children only, not deeper ones. A null name counts them all.
	/// </summary>
	static int Count(GameObject parent, string name = null) {
		int n = 0;
		for (int i = 0; i < parent.transform.childCount; i++)
			if (name == null || parent.transform.GetChild(i).name == name)
				n++;
		return n;
	}

	/// <summary>
	/// The frame after the trigger lets any Destroy it calls, which waits for the end of the frame,
	/// take effect before the caller counts.
	/// </summary>
	static void Enter(string hole, GameObject coin) {
		Engine.Trigger(Game.Find(hole), coin);
		Engine.Frame();
	}

	/// <summary>
	/// Indexes 0, 1 and 2 are the coins worth 1, 5 and 10, as the gold-hole test checks.
	/// </summary>
	static GameObject Drop(int i) {
		return Game.Drop(Mg.coin[i]);
	}

	[Fact]
	public void FiringCostsACoinAndAChargeThatComesBack() {
		Game.Fresh("CoinPush");
		int money = Game.Player.money, coins = Count(Mg.coins);
		// The tap at 240,700 fires: money drops by one, the coins parent gains one, and five
		// charges become 4.
		Game.Do("tap 240 700");
		Assert.Equal(money - 1, Game.Player.money);
		Assert.Equal(coins + 1, Count(Mg.coins));
		Assert.Contains("firelimit = 4", Game.Look());
		// The charge is still out at 2.8 s and back by 3.2 s, so its refill time lies between the
		// two.
		Game.Do("wait 2.8");
		Assert.Contains("firelimit = 4", Game.Look());
		Game.Do("wait 0.4");
		Assert.Contains("firelimit = 5", Game.Look());
	}

	[Fact]
	public void CoinsArePaidOverTimeBelowTheCapOnly() {
		Game.Fresh("CoinPush");
		int cap = SetData.sd.maxmoney;
		// From cap - 2, 61 s pays exactly one coin, to cap - 1. Started at the cap, the same wait
		// pays nothing.
		Game.Player.money = cap - 2;
		Game.Do("wait 61");
		Assert.Equal(cap - 1, Game.Player.money);
		Game.Player.money = cap;
		Game.Do("wait 61");
		Assert.Equal(cap, Game.Player.money);
	}

	[Fact]
	public void GoldHolePaysByWorthAndDropsCoinsForPrizes() {
		Table();
		int[] worth = { 1, 5, 10 };
		for (int i = 0; i < 3; i++) {
			int money = Game.Player.money;
			Enter("goldhole", Drop(i));
			Assert.Equal(money + worth[i], Game.Player.money);
		}
		// Silver and gold prizes land as children of saveobjects and are counted there by name
		// once 3.2 s have passed.
		GameObject s = Mg.saveobjects;
		Enter("goldhole", Game.Drop(Mg.sliver));
		Game.Do("wait 3.2");
		Assert.Equal(SetData.sd.silverdowncount, Count(s, "coinfive"));
		Enter("goldhole", Game.Drop(Mg.gold));
		Game.Do("wait 3.2");
		Assert.Equal(SetData.sd.golddowncount, Count(s, "cointen"));
		// The chest is checked loosely: at least 7 more objects across both parents after 6 s,
		// whatever kinds fall.
		int all = Count(s) + Count(Mg.coins);
		Enter("goldhole", Game.Drop(Mg.chest));
		Game.Do("wait 6");
		Assert.True(Count(s) + Count(Mg.coins) >= all + 7);
	}

	[Fact]
	public void FourCoinsInTheStarHoleLightAStarAndThreeStarsDoubleMoney() {
		Table();
		GameObject star = Game.Find("star0");
		int coins = Count(Mg.coins);
		// Three coins in the desk hole light nothing. The fourth, with 3.2 s to play, opens star0
		// with 3star_open.
		Game.Do("enter coin deskhole", "enter coin deskhole", "enter coin deskhole");
		Assert.DoesNotContain(star.animation.Cast<AnimationState>(), s => s.enabled);
		Game.Do("enter coin deskhole", "wait 3.2");
		Assert.Contains(star.animation.Cast<AnimationState>(), s => s.name == "3star_open" && s.enabled);
		// The four coins that went in are gone and five new ones have come: coins - 4 + 5.
		Assert.Equal(coins - 4 + 5, Count(Mg.coins));
		Assert.Null(Game.Find("flash_green1"));
		// Two F2 presses make flash_green1 appear. From then on, a worth-1 coin in the gold hole
		// pays 2 instead of 1.
		Game.Do("key F2", "key F2");
		Assert.NotNull(Game.Find("flash_green1"));
		int money = Game.Player.money;
		Enter("goldhole", Drop(0));
		Assert.Equal(money + 2, Game.Player.money);
	}

	[Fact]
	public void BinDestroysCoinsAndPaysThemWhileAddMoneyRuns() {
		Table();
		int money = Game.Player.money, coins = Count(Mg.coins);
		Game.Do("enter coin destroyhole");
		Assert.Equal(coins - 1, Count(Mg.coins));
		// Without startAddMoney the bin only removes the coin. After it, each coin in also pays 1.
		Assert.Equal(money, Game.Player.money);
		Game.Find("destroyhole").GetComponent<DestoryTrigger>().startAddMoney();
		Game.Do("enter coin destroyhole");
		Assert.Equal(coins - 2, Count(Mg.coins));
		Assert.Equal(money + 1, Game.Player.money);
	}

	[Fact]
	public void ACoinInTheSlotBecomesASpinAndTheSpinAnEvent() {
		Game.Fresh("CoinPush");
		// A zeroed table with weight only at index 3 makes the spin's outcome certain, so Event3
		// is the event the test expects.
		SetData.sd.slotpercent = new int[10];
		SetData.sd.slotpercent[3] = 1;
		Game.Do("enter coin slottrigger");
		// The coin is first held as a pending spin (count 1). By 2.2 s later it is spent,
		// slotcount is 1 and the event object exists.
		Assert.Equal(1, Game.Player.getSlowCount());
		Assert.Null(Game.Find("event"));
		Game.Do("wait 2.2");
		Assert.NotNull(Game.Find("event").GetComponent<Event3>());
		Assert.Equal(0, Game.Player.getSlowCount());
		Assert.Equal(1, Game.Player.slotcount);
	}

	[Fact]
	public void SideHolesDropAChestAtTenDuringEvent5() {
		Table();
		Mg.buildEvent(5);
		Game.Do("wait 0.1");
		// During event 5, storebarrycount counts coins per side hole. Nine leave it at 9, and the
		// tenth resets it to 0 and lands one chest in saveobjects within 1.2 s.
		for (int i = 0; i < 9; i++)
			Game.Do("enter coin storetrigger0");
		Assert.Equal(9, Mg.storebarrycount[0]);
		Game.Do("enter coin storetrigger0", "wait 1.2");
		Assert.Equal(0, Mg.storebarrycount[0]);
		Assert.Equal(1, Count(Mg.saveobjects, "chest"));
	}

	[Fact]
	public void TheChanceBoxLetsItsChestGoWhenHit() {
		Table();
		Mg.buildEvent(2);
		Game.Do("wait 1.2");
		// The chest rides moveclip as a kinematic child. The reference is kept so the chest can
		// still be checked after FindChild no longer finds it under moveclip.
		Transform chest = Mg.moveclip.transform.FindChild("chest");
		Assert.True(chest.rigidbody.isKinematic);
		// A hit on moveclip unparents the chest and turns its physics on.
		Game.Do("hit coin moveclip");
		Assert.Null(Mg.moveclip.transform.FindChild("chest"));
		Assert.False(chest.rigidbody.isKinematic);
	}

	[Fact]
	public void AnAbilityIsBoughtWithMoneyThenUsedForItsEvent() {
		Game.Fresh("CoinPush");
		int money = Game.Player.money;
		// Tap 40,360 is the first ability button. With none owned it buys one at ability_price[0];
		// with one owned it spends it and starts Event4.
		Game.Do("tap 40 360");
		Assert.Equal(money - SetData.sd.ability_price[0], Game.Player.money);
		Assert.Equal(1, Game.Player.abiltiy_count[0]);
		Assert.Null(Game.Find("event"));
		Game.Do("tap 40 360");
		Assert.Equal(0, Game.Player.abiltiy_count[0]);
		Assert.NotNull(Game.Find("event").GetComponent<Event4>());
	}

	[Fact]
	public void AnEarnedAchievementShowsItsPopupOnce() {
		Game.Fresh("CoinPush");
		// Index 0 is earned twice, then index 1. Popup 0 shows with exactly one animation playing
		// and hides itself within 1.2 s.
		foreach (int i in new[] { 0, 0, 1 })
			Game.Player.openArchievement(0, i);
		GameObject popup = Mg.archievement[0];
		Assert.True(popup.active);
		Assert.Single(popup.animation.Cast<AnimationState>(), s => s.enabled);
		Game.Do("wait 1.2");
		Assert.False(popup.active);
	}

	[Fact]
	public void TheAchievementScreenMarksNewOnesSeenOnClose() {
		Game.Fresh("CoinPush");
		// State 1 is earned but unseen and shows system_new on the screen. Closing the screen
		// turns it to 2.
		Game.Player.achievement[0][0] = 1;
		Game.Do("tap 80 80", "tap 240 300");
		Assert.Contains("gui lang0/achievement/system_new", Game.Look());
		Game.Do("tap 360 750");
		Assert.Null(Game.Find("Achievement"));
		Assert.Equal(2, Game.Player.achievement[0][0]);
	}

	/// <summary>
	/// Counts long presses only; every other callback consumes nothing and returns false.
	/// </summary>
	class Held : OnGestureListener {
		public int longpress;
		public bool onDown(Vector2 p) { return false; }
		public bool onUp(Vector2 p) { return false; }
		public void onShowPress(Vector2 e) {}
		public void onLongPress(Vector2 e) { longpress++; }
		public bool onScroll(Vector2 e1, Vector2 e2, float x, float y) { return false; }
		public bool onFling(Vector2 e1, Vector2 e2, float x, float y) { return false; }
		public bool onSingleTapUp(Vector2 e) { return false; }
	}

	// With the menu's pause on, a hold of 2.1 s is a long press, told once to every listener.
	[Fact]
	public void AHeldPressIsALongPressForEveryListenerWhilePaused() {
		Game.Fresh("CoinPush");
		Game.Do("tap 80 80");
		Held a = new Held(), b = new Held();
		Gesture.getInstance().addListener(a);
		Gesture.getInstance().addListener(b);
		// The press is held over 63 frames without release. Each listener must be told exactly
		// once, not once per frame past the threshold.
		Engine.Press(20, 400);
		for (int f = 0; f < 63; f++)
			Engine.Frame();
		Assert.Equal(new[] { 1, 1 }, new[] { a.longpress, b.longpress });
	}

	[Fact]
	public void TheMenuPausesExplainsAndSavesOnTheWayToTheTitle() {
		Game.Fresh("CoinPush");
		// Tap 80,80 opens the menu and pauses, with timeScale at 0. Tap 240,400 opens the
		// explanation, 360,750 closes it, and 240,500 goes to Title and restores timeScale 1.
		Game.Do("tap 80 80");
		Assert.Equal(0, Time.timeScale);
		Game.Do("tap 240 400");
		Assert.NotNull(Game.Find("Explain(Clone)"));
		Game.Do("tap 360 750");
		Assert.Null(Game.Find("Explain(Clone)"));
		// Money is set to 123 just before leaving and must still read 123 after Game.Forget. That
		// is what checks the save on the way out.
		Game.Player.money = 123;
		Game.Do("tap 240 500", "wait 0.2");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Game.Forget();
		Assert.Equal(123, Game.Player.money);
	}

	[Fact]
	public void TheStoreOpensPausedAndItsCloseResumes() {
		Game.Fresh("CoinPush");
		// Tap 400,80 opens the store as Biling with time stopped. Its close at 360,750 removes it
		// and sets timeScale back to 1.
		Game.Do("tap 400 80");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Game.Find("Biling"));
		Game.Do("tap 360 750");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Game.Find("Biling"));
	}

	[Fact]
	public void SavedPrizesComeBackOnTheNextGame() {
		Game.Fresh("CoinPush");
		string[] kinds = { "coinfive", "chest", "coinability1" };
		GameObject[] prefabs = { Mg.coin[1], Mg.chest, SetData.sd.gb_ability[1] };
		// Prizes built into saveobjects are saved on the way out through the menu and rebuilt on
		// the next load in the same order.
		for (int i = 0; i < 3; i++)
			Mg.buildGameObject(prefabs[i], new Vector3(i, 1, 2));
		Game.Do("tap 80 80", "tap 240 500", "wait 0.2");
		Game.Forget();
		Game.Load("CoinPush");
		Transform s = Mg.saveobjects.transform;
		Assert.Equal(3, s.childCount);
		for (int i = 0; i < 3; i++) {
			Assert.Equal(kinds[i], s.GetChild(i).name);
			Vector3 at = s.GetChild(i).position;
			// Each comes back 0.2 higher than it was built (y 1 becomes 1.2), with x and z
			// unchanged.
			Assert.Equal(new[] { i, 1.2f, 2 }, new[] { at.x, at.y, at.z });
		}
	}

	[Fact]
	public void CoinsEarnedWhileClosedArePaidAndShown() {
		Game.Fresh();
		DateTime t = DateTime.Now.AddSeconds(-130);
		// A TimetoCoin stamp 130 s back pays 2 coins on reaching Title, one per full minute.
		// GameManager.value carries the 2 into CoinPush for the GetMoney popup.
		PlayerPrefsX.SetIntArray("TimetoCoin", new[] { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second });
		int money = Game.Player.money;
		Game.Load("Title");
		Assert.Equal(money + 2, Game.Player.money);
		Assert.Equal(2, GameManager.value);
		Game.Load("CoinPush");
		Game.Do("wait 0.1");
		Assert.NotNull(Game.Find("GetMoney(Clone)"));
		Assert.Contains("lang0/titlemessage", Engine.drawn);
		// Tap 430,750 closes the popup and clears GameManager.value to 0.
		Game.Do("tap 430 750");
		Assert.Equal(0, GameManager.value);
		Assert.Null(Game.Find("GetMoney(Clone)"));
	}

	[Fact]
	public void IdleHintsShowAfterTwentySeconds() {
		Game.Fresh("CoinPush");
		GameObject[] hints = { Game.Find("tutorial2"), Game.Find("tutorial3"), Game.Find("tutorial4") };
		// The tap at 240,300 counts as activity first. Hints are still off at 19 s and on by 21.5
		// s, which brackets the twenty seconds.
		Game.Do("tap 240 300");
		Assert.All(hints, h => Assert.False(h.active));
		Game.Do("wait 19");
		Assert.All(hints, h => Assert.False(h.active));
		Game.Do("wait 2.5");
		Assert.All(hints, h => Assert.True(h.active));
	}

	// The camera takes pos2 on a 480-high screen only.
	[Theory]
	[InlineData(480, true)]
	[InlineData(800, false)]
	public void ResoluationPosMovesItsObjectOnA480HighScreen(int height, bool moves) {
		Game.Fresh();
		// The height is set between Fresh and Load. On 480 the camera's local y is -0.5, otherwise
		// 0, with z -10 either way.
		Screen.height = height;
		Game.Load("CoinPush");
		Assert.Equal(new Vector3(0, moves ? -0.5f : 0, -10), Game.Find("Main Camera").transform.localPosition);
	}
}
