/*
 * These tests drive the game through GameTest helpers: Play starts it, Do runs scripted commands
 * (calling a UIManager or PlayerShootingControls method, moving the player, waiting), and the
 * asserts read PlayerPrefs, Cash, Game state and the Printed log. Preferences such as Cash are set
 * after Play, so the commands act on those values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void TooLittleCashChargesNothingAndOpensTheCashStore()
	{
		Play();
		PlayerPrefs.SetInt("Cash", 1000);
		PlayerPrefs.SetInt("WeaponLocked1", 1);
		foreach (string buy in new[] { "BuyAmmo 0", "BuyAmmo 1", "BuyAmmo 2", "WeaponUpgrade 0", "UpgradeHealth" })
		{
			// BackToInventory runs before each purchase, so each one is tried from the inventory
			// rather than from the store dialog the previous one opened.
			Do("call UIManager.BackToInventory", "call UIManager." + buy);
			Assert.True(Shown("CashStoreDialog"), buy);
		}
		Assert.Equal(1000, Cash);
		Assert.Equal(50, PlayerPrefs.GetInt("RiffleAmmo"));
		Assert.Equal(0, PlayerPrefs.GetInt("WeaponLocked2"));
		Assert.Equal(40, Game.playerHealth);
		Do("call UIManager.BuyCashPackage 1");
		// Package index 1 is logged as product 2, and an unpaid purchase leaves Cash at 1000.
		Assert.Contains("BuyInAppProduct 2: not paid", Printed);
		Assert.Equal(1000, Cash);
	}

	[Fact]
	public void UpgradesStopAtLevelThreeWithNothingCharged()
	{
		Play();
		PlayerPrefs.SetInt("WeaponUpgradeLevel0", 3);
		PlayerPrefs.SetInt("HealthLevel", 3);
		Do("call UIManager.WeaponUpgrade 0", "call UIManager.UpgradeHealth");
		Assert.Equal(2000000, Cash);
		Assert.Equal(3, PlayerPrefs.GetInt("WeaponUpgradeLevel0"));
		Assert.Equal(40, Game.playerHealth);
	}

	[Fact]
	public void InstallmentsCostThreeHundredThousandStopAtFiveAndNeedTheCash()
	{
		Play();
		PlayerPrefs.SetInt("Cash", 700000);
		// From 700,000, two payments of 300,000 fit and leave 100,000; the third is refused. Two
		// of five paid leaves the 3 shown in the text.
		Do("call UIManager.PayInstallment", "call UIManager.PayInstallment", "call UIManager.PayInstallment", "wait 0.02");
		Assert.Equal(100000, Cash);
		Assert.Equal("3 Remaining Installments of $300,000 each.", Game.uiManRef.remainingInstallmentTxt.text);
		// With all five paid, a further call changes neither Cash nor the count.
		PlayerPrefs.SetInt("PaidInstallment", 5);
		PlayerPrefs.SetInt("Cash", 700000);
		Do("call UIManager.PayInstallment");
		Assert.Equal(700000, Cash);
		Assert.Equal(5, PlayerPrefs.GetInt("PaidInstallment"));
	}

	[Fact]
	public void AnObjectiveAdvancesOnlyAfterItsLastChildIsGone()
	{
		Play();
		Mission(0);
		Transform first = Game.objectives[0].transform;
		EnemyFireGrounded[] enemies = { first.GetChild(0).GetComponent<EnemyFireGrounded>(), first.GetChild(1).GetComponent<EnemyFireGrounded>() };
		// After one of the two children takes 50 damage and a second passes, the objective stays
		// at 0 and the next one stays hidden.
		enemies[0].ReduceEnemyHealth(50);
		Do("wait 1.1");
		Assert.Equal(0, Game.currentObjective);
		Assert.False(Game.objectives[1].activeSelf);
		enemies[1].ReduceEnemyHealth(50);
		Do("wait 1.1");
		Assert.Equal(1, Game.currentObjective);
		Assert.True(Game.objectives[1].activeSelf);
	}

	[Fact]
	public void AMissionIsLostOnceWhateverFollowsTheDeath()
	{
		Play();
		Mission(0);
		// The player leaves the ground, returns and leaves again, then declines the rewarded
		// video; mission 0 must still log exactly one loss for level 1.
		Do("move Player -10 1 0", "wait 0.04", "move Player 0 1 0", "wait 0.04", "move Player -10 1 0", "wait 0.04", "call UIManager.RewardedVideoNo", "wait 60");
		Assert.Single(Printed.Split('\n'), line => line.Contains("GameAnalytics: Start Level 1 Lose"));
	}

	[Fact]
	public void AWeaponWithNoRoundsDoesNotFire()
	{
		Play();
		Mission(1);
		PlayerPrefs.SetInt("RiffleAmmo", 0);
		Do("call PlayerShootingControls.ActivateWeapon 0");
		// The enemy keeps the 50 health that the objective test removes with one hit.
		Shoot(1, 0.5f);
		Assert.Equal(50, Get<EnemyFireGrounded>("Enemy").enemyHealth);
	}

	[Fact]
	public void TheReminderCounterCyclesOverWins()
	{
		Play();
		Mission(0);
		int[] counts = Enumerable.Range(0, 3).Select(i =>
		{
			Do("call UIManager.GameOverUI 1");
			return PlayerPrefs.GetInt("ReminderAnimCount");
		}).ToArray();
		// Three wins give 1, 2, 0, so the counter wraps on the third.
		Assert.Equal(new[] { 1, 2, 0 }, counts);
	}
}
