using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
	static CPlayerInfo p => Game.Player;

	static string S(CPlayerInfo c) {
		return string.Join(",", c.first, c.money, c.normalcount, c.slivercount, c.goldcount, c.lightcount, c.slotcount, c.allcumulative, c.getSlowCount(),
			string.Join(" ", c.data), string.Join(" ", c.abiltiy_count), string.Join(" ", c.eventkind), string.Join(" ", c.achievement.SelectMany(a => a)));
	}

	[Fact] // Every field, the table's prizes too, comes back from PlayerPrefs.
	public void SaveAndLoadKeepEveryField() {
		Game.Fresh("CoinPush");
		Game.Do("wait 14");
		p.money = 1234;
		p.normalcount = 2;
		p.slivercount = 3;
		p.goldcount = 4;
		p.lightcount = 5;
		p.slotcount = 6;
		p.allcumulative = 7;
		p.addSlotCount(8);
		p.abiltiy_count = new[] { 1, 2, 3 };
		for (int i = 0; i < 10; i++)
			p.eventkind[i] = i + 10;
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < p.achievement[i].Length; j++)
				p.achievement[i][j] = (byte)((i + j) % 3);
		p.save();
		string s = S(p);
		Game.Forget();
		Assert.Equal(s, S(p));
		Assert.Equal(72, p.data.Length);
	}

	[Fact] // A save with no prizes on the table drops the saved ones.
	public void SaveWithAnEmptyTableDeletesTheData() {
		Game.Fresh("CoinPush");
		Game.Do("wait 14");
		p.save();
		Transform t = MainGame.mg.saveobjects.transform;
		for (int k = t.childCount; k > 0; k--)
			Game.Do("enter " + t.GetChild(0).name + " destroyhole");
		p.save();
		Game.Forget();
		Assert.Null(p.data);
	}

	[Fact] // Money stays in 0..9999; a coin pays its face value, a prize nothing.
	public void MoneyStaysInFourDigitsAndCoinsPayTheirWorth() {
		Game.Fresh("CoinPush");
		p.setMoney(10000);
		Assert.Equal(9999, p.money);
		p.setMoney(9998);
		p.addMoney(1);
		Assert.Equal(9999, p.money);
		p.addMoney(1);
		Assert.Equal(9999, p.money);
		p.delMoney(10000);
		Assert.Equal(0, p.money);
		GameObject[] c = MainGame.mg.coin;
		foreach ((GameObject o, int v) in new[] { (c[0], 1), (c[1], 5), (c[2], 10), (MainGame.mg.sliver, 0) }) {
			p.setMoney(0);
			p.addMoney(Game.Drop(o));
			Assert.Equal(v, p.money);
		}
	}

	[Fact] // Each kind-1 achievement opens at the count the achievement screen shows, not one before.
	public void GoalsOpenAtTheirCount() {
		Game.Fresh("CoinPush");
		void Goal(int j, Action set, Action step) {
			set();
			step();
			Assert.Equal(0, p.achievement[1][j]);
			step();
			Assert.Equal(1, p.achievement[1][j]);
		}
		Goal(0, () => p.slotcount = 48, () => p.addSlotCount(-1));
		Goal(1, () => { for (int k = 0; k < 8; k++) p.eventkind[k] = 1; }, () => p.addEventCount(p.getEventKindCount()));
		foreach ((int j, int k, int g) in new[] { (2, 9, 20), (3, 5, 30), (4, 2, 40), (5, 6, 30) })
			Goal(j, () => p.eventkind[k] = g - 2, () => p.addEventCount(k));
		foreach ((int j, int g) in new[] { (6, 1), (7, 500) })
			Goal(j, () => p.lightcount = g - 2, () => p.addLightCount(1));
	}

	[Theory] // Achievement 1-a, and no other, keeps event e running past its usual end at s seconds.
	[InlineData(3, 5, 40)]
	[InlineData(4, 2, 3)]
	[InlineData(5, 6, 25)]
	public void RewardsLengthenTheirEvent(int a, int e, int s) {
		foreach (bool on in new[] { true, false }) {
			Game.Fresh("CoinPush");
			for (int j = 0; j < 8; j++)
				p.achievement[1][j] = (byte)(j == a == on ? 1 : 0);
			MainGame.mg.buildEvent(e);
			Game.Do("wait " + s);
			Assert.Equal(on, Game.Find("event") != null);
		}
	}

	[Fact] // A tap on no button: the menu stays as it was; on the table above the fire zone no coin goes.
	public void TapOnNoButtonDoesNothing() {
		Game.Fresh("CoinPush");
		Game.Do("tap 240 550");
		Assert.Equal(300, p.money);
		Assert.Contains("firelimit = 5", Game.Look());
		Game.Do("tap 80 80");
		string menu = Game.Look();
		Game.Do("tap 50 600");
		Assert.Equal(menu, Game.Look());
	}

	[Fact] // Five quick shots use the charges and a sixth fires nothing; with no money nothing fires.
	public void FiringNeedsACoinAndACharge() {
		Game.Fresh("CoinPush");
		for (int i = 0; i < 6; i++)
			Game.Do("tap 240 700");
		Assert.Equal(295, p.money);
		Assert.Contains("firelimit = 0", Game.Look());
		p.money = 0;
		Game.Do("wait 4", "tap 240 700");
		Assert.Contains("firelimit = 5", Game.Look());
	}

	[Fact] // At the cap an ability coin adds none and a tap buys none.
	public void AbilityCapHolds() {
		Game.Fresh("CoinPush");
		p.abiltiy_count[1] = 3;
		Game.Drop(SetData.sd.gb_ability[1]);
		Game.Do("enter coinability1 goldhole");
		Assert.Equal(3, p.abiltiy_count[1]);
		SetData.sd.ability_maxcount = 0;
		Game.Do("tap 40 360");
		Assert.Equal(300, p.money);
	}

	[Fact] // With no spins waiting the slot stands still and no event starts.
	public void SlotWaitsForASpin() {
		Game.Fresh("CoinPush");
		Game.Do("wait 5");
		Assert.Equal(Slot.STATE.STANDBY, Game.Find("slot").GetComponent<Slot>().state);
		Assert.Equal(0, p.eventkind.Sum());
	}

	[Fact] // Saved prizes come back by kind under saveobjects, except those that had fallen off.
	public void SavedPrizesAreRebuilt() {
		Game.Fresh();
		p.first = false;
		p.data = Enumerable.Range(0, 9).SelectMany(k => new float[] { k % 8, 0, k < 8 ? 0 : -51, 0 }).ToArray();
		Game.Load("CoinPush");
		Transform t = MainGame.mg.saveobjects.transform;
		Assert.Equal("coinfive cointen sliver gold chest coinability0 coinability1 coinability2",
			string.Join(" ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name)));
	}
}
