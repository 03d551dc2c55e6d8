using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PublicCallTests {
	// Arrays and a Vector3 come back as stored.
	[Fact]
	public void PlayerPrefsXRoundTrips() {
		Game.Fresh();
		PlayerPrefsX.SetIntArray("i", 1, -2, 3);
		PlayerPrefsX.SetFloatArray("f", 1.5f, -2.25f);
		PlayerPrefsX.SetStringArray("s", "a b", "c");
		PlayerPrefsX.SetVector3("v", new Vector3(1, 2.5f, -3));
		Assert.Equal(new[] { 1, -2, 3 }, PlayerPrefsX.GetIntArray("i", 7, 1));
		Assert.Equal(new[] { 1.5f, -2.25f }, PlayerPrefsX.GetFloatArray("f"));
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsX.GetStringArray("s"));
		Assert.Equal(new Vector3(1, 2.5f, -3), PlayerPrefsX.GetVector3("v"));
	}

	// A missing key gives empty arrays, Vector3.zero, or the defaults at the size asked.
	[Fact]
	public void PlayerPrefsXMissingKeys() {
		Game.Fresh();
		Assert.Empty(PlayerPrefsX.GetIntArray("x"));
		Assert.Empty(PlayerPrefsX.GetFloatArray("x"));
		Assert.Empty(PlayerPrefsX.GetStringArray("x"));
		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("x"));
		Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("x", 7, 2));
		Assert.Equal(new[] { 0.5f }, PlayerPrefsX.GetFloatArray("x", 0.5f, 1));
		Assert.Equal(new[] { "d", "d", "d" }, PlayerPrefsX.GetStringArray("x", "d", 3));
	}

	static Collider Body(string name) {
		return new GameObject(name).AddComponent<Collider>();
	}

	// setConnect lifts the ignore between the collider and each active collider of al, the last one too.
	[Fact]
	public void SetConnectLiftsIgnoredPairs() {
		Game.Fresh();
		Collider o = Body("o"), a = Body("a"), b = Body("b");
		ColideTrigger ct = new GameObject("t").AddComponent<ColideTrigger>();
		Collider c = Body("c");
		ct.al.AddRange(new[] { a, b, c });
		b.gameObject.active = false;
		Physics.IgnoreCollision(o, a, true);
		Physics.IgnoreCollision(o, b, true);
		Physics.IgnoreCollision(o, c, true);
		ct.setConnect(o);
		var ignored = (HashSet<(Collider, Collider)>)typeof(Physics).GetField("ignored", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.DoesNotContain((o, a), ignored);
		Assert.DoesNotContain((o, c), ignored);
		Assert.Contains((o, b), ignored);
	}

	// Weighted picks: one weighted index always comes; no weight gives -1 and no light coin.
	[Fact]
	public void SetDataWeightedPicks() {
		Game.Fresh();
		SetData sd = new GameObject("SetData").AddComponent<SetData>();
		sd.slotpercent = new int[10];
		sd.slotpercent[7] = 5;
		sd.slotpercent_light = new[] { 0, 0, 9 };
		for (int i = 0; i < 3; i++)
			sd.gb_ability[i] = new GameObject("ability" + i);
		for (int i = 0; i < 20; i++) {
			Assert.Equal(7, sd.getSlotValue());
			Assert.Same(sd.gb_ability[2], sd.getlightSlotCoin());
		}
		Assert.Equal(-1, sd.getSlotRandomRange(new int[3], new int[3]));
		sd.slotpercent_light = new int[3];
		Assert.Null(sd.getlightSlotCoin());
	}

	static void Stamp(string key, DateTime t) {
		PlayerPrefsX.SetIntArray(key, t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
	}

	static DateTime Stamp(string key) {
		int[] a = PlayerPrefsX.GetIntArray(key);
		return new DateTime(a[0], a[1], a[2], a[3], a[4], a[5]);
	}

	// 250 s at 60 s a coin: 4 coins, the saved time moves on 240 s.
	[Fact]
	public void CheckoutCountsWholeIntervals() {
		Game.Fresh();
		DateTime t = DateTime.Now.AddSeconds(-250);
		Stamp("k", t);
		TimetoCoin ttc = new TimetoCoin(new GameObject("m"), "k", TimeSpan.FromSeconds(60));
		Assert.Equal(4, ttc.Checkout());
		Assert.Equal(Stamp("k"), new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second).AddSeconds(240));
	}

	// Overdue: OnAddMoney reaches the GameManager (which saves its time) and the next coin is an interval on.
	[Fact]
	public void UpdateSendsOnAddMoneyWhenOverdue() {
		Game.Fresh();
		GameObject m = new GameObject("m");
		m.AddComponent<GameManager>();
		Stamp("TimetoCoin", DateTime.Now.AddSeconds(-70));
		TimetoCoin ttc = new TimetoCoin(m, "TimetoCoin", TimeSpan.FromSeconds(60));
		Assert.True(ttc.Update() <= TimeSpan.Zero);
		Assert.True((DateTime.Now - Stamp("TimetoCoin")).TotalSeconds < 3);
		Assert.InRange(ttc.Update().TotalSeconds, 45, 52);
	}

	// Minutes and seconds only.
	[Fact]
	public void TimetoStringShowsMinutesAndSeconds() {
		Assert.Equal("02:05", TimetoCoin.TimetoString(new TimeSpan(1, 2, 5)));
	}
}
