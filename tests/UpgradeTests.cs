/*
 * Drives a full game run through UI clicks, then checks each upgrade's level, next cost and coin
 * total both on screen and in PlayerPrefs. Shows checks a whole upgrade row in one call.
 */
using UnityEngine;
using Xunit;

public class UpgradeTests
{
	const string U = "Canvas/StartObject/UpgradeObject/";

	/// <summary>
	/// Compares the row's Level and Cost labels and the shared coin label, all as displayed
	/// strings.
	/// </summary>
	static void Shows(string kind, string level, string cost, string coins)
	{
		Assert.Equal(level, GameRun.Text(U + kind + "/Level"));
		Assert.Equal(cost, GameRun.Text(U + kind + "/Cost"));
		Assert.Equal(coins, GameRun.Text("Canvas/Coins"));
	}

	[Fact]
	public void ACoinRewardPaysForAnUpgrade()
	{
		GameRun.Start();
		Host.Wait(30);
		// The reward label reads like "+N", so the sign is stripped before parsing.
		int reward = int.Parse(GameRun.Text("Canvas/StartObject/Online/Coins").TrimStart('+'));
		GameRun.Click("Canvas/StartObject/Online/Get");
		GameRun.Click("Canvas/Drop/Collect");
		Shows("FireSpeed", "0", "20", reward.ToString());
		GameRun.Click(U + "FireSpeed");
		Shows("FireSpeed", "1", "30", (reward - 20).ToString());
		Assert.Equal(reward - 20, PlayerPrefs.GetInt(DataObject.COINSAMOUNT));
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.FIRESPEEDLV));
		Assert.Equal(6, DataCtrl.Instance.GetCurrFireSpeed());
		Assert.Equal(0, Host.Errors);
	}

	[Fact]
	public void UpgradesEachBuyTheirOwnLevelRefusedShortOfCoinsAndStoppedAtMax()
	{
		GameRun.Start(prefs: d =>
		{
			d.WriteUserLocalIntData(DataObject.COINSAMOUNT, d.coinsAmount = 110);
			d.WriteUserLocalIntData(DataObject.FIREPOWERLV, d.firePowerLv = 29);
		});
		// At level 29 the cost label reads MAX, and the click leaves the 110 coins untouched.
		Shows("FirePower", "29", "MAX", "110");
		GameRun.Click(U + "FirePower");
		Shows("FirePower", "29", "MAX", "110");
		GameRun.Click(U + "FireSpeed");
		GameRun.Click(U + "FireSpeed");
		// Two buys cost 20 then 30, so 110 − 50 leaves 60, and the next price is 40.
		Shows("FireSpeed", "2", "40", "60");
		GameRun.Click(U + "Coins");
		// The Coins upgrade takes the remaining 60, bringing the balance to 0.
		Shows("Coins", "1", "90", "0");
		GameRun.Click(U + "Offline");
		// With 0 coins, both this purchase and the next FireSpeed one are refused, so their levels
		// and costs stay put.
		Shows("Offline", "0", "60", "0");
		GameRun.Click(U + "FireSpeed");
		Shows("FireSpeed", "2", "40", "0");
		Assert.Equal(0, PlayerPrefs.GetInt(DataObject.COINSAMOUNT));
		Assert.Equal(2, PlayerPrefs.GetInt(DataObject.FIRESPEEDLV));
		Assert.Equal(1, PlayerPrefs.GetInt(DataObject.COINSUPGRADELV));
		Assert.Equal(0, PlayerPrefs.GetInt(DataObject.OFFLINECOINSLV));
		Assert.Equal(0, Host.Errors);
	}
}
