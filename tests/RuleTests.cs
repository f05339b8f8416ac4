/*
 * Checks the rules under the game's jobs: the Shifr cipher, the coin payout and tie rule, level
 * prices, fetching the item list once online, and recovery from corrupt saved coins.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void ShifrRoundTripsWithFixedKeysThatBothFormsShare()
	{
		string key = Shifr.Encrypt("coins");
		Assert.Equal(key, Shifr.Encrypt("coins"));
		// The one-argument Encrypt matches the seven-argument form with these settings and gives
		// the same result every time; another passphrase or input changes it.
		Assert.Equal(key, Shifr.Encrypt("coins", "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256));
		Assert.NotEqual(key, Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
		Assert.NotEqual(key, Shifr.Encrypt("coin"));
		Assert.Equal("coins", Shifr.Decrypt(key, "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256));
		Assert.Equal("Уровень 7", Shifr.Decrypt(Shifr.Encrypt("Уровень 7", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
	}

	[Fact]
	public void TheResultPaysTheProductOverAHundredRoundedDownAndATieIsNoNewBest()
	{
		Game.Start();
		Game.Save("level6", "6");
		Game.Play(6, "wait 0.1");
		var level = Game.Get<Level6>();
		for (int i = 0; i < 6; i++)
			Game.Do("press Level6.PressClick " + Array.FindIndex(level.textCube, t => t.text == level.textMain.text));
		Game.Do("wait 60");
		Assert.Equal("Score 6  Best 6", Game.Get<Result>().textScore.text);
		Assert.Null(Game.Saved("level0"));
		Assert.Equal(0, Splash.coins);
	}

	[Fact]
	public void ALevelCostsFiftyMoreThanTheOneBeforeAndExactlyItsPriceBuysIt()
	{
		Game.Start();
		Game.Save("coins", "100");
		Game.Restart();
		Game.Do("press Menu.PressStart", "set Levels.checkbuypanel active false", "press Levels.PressLevel 9");
		// Level 9 costs 50 more than level 8's 50, and 100 coins, exactly that price, buy it and
		// leave 0.
		Assert.Equal("100", Game.Get<Levels>().txttutprice.text);
		Game.Do("press Levels.PressYes");
		Assert.Equal("level9", Scenes.Name);
		Assert.Equal("0", Game.Saved("coins"));
	}

	[Fact]
	public void AnOfflineFirstStartLeavesTheItemListToBeFetchedOnline()
	{
		Game.Start();
		Assert.False(PlayerPrefs.HasKey("Price"));
		Game.Serve(true);
		Game.Restart();
		Assert.True(PlayerPrefs.HasKey("Price"));
		addcoins.coin = 50;
		var said = Game.Do("wait 0.1", "press Menu.PressStart", "press Levels.PressLevel 8", "press Levels.PressYes");
		// Once fetched, the item list is sent in an object with an "items" array.
		Assert.Contains("{\"items\": [{\"code_name\":\"level8\"} ]}", said);
	}

	[Fact]
	public void CorruptSavedCoinsArePrintedAndTheMenuStillOpens()
	{
		Game.Start();
		// Saved keys are the encrypted names, so this overwrites the coins with text that will not
		// parse as a number.
		PlayerPrefs.SetString(Shifr.Encrypt("coins"), "not a number");
		PlayerPrefs.Save();
		Assert.Contains("Exception in Splash.Start", Game.Said(Game.Restart));
		Assert.Equal("Menu", Scenes.Name);
		Assert.Equal(0, Splash.coins);
	}
}
