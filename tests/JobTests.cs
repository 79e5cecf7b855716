/*
 * Plays each job of the game through the shared GameTest helpers and the start's text commands. A
 * test loads a scene by build index, then moves, aims, presses buttons, calls game methods and
 * waits. It then checks the active scene, which named objects are shown, PlayerPrefs,
 * GameManager1's fields and the printed lines. Level spots lie at x 0, z = 20 + 6 × level, so
 * Mission(1) walks to z 26 and Shoot(1, …) fires along that line from x 40. Each test starts from
 * cleared PlayerPrefs, where cash begins at 2000000, and the assembly runs tests one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of the game, played as the start plays it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterSixSeconds()
	{
		// Scene 0 must still be current at 5.9 s and replaced by the main menu by 6.1 s, so the
		// switch falls in that window.
		Load(0);
		Do("wait 5.9");
		Assert.Equal("Splash", Scene);
		Do("wait 0.2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void MainMenuLogsAndShowsAdsUnlessRemoved()
	{
		Load(1);
		Do("wait 0.02");
		Assert.Contains("GameAnalytics: Start Main Menu", Printed);
		Assert.Contains("ConsoliAds: ShowInterstitial 0", Printed);
		Assert.Contains("ConsoliAds: ShowBanner 0", Printed);
		PlayerPrefs.SetInt("RemoveAds", 1);
		Load(1);
		Do("wait 0.02");
		// Printed holds both loads' output, so a single ShowBanner line means the second load,
		// with RemoveAds at 1, showed no banner.
		Assert.Single(Printed.Split('\n'), line => line.Contains("ShowBanner"));
	}

	[Fact]
	public void PlayShowsLoadingProgressThenGamePlay()
	{
		Load(1);
		Do("wait 0.02", "call MainMenu.PlayButton", "wait 0.5");
		Assert.InRange(Get<Slider>("LoadingSlider").value, 0.3f, 0.7f);
		Do("wait 0.6");
		Assert.Equal("GamePlay", Scene);
	}

	[Fact]
	public void RemoveAdsAndRestoreStayUnpaidAndLinksOpen()
	{
		Load(1);
		Do("wait 0.02", "call MainMenu.RemoveAdsButton", "call MainMenu.RestoreButton", "call MainMenu.MoreGamesButton", "call MainMenu.RateUsButton");
		// The purchase is reported as not paid, so RemoveAds stays 0; both store links are matched
		// only up to their id parameter.
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Contains("BuyInAppProduct 0: not paid", Printed);
		Assert.Contains("RestorePurchases", Printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", Printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Printed);
	}

	[Fact]
	public void GamePlayStartsWithHealthRifleCameraAndMusic()
	{
		Load(2);
		Do("wait 0.02");
		// After one frame, health is 40 on both the field and the slider, and the rifle holds 50
		// rounds.
		Assert.Equal(40, Game.playerHealth);
		Assert.Equal(40, Game.HealthSlider.value);
		Assert.Equal(50, PlayerPrefs.GetInt("RiffleAmmo"));
		Assert.True(Game.mainCam.GetComponent<vThirdPersonCamera>().enabled);
		Assert.False(Game.mainCam.GetComponent<RCC_Camera>().enabled);
		Assert.Same(Game.playerChar.gameObject, Game.miniMap.m_Target);
		Assert.True(Game.mainCam.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("ConsoliAds: HideNativeAd", Printed);
	}

	[Fact]
	public void IntroStoryHelpInstallmentOfferAndReminder()
	{
		Load(2);
		// The initial story is still shown at 19.9 s and gone by 20.1 s, when the first of four
		// story pages follows; each CloseStoryDialog moves one page on.
		Do("wait 19.9");
		Assert.True(Shown("InitialStory"));
		Do("wait 0.2");
		Assert.False(Shown("InitialStory"));
		Assert.True(Shown("StoryPage0"));
		Do("call UIManager.CloseStoryDialog");
		Assert.True(Shown("StoryPage1"));
		Assert.False(Shown("StoryPage0"));
		Do("call UIManager.CloseStoryDialog", "call UIManager.CloseStoryDialog", "call UIManager.CloseStoryDialog");
		Assert.False(Shown("StoryDialog"));
		Assert.True(Shown("HelpDialog"));
		Do("call UIManager.HelpOk", "wait 0.02");
		Assert.True(Shown("InstallmentDialog"));
		// The installment offer freezes time at scale 0; paying and waiting 2.02 s closes it and
		// restores scale 1.
		Assert.Equal(0, Time.timeScale);
		Do("call UIManager.PayInstallment", "wait 2.02");
		Assert.False(Shown("InstallmentDialog"));
		Assert.Equal(1, Time.timeScale);

		// A ReminderAnimCount of 2 makes the next load show the reminder story instead of the
		// initial one and resets the count to 0.
		PlayerPrefs.SetInt("ReminderAnimCount", 2);
		Load(2);
		Do("wait 0.02");
		Assert.True(Shown("ReminderStory"));
		Assert.False(Shown("InitialStory"));
		Assert.Equal(0, PlayerPrefs.GetInt("ReminderAnimCount"));
	}

	[Fact]
	public void LevelSpotsShowTheirMissionAndTheLastIsLocked()
	{
		Play();
		// z 26 is the level 1 spot (20 + 6 × 1); cancelling closes its dialog and leaves
		// currentLevel at 0.
		Do("move Player 0 1 26", "wait 0.04");
		Assert.Equal("Take out the gangster at the docks.", Get<Text>("MissionText").text);
		Do("call GameManager1.CancelMission");
		Assert.False(Shown("MissionStatementDialog"));
		Assert.Equal(0, Game.currentLevel);
		// z 56 is 20 + 6 × 6; while the installments are unpaid that spot opens the installment
		// offer instead of a mission.
		Do("move Player 0 1 56", "wait 0.04");
		Assert.True(Shown("InstallmentDialog"));
		Assert.False(Shown("MissionStatementDialog"));
	}

	[Fact]
	public void AcceptingPlaysTheIntroThenStartsTheMission()
	{
		Play();
		// z 62 is the spot for level index 7, which analytics logs as Level 8; after 3.1 s its
		// intro is still running, so Part2 shows and the timer is stopped.
		Do("move Player 0 1 62", "wait 0.04", "call GameManager1.AcceptMission", "wait 3.1");
		Assert.True(Shown("Part2"));
		Assert.True(Game.TimerRef.stop);
		Do("wait 9");
		Assert.False(Shown("Intro"));
		Assert.False(Game.TimerRef.stop);
		Assert.Equal(60, Game.TimerRef.timeSlider.maxValue);
		Assert.Equal(new Vector3(20, 1, 62), Game.otherVehicles[3].position);
		Assert.True(Shown("Heli"));
		Assert.Contains("GameAnalytics: Start Level 8 Start", Printed);
		// At x 17.5, facing x 20, the helicopter parked at (20, 1, 62) is 2.5 ahead; once inside,
		// the follow camera targets its first child.
		Do("move Player 17.5 1 62", "look Player 20 1 62", "wait 0.04", "press EnterHeli", "wait 0.04");
		Assert.Same(Game.otherVehicles[3], Game.activePlayer);
		Assert.True(Game.activePlayer.GetComponent<HeliController>().enabled);
		Assert.Same(Game.activePlayer.GetChild(0), Game.mainCam.GetComponent<CameraSmoothFollow>().target);
		Do("wait 3.1");
		Assert.True(Shown("WinDialog"));
	}

	[Fact]
	public void DestroyingTheObjectivesWinsAndTheNextMissionCanBeWon()
	{
		Play();
		Mission(0);
		Do("call PlayerShootingControls.ActivateWeapon 0");
		// The rifle is fired along z 20 from (40, 1, 20) towards x 60 for 4 s.
		Shoot(0, 4);
		Do("wait 4");
		Assert.True(Shown("WinDialog"));
		// 2001000 is the starting 2000000 plus the 1000 earned; level 3 later adds 4000, giving
		// 2005000.
		Assert.Equal(2001000, Cash);
		Assert.Equal("YOU HAVE EARNED : 1000 CASH", Get<Text>("EarnedText").text);
		Assert.Contains("GameAnalytics: Start Level 1 Win", Printed);
		Assert.Contains("ConsoliAds: ShowInterstitial 2", Printed);

		Do("call UIManager.ResumeAfterGameWin");
		Assert.True(Shown("LevelSpots"));
		Mission(3);
		Shoot(3, 1);
		Do("wait 4");
		Assert.Equal(2005000, Cash);
		Assert.True(Shown("WinDialog"));
	}

	[Fact]
	public void TheTimerRunningOutLoses()
	{
		Play();
		Mission(0);
		// The loss must land between 56.8 s and 57.0 s after Mission returns, which has already
		// spent 3.14 s waiting.
		Do("wait 56.8");
		Assert.False(Shown("LoseDialog"));
		Do("wait 0.2");
		Assert.True(Shown("LoseDialog"));
		Assert.Contains("GameAnalytics: Start Level 1 Lose", Printed);
	}

	[Fact]
	public void BulletsAndHazardsHurtAndDeathLosesWithAHealthOffer()
	{
		Play();
		Mission(1);
		// One second at x 48 on the level 1 line costs 8 health (40 to 32); moving to (-10, 1, 0)
		// then sets gameOver within 0.04 s.
		Do("move Player 48 1 26", "wait 1");
		Assert.Equal(32, Game.playerHealth);
		Assert.Equal(32, Game.HealthSlider.value);
		Do("move Player -10 1 0", "wait 0.04");
		Assert.True(Game.gameOver);
		Assert.True(Shown("MoreHealthDialog"));
		Do("call UIManager.RewardedVideoNo", "wait 3");
		Assert.True(Shown("LoseDialog"));
		Assert.False(Shown("FireButton"));
	}

	[Fact]
	public void ABlastedTankLosesAndItsWreckStays()
	{
		Play();
		Mission(5);
		Do("move Player 17.5 1 50", "look Player 20 1 50", "wait 0.04", "press EnterTank", "wait 0.04");
		Assert.Same(Game.otherVehicles[2], Game.activePlayer);
		Assert.True(Shown("TankControls"));
		Do("call GameManager1.BlastPlayer", "wait 2.1");
		Rigidbody wreck = Game.otherVehicles[2].GetComponent<Rigidbody>();
		wreck.velocity = new Vector3(5, 0, 0);
		Vector3 before = wreck.transform.position;
		Do("wait 1");
		// A velocity of 5 along x held for 1 s may move the wreck no more than 0.2.
		Assert.InRange(Vector3.Distance(before, wreck.transform.position), 0, 0.2f);
		Assert.True(Shown("LoseDialog"));
	}

	[Fact]
	public void FiringTheRifleDamagesAnEnemyAndUsesAmmo()
	{
		Play();
		Mission(1);
		Do("call PlayerShootingControls.ActivateWeapon 0");
		// One 0.02 s burst leaves the enemy at 25 health and spends one of the 50 rounds, as the
		// ammo text shows.
		Shoot(1, 0.02f);
		Do("wait 0.02");
		Assert.Equal(25, Get<EnemyFireGrounded>("Enemy").enemyHealth);
		Assert.Equal(49, PlayerPrefs.GetInt("RiffleAmmo"));
		Assert.Equal("49", Get<Text>("RifleAmmo").text);
		// Firing straight up from (40, 1, 26) for 0.5 s spends just one more round.
		Do("look MainCamera 40 100 26", "press Fire", "wait 0.5", "release Fire");
		Assert.Equal(48, PlayerPrefs.GetInt("RiffleAmmo"));
	}

	[Fact]
	public void AnEnemyFiresOnlyInRangeAndDiesAtNoHealth()
	{
		Play();
		Mission(1);
		Assert.False(Shown("EnemyBullet"));
		// At (0, 1, 26) no enemy bullet exists; at x 48 one appears within 0.04 s. Then 50 damage
		// removes the enemy from objective 0 at once and from the scene within 3 s.
		Do("move Player 48 1 26", "wait 0.04");
		Assert.True(Shown("EnemyBullet"));
		Do("call EnemyFireGrounded.ReduceEnemyHealth 50");
		Assert.Equal(0, Game.objectives[0].transform.childCount);
		Assert.False(Shown("EnemyCanvas"));
		Do("wait 3");
		Assert.False(Shown("Enemy"));
	}

	[Fact]
	public void AnEnemyHelicopterFiresRocketsInRangeAndIsDestroyed()
	{
		Play();
		Mission(2);
		Do("wait 1");
		Assert.False(Shown("Rocket"));
		// Three seconds at (20, 1, 32) on the level 2 line take player health from 40 to 25.
		Do("move Player 20 1 32", "wait 3");
		Assert.Equal(25, Game.playerHealth);
		Do("call EnemyHeliShooter.ReduceEnemyHeliHealth 50", "wait 4.1");
		Assert.False(Shown("EnemyHeli"));
		Assert.True(Shown("WinDialog"));
	}

	[Fact]
	public void MissilesBulletsAndParticlesDealTheirDamage()
	{
		Play();
		Mission(1);
		EnemyFireGrounded enemy = Get<EnemyFireGrounded>("Enemy");
		// Health is raised to 500 so that no hit kills the enemy; one frame at (-25, 1, 10) costs
		// it 5.
		enemy.enemyHealth = 500;
		Do("move Enemy -25 1 10", "wait 0.02");
		Assert.Equal(495, enemy.enemyHealth);
		Do("move Enemy 60 1 26");
		// Yaw 90 turns forward to +x: the missile starts 5 short of the enemy at x 60 and the
		// bullet 3 short of the player at x 0, costing them 100 and 8.
		Object.Instantiate(Get<PlayerShootingControls>("Player").bazookaMissile, new Vector3(55, 1, 26), Quaternion.Euler(0, 90, 0));
		Object.Instantiate(enemy.bullet, new Vector3(-3, 1, 26), Quaternion.Euler(0, 90, 0));
		Do("wait 0.5");
		Assert.Equal(395, enemy.enemyHealth);
		Assert.Equal(32, Game.playerHealth);
	}

	[Fact]
	public void ACarIsWreckedAndLeavesItsObjective()
	{
		Play();
		Mission(3);
		CarDamage car = Get<CarDamage>("Car");
		// Each call takes 20 health; after the first the car is still under objective 0, after the
		// second it leaves it, and it is destroyed within 3 s.
		Do("call CarDamage.ReduceCarHealth 20");
		Assert.Equal(1, Game.objectives[0].transform.childCount);
		Do("call CarDamage.ReduceCarHealth 20");
		Assert.Equal(0, Game.objectives[0].transform.childCount);
		Assert.True(car.transform.GetChild(0).GetComponent<Animation>().isPlaying);
		Assert.False(car.GetComponent<BoxCollider>().enabled);
		Assert.True(Shown("Blast"));
		Do("wait 3");
		Assert.False(car);
	}

	[Fact]
	public void EnteringAndLeavingACarAndTheSuperCarOffer()
	{
		Play();
		// At x 7.5, facing the car at x 10, the enter button shows; EnterCar is held 3.1 s.
		Do("move Player 7.5 1 0", "look Player 10 1 0", "wait 0.04");
		Assert.True(Shown("EnterCarButton"));
		Do("press EnterCar", "wait 3.1", "release EnterCar");
		Assert.Same(Game.otherVehicles[0], Game.activePlayer);
		Assert.False(Shown("Player"));
		Assert.True(Shown("CarControls"));
		Assert.True(Game.mainCam.GetComponent<RCC_Camera>().enabled);
		Assert.True(Game.activePlayer.GetComponent<RCC_CarControllerV3>().canControl);
		Do("press ExitCar", "wait 4.6", "release ExitCar");
		Assert.True(Shown("Player"));
		Assert.Same(Game.playerChar, Game.activePlayer);
		Assert.Equal(Vector3.zero, GameObject.Find("Door").transform.localEulerAngles);
		// Turning away towards (0, 1, -10) must leave CarEnter's car null.
		Do("move Player 7.5 1 0", "look Player 10 1 0", "wait 0.04", "look Player 0 1 -10", "wait 0.04");
		Assert.True(Get<CarEnterAnimation>("CarEnter").car == null);

		PlayerPrefs.SetInt("Cash", 1234);
		// With cash at 1234, the offer at z 56 is dismissed before facing the car at (10, 1, 10),
		// whose buy dialog shows that cash.
		Do("move Player 0 1 56", "wait 0.04", "call UIManager.DisableInstallmentDialog", "move Player 7.5 1 10", "look Player 10 1 10", "wait 0.04");
		Assert.True(Shown("BuyDialog"));
		Assert.Equal("YOU HAVE: 1234 CASH", Get<Text>("CashText").text);
	}

	[Fact]
	public void EnginePitchFollowsSpeedAndAntiRollFollowsCompression()
	{
		Play();
		Rigidbody car = Game.otherVehicles[0].GetComponent<Rigidbody>();
		TSAntiRollBar bar = car.GetComponent<TSAntiRollBar>();
		// A speed of 20 gives pitch 1.6, and compressions 0.1 apart give forces of +600 and -600;
		// at rest the engine mutes and the idle sound shows.
		car.velocity = new Vector3(0, 0, 20);
		bar.wheel1.compression = 0.3f;
		bar.wheel2.compression = 0.2f;
		Do("wait 0.02");
		Assert.Equal(1.6f, car.GetComponent<AudioSource>().pitch, 3);
		Assert.False(car.GetComponent<AudioSource>().mute);
		Assert.Equal(600, bar.wheel1.AntiRollBarForce, 1);
		Assert.Equal(-600, bar.wheel2.AntiRollBarForce, 1);
		car.velocity = Vector3.zero;
		Do("wait 0.02");
		Assert.True(car.GetComponent<AudioSource>().mute);
		Assert.True(Shown("IdleAudio"));
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Play();
		Do("call UIManager.OnPause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PauseDialog"));
		Assert.Contains("ConsoliAds: ShowInterstitial 1", Printed);
		Do("call UIManager.OnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PauseDialog"));
		GameManager1 before = Game;
		// The restart reloads within 1.1 s with a new GameManager1 instance.
		Do("call UIManager.OnRestart", "wait 1.1");
		Assert.NotSame(before, Game);
		Assert.Equal("GamePlay", Scene);
		Do("call UIManager.MainMenu", "wait 1.02");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void InventoryBuysAmmoWeaponsAndUpgrades()
	{
		Play();
		Do("call UIManager.ShowInventoryDialog", "call UIManager.BuyAmmo 0", "call UIManager.BuyAmmo 1",
			"call UIManager.WeaponUpgrade 0", "call UIManager.UpgradeHealth", "wait 0.02");
		Assert.Equal(100, PlayerPrefs.GetInt("RiffleAmmo"));
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponLocked1"));
		Assert.Equal(20, PlayerPrefs.GetInt("MissileAmmo"));
		Assert.Equal(30, PlayerPrefs.GetFloat("WeaponDamage0"));
		Assert.Equal(60, Game.playerHealth);
		// The four purchases cost 5000 + 150000 + 50000 + 50000 = 255000, leaving 1745000, the
		// value the cash text shows.
		Assert.Equal(2000000 - 5000 - 150000 - 50000 - 50000, Cash);
		Assert.True(Shown("MissileButton"));
		Assert.True(Shown("HealthUpgradeMarker0"));
		Assert.Equal("1745000", Get<Text>("CashText").text);
		// The second upgrade costs 50000 more (1695000); after a reload, weapon 1 deals 120 and
		// weapon 0 keeps 30.
		Do("call UIManager.WeaponUpgrade 1");
		Load(2);
		Do("wait 0.02", "call PlayerShootingControls.ActivateWeapon 1");
		Assert.Equal(1695000, Cash);
		Assert.Equal(30, PlayerPrefs.GetFloat("WeaponDamage0"));
		Assert.Equal(120, Get<PlayerShootingControls>("Player").weaponDamage);
	}

	[Fact]
	public void PayingTheInstallmentsUnlocksTheLastMission()
	{
		Play();
		// Five payments take 1500000 in all, leaving 500000; after that, spot z 56 shows the boss
		// mission instead of the offer.
		for (int i = 0; i < 5; i++)
			Do("call UIManager.PayInstallment");
		Do("wait 0.02", "move Player 0 1 56", "wait 0.04");
		Assert.Equal(500000, Cash);
		Assert.Equal(1, PlayerPrefs.GetInt("Level7Locked"));
		Assert.Equal("Get in your car, then take out the boss.", Get<Text>("MissionText").text);
		Assert.False(Shown("InstallmentDialog"));
	}

	[Fact]
	public void RewardedVideosGiveHealthAndTime()
	{
		Play();
		Mission(0);
		// The health video adds 10 (40 to 50), and the time video puts the timer back within 0.1 s
		// of 60.
		Do("call UIManager.ShowRewardedVideoForHealth", "wait 1.02");
		Assert.Equal(50, Game.playerHealth);
		Do("call UIManager.ShowRewardedVideoForTime", "wait 1.02");
		Assert.InRange(Game.TimerRef.timeLeft, 59.9f, 60);
		Assert.Contains("ConsoliAds: ShowRewardedVideo 5", Printed);
	}

	[Fact]
	public void PickDropCutsceneAndAMissionCutscenesEnd()
	{
		Play();
		Do("call UIManager.PlayPickDropAnim 1");
		Assert.True(Shown("PickDropPoint1"));
		Assert.True(Shown("FriendInCar"));
		Assert.False(Shown("TimePanel"));
		// The friend is gone by 2.6 s, and the cutscene ends by 8.1 s, when the time panel
		// returns.
		Do("wait 2.6");
		Assert.False(Shown("Friend"));
		Do("wait 5.5");
		Assert.False(Shown("PickDropPoint1"));
		Assert.True(Shown("TimePanel"));

		Mission(1);
		// StopAnimation cuts the level 1 intro short; objective 0 ends inactive and the win
		// follows within 3.1 s.
		Do("call GameManager1.StopAnimation", "wait 3.1");
		Assert.False(Game.objectives[0].activeSelf);
		Assert.True(Shown("WinDialog"));
	}

	[Fact]
	public void AdAdaptersAnswerAsTheirNetworksAllow()
	{
		// Both Applovin adapters show nothing until requested, and StartApp shows nothing even
		// after a request.
		Program.Ads();
		Assert.Contains("CAAdmobRewardedVideo: available True, shown True; after a request, shown True", Printed);
		Assert.Contains("CAApplovinInterstitial: available False, shown False; after a request, shown True", Printed);
		Assert.Contains("CAApplovinRewardedVideo: available False, shown False; after a request, shown True", Printed);
		Assert.Contains("CARevmobFullScreen: available True, shown True; after a request, shown True", Printed);
		Assert.Contains("CAStartAppInterstitial: available False, shown False; after a request, shown False", Printed);
		Assert.Contains("IsFirst True, then False", Printed);
	}
}
