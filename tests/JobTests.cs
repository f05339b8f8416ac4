/*
 * Drives the whole game through the Game host as a player would: each test starts it, presses
 * buttons, taps, waits and restarts by command strings, then checks scene names, static fields
 * such as Splash.coins, on-screen text and the values saved in PlayerPrefs. Game.Do and Game.Said
 * return what was printed, so several tests search that text for messages and requests. The tests
 * treat Game.Restart as a new launch over the same saved data, so a value written before it checks
 * persistence. Static state such as Splash.coins and Menu's flags is shared, and each test begins
 * by starting the game.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// One test a job of the game, played through the host as a player would.
public class JobTests
{
	[Fact]
	public void StartLoadsTheCoinsAndSoundAndOpensTheMenu()
	{
		// Starting without the server must print nothing from forAbout, and a first launch has no
		// coins, sound and music on, and the menu showing "0".
		Assert.DoesNotContain("forAbout", Game.Said(() => Game.Start()));
		Assert.Equal("Menu", Scenes.Name);
		Assert.Equal(0, Splash.coins);
		Assert.True(Menu.isvoice && Menu.ismusic);
		Assert.Equal("0", Game.Get<Menu>().txtcoins.text);

		// Coins added through addcoins are saved within the tenth of a second, since the restart
		// reads back 30.
		addcoins.coin = 30;
		Game.Do("wait 0.1");
		Game.Restart();
		Assert.Equal("Menu", Scenes.Name);
		Assert.Equal(30, Splash.coins);
	}

	[Fact]
	public void SoundAndMusicTogglesAreSavedForTheNextStart()
	{
		Game.Start();
		Game.Do("press Menu.PressVoice", "press Menu.PressStart");
		Assert.NotNull(GameObject.Find("One shot audio"));
		Game.Do("press Levels.PressMusic");
		Assert.Null(GameObject.Find("One shot audio"));
		// The voice flag is stored under the key "isvoise", spelled as here, and both flags are
		// kept as the strings "off" and "on".
		Assert.Equal("off", PlayerPrefs.GetString("isvoise"));
		Assert.Equal("off", PlayerPrefs.GetString("ismusic"));

		Game.Restart();
		Assert.False(Menu.isvoice || Menu.ismusic);
		// An off toggle is drawn at alpha 0.39 and an on toggle at full alpha.
		Assert.Equal(0.39f, Game.Get<Menu>().Voice.color.a);
		// The toggle inside level 2 writes the same saved key as the menu's, so the change is seen
		// everywhere.
		Game.Play(2, "press MainScript.PressVoice");
		Assert.True(Menu.isvoice);
		Assert.Equal(1f, Game.Get<MainScript>().Voice.color.a);
		Assert.Equal("on", PlayerPrefs.GetString("isvoise"));
	}

	[Fact]
	public void TheLevelListShowsNumbersBestScoresPricesLocksAndCoins()
	{
		Game.Start();
		// The lists are indexed by level minus one: "level3" set to 42 shows at index 2, and level
		// 4, never played, shows "Best: 0".
		Game.Save("level3", "42");
		Game.Save("level_active9", "1");
		Game.Save("coins", "120");
		Game.Restart();
		Game.Do("press Menu.PressStart");
		var levels = Game.Get<Levels>();
		Assert.Equal("3", levels.textLevel[2].text);
		Assert.Equal("Best: 42", levels.textScore[2].text);
		Assert.Equal("Best: 0", levels.textScore[3].text);
		// Prices rise by 50 a level from 50 at level 8: index 25 is level 26, so 50 + 18 × 50 =
		// 950.
		Assert.Equal("50", levels.textPrice[7].text);
		Assert.Equal("950", levels.textPrice[25].text);
		// imgLevel is the lock: level 8 stays locked, while the saved "level_active9" hides the
		// lock on level 9.
		Assert.True(levels.imgLevel[7].gameObject.activeSelf);
		Assert.False(levels.imgLevel[8].gameObject.activeSelf);
		Assert.Equal("120", levels.txtcoins.text);

		Game.Do("press Levels.PressBack");
		Assert.Equal("Menu", Scenes.Name);
		// Escape on the level list returns to the menu just as the back button does.
		Game.Do("press Menu.PressStart", "key Escape");
		Assert.Equal("Menu", Scenes.Name);
	}

	[Fact]
	public void BuyingALevelTakesTheCoinsUnlocksItAndTellsTheServer()
	{
		Game.Start(online: true);
		addcoins.coin = 70;
		// The buy panel is hidden first so that the level press must be what shows it.
		Game.Do("press Menu.PressStart", "set Levels.checkbuypanel active false", "press Levels.PressLevel 8");
		Assert.True(Game.Get<Levels>().checkbuypanel.activeSelf);
		Assert.Equal("50", Game.Get<Levels>().txttutprice.text);

		Game.Do("press Levels.PressNo");
		Assert.False(Game.Get<Levels>().checkbuypanel.activeSelf);
		Assert.Equal(70, Splash.coins);

		// Buying level 8 with 70 coins leaves 70 − 50 = 20, saves the unlock and sends the server
		// a list naming level8.
		var said = Game.Do("press Levels.PressLevel 8", "press Levels.PressYes");
		Assert.Equal("level8", Scenes.Name);
		Assert.Equal(20, Splash.coins);
		Assert.Equal("20", Game.Saved("coins"));
		Assert.NotNull(Game.Saved("level_active8"));
		Assert.Contains("[{\"code_name\":\"level8\"}]", said);

		// Level 9 costs 100, more than the 20 left, so the coin shop opens and the scene stays on
		// the list.
		Game.Do("press MainScript.PressMenu", "press MainScript.PressYes", "set Levels.PanelBuy active false", "press Levels.PressLevel 9");
		Assert.True(Game.Get<Levels>().PanelBuy.gameObject.activeSelf);
		Assert.Equal("Levels", Scenes.Name);
	}

	[Fact]
	public void PlayingALevelCountsDownPausesAndEnds()
	{
		Game.Start();
		Game.Open(2);
		var main = Game.Get<MainScript>();
		Game.Do("wait 1");
		// Opening a level does not run its 60-second timer until the start button is pressed.
		Assert.Equal("60", main.textTimer.text);

		Game.Do("press MainScript.PressStart", "wait 2", "press Level2.PressDurk");
		Assert.Equal("58", main.textTimer.text);
		Assert.Equal("1", main.textScore.text);

		Game.Do("press MainScript.PressPause", "wait 5");
		Assert.True(main.pausepanel.gameObject.activeSelf);
		Assert.Equal("58", main.textTimer.text);
		// Losing focus while running pauses the level, but regaining focus does not resume it, and
		// taps during the pause neither score nor let time pass.
		Game.Do("press MainScript.PressPause", "focus false", "focus true", "press Level2.PressDurk", "wait 5");
		Assert.True(main.pausepanel.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("58", main.textTimer.text);
		Assert.Equal("1", main.textScore.text);
		Game.Do("press MainScript.PressPause", "wait 1");
		Assert.False(main.pausepanel.gameObject.activeSelf);
		Assert.Equal("57", main.textTimer.text);
		// Losing focus while already paused does not stack a second pause: one press resumes and
		// the timer moves from 57 to 56.
		Game.Do("press MainScript.PressPause", "focus false", "press MainScript.PressPause", "wait 1");
		Assert.False(main.pausepanel.gameObject.activeSelf);
		Assert.Equal("56", main.textTimer.text);

		Game.Do("press MainScript.PressRestart");
		Assert.Equal(Splash.textQuestionRestart, main.textQuestion.text);
		Game.Do("press MainScript.PressNo");
		Assert.False(main.question.gameObject.activeSelf);
		Game.Do("press MainScript.PressRestart", "press MainScript.PressYes");
		Assert.Equal("level2", Scenes.Name);
		Assert.Equal(0, MainScript.score);

		// One tap then 61 seconds outlasts the 60-second timer, so the Result scene opens with
		// score 1.
		Game.Do("press MainScript.PressStart", "press Level2.PressDurk", "wait 61");
		Assert.Equal("Result", Scenes.Name);
		Assert.Equal(1, Result.score);

		Game.Open(1);
		Assert.Equal("0", Game.Get<MainScript>().textScore.text);
		Game.Do("press MainScript.PressMenu");
		Assert.Equal(Splash.textQuestionMenu, Game.Get<MainScript>().textQuestion.text);
		Game.Do("press MainScript.PressYes");
		Assert.Equal("Levels", Scenes.Name);
	}

	/// <summary>
	/// Opens and starts a level, repeats one press count times, then waits out the 60 seconds so
	/// the Result scene is showing.
	/// </summary>
	static void Taps(int level, string press, int count)
	{
		Game.Play(level, Enumerable.Repeat(press, count).ToArray());
		Game.Do("wait 60");
	}

	[Fact]
	public void TheResultSavesTheBestAndTheTotalAndPaysCoins()
	{
		Game.Start();
		Game.Save("level3", "10");
		// Level 3's saved best of 10 feeds the total without being played.
		Taps(2, "press Level2.PressDurk", 20);
		var result = Game.Get<Result>();
		Assert.Equal("New best! 20", result.textScore.text);
		Assert.Equal("20", Game.Saved("level2"));
		// The total under "level0" weights level 2's best by 6 and level 3's by 3: 20 × 6 + 10 × 3
		// = 150, while the 120 from level 2 pays 120 / 100 = 1 coin.
		Assert.Equal((20 * 6 + 10 * 3).ToString(), Game.Saved("level0"));
		Assert.Equal(1, Splash.coins);
		Assert.Equal("1", Game.Saved("coins"));
		// The first Next press is ignored until the coin count has had time to show, about 4
		// seconds.
		Game.Do("press Result.PressNext");
		Assert.Equal("Result", Scenes.Name);
		Game.Do("wait 4");
		Assert.Equal("1", result.txtcoins.text);
		Game.Do("press Result.PressNext");
		// Next leads from level 2 to level 3.
		Assert.Equal("level3", Scenes.Name);

		Taps(2, "press Level2.PressDurk", 5);
		// A score below the best shows both, separated by two spaces, and keeps the saved best.
		Assert.Equal("Score 5  Best 20", Game.Get<Result>().textScore.text);
		Assert.Equal("20", Game.Saved("level2"));
		Game.Do("wait 1.5", "press Result.PressAgain");
		Assert.Equal("level2", Scenes.Name);
		Game.Do("press MainScript.PressStart", "wait 62", "press Result.PressMenu");
		Assert.Equal("Levels", Scenes.Name);
		// Escape on the Result scene returns to the level list, as its menu button does.
		Game.Do("press Levels.PressLevel 2", "press MainScript.PressStart", "wait 61", "key Escape");
		Assert.Equal("Levels", Scenes.Name);

		var said = Game.Do("press Levels.PressLevel 30", "press Levels.PressYes", "press MainScript.PressStart", "set Level30.go position 0 -1", "tap 0 0", "wait 61");
		Assert.DoesNotContain("Exception", said);
		Assert.Equal("New best! 10", Game.Get<Result>().textScore.text);
		Assert.Equal("10", Game.Saved("level30"));
		Game.Do("wait 4", "press Result.PressNext");
		// After level 30, Next wraps around to level 1.
		Assert.Equal("level1", Scenes.Name);
	}

	[Fact]
	public void ContinueGivesTenMoreSecondsForTenCoins()
	{
		Game.Start();
		Game.Save("coins", "12");
		Game.Restart();
		Taps(2, "press Level2.PressDurk", 3);
		// Continue costs 10 coins, 12 leaving 2, and returns to the same level.
		Game.Do("wait 1.5", "press Result.PressContinue");
		Assert.Equal("level2", Scenes.Name);
		Assert.Equal("2", Game.Saved("coins"));
		Game.Do("press Level2.PressLight", "wait 9.9");
		Assert.Equal("level2", Scenes.Name);
		Game.Do("wait 0.2");
		Assert.Equal("Result", Scenes.Name);
		// The score carries over: 3 before and 1 after the continue make 4, and the extra time
		// ends between 9.9 and 10.1 seconds.
		Assert.Equal(4, Result.score);

		Taps(2, "press Level2.PressDurk", 3);
		// With 2 coins, fewer than the 10 needed, Continue opens the shop instead.
		Game.Do("wait 1.5", "set Result.shoppanel active false", "press Result.PressContinue");
		Assert.Equal("Result", Scenes.Name);
		Assert.True(Game.Get<Result>().shoppanel.activeSelf);
	}

	[Fact]
	public void TheRewardedVideoPaysTenCoins()
	{
		Game.Start();
		Taps(2, "press Level2.PressDurk", 1);
		var said = Game.Do("press forVideo.PressVideo", "wait 0.1");
		// The rewarded video pays 10 coins at once and saves them.
		Assert.Contains("Ad: Chartboost rewarded video", said);
		Assert.Equal(10, Splash.coins);
		Assert.Equal("10", Game.Saved("coins"));
	}

	[Fact]
	public void ThePresentOpensABonusLevelWhoseCoinsAreKept()
	{
		Game.Start();
		Assert.True(Menu.isopenpresent);
		Assert.Equal("00:00:00", Game.Get<Menu>().txttimer.text);
		// Seeding Unity's random generator fixes which bonus level the present opens.
		UnityEngine.Random.InitState(2);
		Game.Do("press Menu.PressPresent");
		Assert.Equal("BonusLevel21", Scenes.Name);
		Assert.False(Menu.isopenpresent);
		// Opening the present starts a countdown of just under an hour and locks the present.
		Assert.StartsWith("00:59:", Timer.timershow);

		Game.Do("press mainscriptbonus.PressStart", "wait 1");
		Game.Tap(Game.Get<bonuslevel21>().cube.First(c => c.activeSelf));
		Game.Do("press mainscriptbonus.PressCoin");
		Assert.Equal("Levels", Scenes.Name);
		Game.Restart();
		Assert.Equal(1, Splash.coins);
		Assert.False(Menu.isopenpresent);
		// Setting the saved present time to the current moment makes the present available again
		// within a tenth of a second.
		PlayerPrefs.SetString("presenttime", DateTime.UtcNow.Ticks.ToString());
		Game.Do("wait 0.1");
		Assert.True(Menu.isopenpresent);
		Assert.Equal("00:00:00", Timer.timershow);
	}

	[Fact]
	public void RateAndShareArePaidOnce()
	{
		Game.Start();
		var said = Game.Do("press Menu.PressRate", "wait 0.1");
		Assert.Contains("OpenURL: ", said);
		// Rating from the menu pays 40 coins and hides its button.
		Assert.Equal(40, Splash.coins);
		Assert.False(Game.Get<Menu>().btnRate.activeSelf);

		Game.Do("press Menu.PressStart", "press Levels.PressShop");
		// Pressing the shop's share-and-rate button twice adds only 50 more, 40 becoming 90, and
		// hides both buttons.
		said = Game.Do("press Levels.PressShareRate", "press Levels.PressShareRate", "wait 0.1");
		Assert.Equal(90, Splash.coins);
		Assert.Contains("Android: intent ACTION_SEND image/* EXTRA_SUBJECT=70 seconds!", said);
		Assert.Contains("EXTRA_STREAM=android.net.Uri(java.io.File(", said);
		Assert.False(Game.Get<Levels>().btnShare.activeSelf);
		Assert.False(Game.Get<Levels>().btnRate.activeSelf);
	}

	[Fact]
	public void TheShopIsUnpaidUnlessTheStoreApproves()
	{
		Game.Start();
		// The store declines purchases unless the next one is approved, and a declined pack pays
		// nothing.
		var said = Game.Do("press Purchaser.PressBuy 1pack", "wait 0.1");
		Assert.Contains("PaymentDeclined", said);
		Assert.Equal(0, Splash.coins);

		UnityPurchasing.ApproveNextPurchase();
		Game.Do("press Purchaser.PressBuy 1pack", "wait 0.1");
		Assert.Equal(1000, Splash.coins);
		Assert.Equal("1000", Game.Saved("coins"));

		Assert.True(Game.Get<Menu>().banerpanel.activeSelf);
		UnityPurchasing.ApproveNextPurchase();
		// Buying ad removal hides the banner panel at once and, after a restart, the ad-removal
		// button too.
		Game.Do("press Purchaser.PressBuy ads");
		Assert.False(Game.Get<Menu>().banerpanel.activeSelf);
		Game.Restart();
		Assert.False(Game.Get<Menu>().Ads.activeSelf);
	}

	[Fact]
	public void RestoreUnlocksTheLevelsBoughtOnTheServer()
	{
		Game.Start(online: true);
		addcoins.coin = 60;
		Game.Do("press Menu.PressStart", "press Levels.PressLevel 8", "press Levels.PressYes");

		// A second fresh start online loses the local unlock but keeps the server's record of the
		// purchase.
		Game.Start(online: true);
		Game.Do("press Menu.PressStart");
		Assert.True(Game.Get<Levels>().imgLevel[7].gameObject.activeSelf);
		// Restore from the level list unlocks level 8 again from the server and stays on the list,
		// and the unlock survives a restart.
		Game.Do("press Levels.PressRestore", "wait 0.1");
		Assert.Equal("Levels", Scenes.Name);
		Assert.False(Game.Get<Levels>().imgLevel[7].gameObject.activeSelf);

		Game.Restart();
		Game.Do("press Menu.PressStart");
		Assert.False(Game.Get<Levels>().imgLevel[7].gameObject.activeSelf);
		var said = Game.Do("key Escape", "press Menu.PressRestore", "wait 0.1");
		Assert.Contains("Restoriing!!!!", said);
		Assert.Equal("Menu", Scenes.Name);
	}

	/// <summary>
	/// Sets the saved visit counter before a full round of level 2, then waits a tenth more so the
	/// Result scene's ads run, and returns what was printed.
	/// </summary>
	static string Visit(int countenter)
	{
		PlayerPrefs.SetInt("countenter", countenter);
		Game.Open(2);
		return Game.Do("press MainScript.PressStart", "wait 60", "wait 0.1");
	}

	[Fact]
	public void AdsShowTheBannerUntilRemovedAndTheOthersAtTheirVisitCounts()
	{
		Game.Start(online: true);
		Assert.Contains("Ad: AppLovin banner", Game.Do("press Menu.PressStart"));
		// At a count of 4 the Result scene requests banner data and the count then reads 10.
		Assert.Contains("GetDataBaner", Visit(4));
		Assert.Equal(10, PlayerPrefs.GetInt("countenter"));
		Assert.NotNull(forAbout.full_tex);
		Visit(14);
		Assert.Same(forAbout.full_tex, Game.Get<Result>().baner.texture);
		// At 14 the downloaded banner texture is shown on the Result scene and the count reads 20.
		Assert.Equal(20, PlayerPrefs.GetInt("countenter"));
		Assert.Contains("Ad: Chartboost interstitial", Visit(24));
		Visit(34);
		Assert.NotNull(forAbout.baner_creative[2]);
		Assert.Same(forAbout.baner_creative[2], Game.Get<Result>().banercreative.texture);
		Assert.Contains("OpenURL: http://studio.example/70", Game.Do("press Result.PressBanerCreative"));
		// At 39 an interstitial shows and the counter is reset to 0.
		Assert.Contains("Ad: AppLovin interstitial", Visit(39));
		Assert.Equal(0, PlayerPrefs.GetInt("countenter"));

		Game.Save("ads", "1");
		// Once "ads" is saved, leaving the Result scene no longer shows the banner.
		Assert.DoesNotContain("Ad: AppLovin banner", Game.Do("key Escape"));
	}

	[Fact]
	public void TheInfoPanelShowsEachLevelsMultiplier()
	{
		Game.Start();
		var said = Game.Do("press Menu.PressStart");
		Assert.DoesNotContain("Exception", said);
		// The list alternates two columns: txt[2k] is level k + 1 and txt[2k + 1] is level k + 14,
		// so txt[24] is level 13 and txt[25] level 26.
		var panel = Game.Get<infopanel>();
		Assert.Equal("Level 1: x1", panel.txt[0].text);
		Assert.Equal("Level 13: x2", panel.txt[24].text);
		Assert.Equal("Level 14: x6", panel.txt[1].text);
		Assert.Equal("Level 26: x6", panel.txt[25].text);
	}
}
