/*
 * Runs each numbered table event, 0 to 9, and checks its effect. Begin starts the event 14 s into
 * a fresh CoinPush game, then checks that the event object exists and that the ability numbers are
 * dimmed. End waits out the event, then checks that it is gone, counted once in eventkind, and
 * that the ability button buys again. Between the two, tests count objects by name across
 * Engine.objects or read the pushers' animation states through Playing and Normal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests {
	static MainGame mg => MainGame.mg;

	// Starts event i as the game does, once the first table has dropped.
	static void Begin(int i) {
		Game.Fresh("CoinPush");
		Game.Do("wait 14");
		mg.buildEvent(i);
		Game.Do("wait 0.1");
		Assert.True(Game.Find("event") != null);
		// The ability number's material reads 60 in every channel while an event runs, and 1 once
		// it ends.
		Assert.Equal(new Color(60, 60, 60, 60), AbilityNumber());
	}

	// After s seconds the event is gone, counted once, and the ability buttons work again.
	static void End(int i, float s) {
		Game.Do("wait " + s);
		Assert.True(Game.Find("event") == null);
		Assert.Equal(1, Game.Player.eventkind[i]);
		Assert.Equal(new Color(1, 1, 1, 1), AbilityNumber());
		// With the event over, tap 40,360 buys one ability, taking the count from 0 to 1.
		Game.Do("tap 40 360");
		Assert.Equal(1, Game.Player.abiltiy_count[0]);
	}

	static Color AbilityNumber() {
		return Game.Find("number_ability0").GetComponent<MeshRenderer>().material.color;
	}

	/// <summary>
	/// Counts every object with exactly that name in Engine.objects, at any depth and whether
	/// active or not.
	/// </summary>
	static int N(string name) {
		return Engine.objects.Count(g => g.name == name);
	}

	/// <summary>
	/// Enabled states on any of mg.push whose name begins with clip, so "long_" matches long_0 to
	/// long_2.
	/// </summary>
	static IEnumerable<AnimationState> Playing(string clip) {
		return mg.push.SelectMany(p => p.animation.Cast<AnimationState>()).Where(s => s.enabled && s.name.StartsWith(clip));
	}

	// Every pusher back on its own looping normal_i.
	static void Normal() {
		Assert.Empty(Playing("long_"));
		// The loop filter means a normal_ state that is enabled but not looping does not count,
		// and order follows mg.push.
		Assert.Equal(new[] { "normal_0", "normal_1", "normal_2" }, Playing("normal_").Where(s => s.wrapMode == WrapMode.Loop).Select(s => s.name));
	}

	/// <summary>
	/// Sum of the z force on every coin's rigidbody. Event 6 is expected to raise it within 10 s.
	/// </summary>
	static float Shake() {
		Transform t = mg.coins.transform;
		return Enumerable.Range(0, t.childCount).Sum(i => t.GetChild(i).rigidbody.force.z);
	}

	[Fact]
	public void Event0DropsThreeSilver() {
		Begin(0);
		int n = N("sliver");
		End(0, 6);
		Assert.Equal(n + 3, N("sliver"));
	}

	[Fact]
	public void Event1DropsOneOfEachCoin() {
		Begin(1);
		int[] n = { N("coin"), N("coinfive"), N("cointen") };
		End(1, 6);
		// Each of the three counts rises by exactly one.
		Assert.Equal(n.Select(c => c + 1), new[] { N("coin"), N("coinfive"), N("cointen") });
	}

	[Fact]
	public void Event2MovesAChestOnTheChanceBoxThenHidesIt() {
		Begin(2);
		Assert.True(mg.moveclip.active);
		End(2, 4);
		Assert.False(mg.moveclip.active);
		// Unlike a hit, ending the event leaves the chest under moveclip.
		Assert.True(mg.moveclip.transform.FindChild("chest") != null);
	}

	[Fact]
	public void Event3GivesASpin() {
		Begin(3);
		End(3, 1.5f);
		Assert.Equal(1, Game.Player.getSlowCount());
	}

	[Fact]
	public void Event4PlaysOneLongPush() {
		Begin(4);
		Assert.Single(Playing("long_"));
		End(4, 3);
		Normal();
	}

	[Fact]
	public void Event5RaisesTheStoreForThirtySeconds() {
		Begin(5);
		// gb_ele is still up at 28 s and gone by 33 s, which brackets the thirty seconds. Both
		// store triggers go with it.
		Game.Do("wait 28");
		Assert.True(mg.gb_ele.active);
		End(5, 5);
		Assert.False(mg.gb_ele.active);
		Assert.True(Game.Find("storetrigger0") == null && Game.Find("storetrigger1") == null);
	}

	[Fact]
	public void Event6ShakesTheTableWithSoldiers() {
		Begin(6);
		float f = Shake();
		Game.Do("wait 10");
		Assert.True(Shake() > f);
		Assert.True(mg.gb_solider.All(s => s.active));
		End(6, 8);
		Assert.True(mg.gb_solider.All(s => !s.active));
	}

	[Fact]
	public void Event7PaysThroughTheBinWhileTheRingTurns() {
		Begin(7);
		Game.Do("wait 5");
		int m = Game.Player.money;
		Game.Do("enter coin destroyhole");
		Assert.Equal(m + 1, Game.Player.money);
		Assert.NotNull(Game.Find("ring_colider_l"));
		// Frames run until the event object is gone, up to 1000, so End waits no further.
		for (int f = 0; f < 1000 && Game.Find("event") != null; f++)
			Engine.Frame();
		// The ring plays back from the clip's end.
		Assert.Contains(Game.Find("movering").animation.Cast<AnimationState>(), s => s.enabled && s.speed < 0 && s.time > 0.9f);
		End(7, 0);
		m = Game.Player.money;
		int n = N("coin");
		Game.Do("enter coin destroyhole");
		// After event 7 the bin still takes the coin, one fewer by name, but pays nothing.
		Assert.Equal(m, Game.Player.money);
		Assert.Equal(n - 1, N("coin"));
		Assert.True(Game.Find("ring_colider_l") == null && Game.Find("ring_colider_r") == null);
	}

	[Fact]
	public void Event8PushesEachPusherOnce() {
		Begin(8);
		HashSet<AnimationState> seen = new HashSet<AnimationState>();
		// Sampled every frame, since each long push plays only briefly. The set keeps every state
		// seen, once each.
		for (int f = 0; f < 300 && Game.Find("event") != null; f++) {
			seen.UnionWith(Playing("long_"));
			Engine.Frame();
		}
		End(8, 1);
		Assert.Equal(new[] { "long_0", "long_1", "long_2" }, seen.Select(s => s.name).OrderBy(s => s));
		Normal();
	}

	[Fact]
	public void Event9RunsFourEventsThenDropsGold() {
		Begin(9);
		int n = N("gold");
		End(9, 60);
		// Event 9 also counts kinds 2, 5, 8 and 6 once each, besides its own kind 9 that End
		// checks.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 2, 5, 8, 6 }.Select(k => Game.Player.eventkind[k]));
		Assert.Equal(n + 3, N("gold"));
	}
}
