using System.Reflection;
using UnityEngine;
using Xunit;

public class TitleTests {
	static void Tapped(params string[] taps) {
		Game.Fresh("Title");
		Game.Do("tap 240 400");
		Game.Do(taps);
	}

	// The first tap plays the logo and hides Plane03 and button_a.
	[Fact]
	public void FirstTapPlaysTheLogo() {
		Tapped();
		Assert.True(Game.Find("logo").animation["logo_open"].time > 0);
		Assert.Null(Game.Find("Plane03"));
		Assert.Null(Game.Find("button_a"));
	}

	// Start loads CoinPush and the GameManager goes along.
	[Fact]
	public void StartLoadsCoinPushKeepingTheGameManager() {
		Game.Fresh("Title");
		GameObject gm = Game.Find("GameManager");
		Game.Do("tap 240 400", "tap 240 480", "wait 0.2");
		Assert.Equal("CoinPush", Application.loadedLevelName);
		Assert.Same(gm, Game.Find("GameManager"));
	}

	// Info shows the credits, which start again only once the last line is past the top; a release on
	// close returns to the title.
	[Fact]
	public void InfoShowsTheCreditsAndCloses() {
		Tapped("tap 120 680");
		Assert.Contains("Chief Director", Engine.drawn);
		object about = typeof(Title).GetField("about", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Find("Title").GetComponent<Title>());
		FieldInfo showY = typeof(About).GetField("show_y", BindingFlags.NonPublic | BindingFlags.Instance);
		Game.Do("wait 50");
		Assert.InRange((float)showY.GetValue(about), -40 * 30, -40 * 20);
		Game.Do("wait 20");
		Assert.InRange((float)showY.GetValue(about), 0, 800);
		Game.Do("tap 420 760");
		Assert.DoesNotContain("Chief Director", Engine.drawn);
		Assert.Contains("buttonup_lang0", Engine.drawn);
	}

	// Choosing language 1 swaps the planes' textures and is saved.
	[Fact]
	public void LanguageChoiceSwapsTexturesAndIsSaved() {
		Game.Fresh("Title");
		Game.Do("tap 430 150");
		Assert.Contains("buttonup_lang1", Engine.drawn);
		Game.Do("tap 240 460");
		foreach (string name in new[] { "Plane01", "button_b_start", "button_b_info" })
			Assert.Equal("lang1/" + name, Game.Find(name).GetComponent<MeshRenderer>().material.mainTexture.name);
		Assert.Contains("buttonup_lang1", Engine.drawn);
		Game.Forget();
		Assert.Equal(1, ALanguage.getInstace().getLanguageIndex());
	}

	// Escape saves the player and quits.
	[Fact]
	public void EscapeSavesAndQuits() {
		Game.Fresh("Title");
		Game.Player.setMoney(1234);
		Game.Do("key Escape");
		Assert.True(Engine.quit);
		Game.Forget();
		Assert.Equal(1234, Game.Player.money);
	}

	// The achievement button opens the Game Center overlay; close returns.
	[Fact]
	public void AchievementOpensGameCenterAndCloses() {
		Tapped("tap 360 680");
		Assert.Contains("lang0/system/button_set11", Engine.drawn);
		Assert.Contains("lang0/system/button_set12", Engine.drawn);
		Game.Do("tap 430 750");
		Assert.DoesNotContain("lang0/system/button_set11", Engine.drawn);
		Assert.Contains("buttonup_lang0", Engine.drawn);
	}
}
