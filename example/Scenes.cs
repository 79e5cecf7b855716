/*
 * Registers a builder for each of three scenes with SceneManager. Each builder makes its objects
 * from blank GameObjects, adds colliders, UI components and scripts, and fills the scripts' fields
 * with the objects it has just made. GamePlayScene wires one GameManager1, one UIManager and one
 * CarEnterAnimation into many fields. It builds prefab templates under an inactive holder, then
 * eight levels whose objective contents come from the plans strings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds the game's three scenes in code, in build order, as Unity would load them from the scene
/// files: blank placeholder objects that hold what the scripts' fields need. The street runs along
/// z; level spot i stands at (0, 1, 20 + 6i) and what its mission must destroy at x 60 and beyond.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Entry i describes level i's spot; its eight entries line up with plans and with the
	/// eight-level loop below.
	/// </summary>
	static readonly string[] missions =
	{
		"Take out the two gangsters, then wreck their car.",
		"Take out the gangster at the docks.",
		"Shoot down the enemy helicopter.",
		"Wreck the gang's car.",
		"Get in your car, then take out the gangster.",
		"Get in the tank, then take out the gangster.",
		"Get in your car, then take out the boss.",
		"Get in the helicopter."
	};
	// Each level's objectives, a word each: E an enemy soldier, C a car, H an enemy helicopter,
	// "-" a vehicle to get in.
	static readonly string[] plans = { "EE C", "E", "H", "C", "- E", "- E", "- E", "-" };

	/// <summary>
	/// The registration order gives the indices Splash 0, MainMenu 1 and GamePlay 2, and Program
	/// loads index 0.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene("Splash", () => Obj("Splash").AddComponent<StartNextScene>());
		SceneManager.AddScene("MainMenu", MainMenuScene);
		SceneManager.AddScene("GamePlay", GamePlayScene);
	}

	/// <summary>
	/// The parent is set before the local position and rotation, so x, y and z are relative to the
	/// parent, or are world values when it is null. An object made with active false starts hidden,
	/// as the prefab holder and the dialogs do.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the collider so that callers can set isTrigger or reach its gameObject in one
	/// expression.
	/// </summary>
	static T Box<T>(GameObject go, float x, float y, float z) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		c.size = new Vector3(x, y, z);
		return c;
	}

	static Text Label(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

	/// <summary>
	/// Calls make for 0 to count - 1 in order, so Each(2, f) is { f(0), f(1) } and the objects are
	/// created in index order.
	/// </summary>
	static T[] Each<T>(int count, System.Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

	static void MainMenuScene()
	{
		GameObject menu = Obj("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenu m = menu.AddComponent<MainMenu>();
		// The canvas is made inline as the dialog's parent, and the dialog starts hidden with its
		// slider inside.
		m.LoadingDailog = Obj("LoadingDialog", Obj("Canvas").transform, active: false).transform;
		m.loadingSlider = Obj("LoadingSlider", m.LoadingDailog).AddComponent<Slider>();
	}

	/// <summary>A vehicle with its body and a door on its left whose collider is on layer 12.</summary>
	static GameObject Vehicle(string name, float x, float z, bool active, string door)
	{
		GameObject v = Obj(name, null, x, 1, z, active);
		v.AddComponent<Rigidbody>();
		Box<BoxCollider>(v, 2, 1.5f, 4);
		// Only the tank and the helicopter get a camera anchor, 6 behind and 2 above their centre;
		// the cars share the car door name and get none.
		if (door != "DoorColliderCar")
			Obj("CameraAnchor", v.transform, 0, 2, -6);
		// The door sits at local x -1 and its collider another -0.1 inside it, so NormalCar at x
		// 10 has its door collider at x 8.9.
		GameObject d = Obj(door, Obj("Door", v.transform, -1).transform, -0.1f);
		d.layer = 12;
		Box<BoxCollider>(d, 0.2f, 1, 1);
		return v;
	}

	static void GamePlayScene()
	{
		Transform canvas = Obj("Canvas").transform;
		// Ui puts objects under the canvas unless it is given a parent; Dialog makes a hidden one
		// directly under the canvas.
		GameObject Ui(string name, Transform parent = null, bool active = true) => Obj(name, parent ?? canvas, active: active);
		Transform Dialog(string name) => Ui(name, null, false).transform;

		GameObject manager = Obj("GameManager");
		manager.AddComponent<AudioSource>();
		GameManager1 gm = manager.AddComponent<GameManager1>();
		Timer timer = manager.AddComponent<Timer>();
		UIManager ui = manager.AddComponent<UIManager>();

		// Prefabs, under an inactive holder.
		Transform prefabs = Obj("Prefabs", active: false).transform;
		GameObject blast = Obj("Blast", prefabs);
		// The enemy bullet and the rocket differ only in name and damage, 8 against 15; both have
		// trigger colliders.
		GameObject Bullet(string name, float damage)
		{
			GameObject b = Obj(name, prefabs);
			b.AddComponent<Rigidbody>();
			Box<BoxCollider>(b, 0.2f, 0.2f, 0.2f).isTrigger = true;
			EnemyBulletMover m = b.AddComponent<EnemyBulletMover>();
			m.Lifetime = 3;
			m.Speed = 20;
			m.damage = damage;
			return b;
		}
		GameObject enemyBullet = Bullet("EnemyBullet", 8), rocket = Bullet("Rocket", 15);
		GameObject missile = Obj("BazookaMissile", prefabs);
		missile.AddComponent<Rigidbody>();
		// Unlike the bullets, the missile's collider is not a trigger, and the missile carries the
		// blast as its collision effect.
		Box<BoxCollider>(missile, 0.3f, 0.3f, 0.3f);
		BazookaMissileMover mover = missile.AddComponent<BazookaMissileMover>();
		mover.Lifetime = 3;
		mover.Speed = 30;
		mover.collisionEffect = blast;

		GameObject cam = Obj("MainCamera", null, 0, 2, -4);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<CameraSmoothFollow>();
		cam.AddComponent<RCC_Camera>();
		cam.AddComponent<vThirdPersonCamera>();
		cam.AddComponent<SmoothFollow>();
		cam.AddComponent<ShakeObject>();
		gm.mainCam = cam;
		ui.stopAudios = new[] { cam.GetComponent<AudioSource>() };
		gm.miniMap = Obj("MiniMap").AddComponent<bl_MiniMap>();
		gm.blast = blast;

		// The player: the rifle (0), the bazooka (1) and the machine gun (2), named by index.
		GameObject player = Obj("Player", null, 0, 1, 0);
		player.tag = "Player";
		player.layer = 8;
		Box<CapsuleCollider>(player, 1, 2, 1);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		PlayerShootingControls ps = player.AddComponent<PlayerShootingControls>();
		gm.playerChar = player.transform;
		ps.mainCam = cam.transform;
		ps.playerUperBody = Obj("UpperBody", player.transform).transform;
		ps.bazookaMissile = missile;
		ps.BulletEffect = Obj("BulletEffect", prefabs);
		ps.MissileEffect = Obj("MissileEffect", prefabs);
		ps.bulletShells = Obj("BulletShells", player.transform, active: false).AddComponent<ParticleSystem>();
		ps.bulletsprite = Each(2, i => Obj("MuzzleFlash" + i, player.transform, active: false));
		// Values by weapon index: the rifle has damage 25, upgrade 5 and rate 0.2; the bazooka
		// 100, 20 and 1; the machine gun 10, 2 and 0.05.
		float[] damage = { 25, 100, 10 }, upgrade = { 5, 20, 2 }, rate = { 0.2f, 1, 0.05f };
		// The weapons are named "0", "1" and "2"; only the rifle starts active.
		ps.weapons = Each(3, i => Obj(i.ToString(), player.transform, 0.3f, 0, 0.5f, i == 0));
		for (int i = 0; i < 3; i++)
		{
			// SpawnPoint is each weapon's first child, which is why GetChild(0) below finds the
			// rifle's; adding a child before it would change that.
			Obj("SpawnPoint", ps.weapons[i].transform, 0, 0, 1);
			WeaponStats stats = ps.weapons[i].AddComponent<WeaponStats>();
			stats.weaponDamage = damage[i];
			stats.upgradeRate = upgrade[i];
			stats.fireRate = rate[i];
		}
		ps.bulletSpawnPoint = ps.weapons[0].transform.GetChild(0);

		GameObject dummy = Obj("DummyMan", active: false);
		dummy.AddComponent<Animator>();
		GameObject enter = Obj("CarEnter");
		enter.AddComponent<AudioSource>();
		CarEnterAnimation ce = enter.AddComponent<CarEnterAnimation>();
		ce.player = player.transform;
		ce.dumyAnimationMan = dummy.transform;
		ce.rayCastPoint = Obj("RayCastPoint", player.transform, 0, 0, 0.6f).transform;
		ce.mainCam = cam.transform;
		ce.useDoorAxis = DoorAxis.Yaxis;

		// Two cars in the street; the tank and the helicopter come out with their missions.
		GameObject tank = Vehicle("Tank", 0, -20, false, "DoorColliderTank"), heli = Vehicle("Heli", 0, -30, false, "DoorColliderHeli");
		tank.AddComponent<TankController>();
		tank.AddComponent<TankSound>();
		tank.AddComponent<AudioSource>();
		heli.AddComponent<HeliController>().enabled = false;
		// NormalCar stands at (10, 1, 0) and SuperCar at (10, 1, 10), both active.
		GameObject[] cars = Each(2, i => Vehicle(i == 0 ? "NormalCar" : "SuperCar", 10, 10 * i, true, "DoorColliderCar"));
		foreach (GameObject car in cars)
		{
			Obj("EnterPoint", car.transform, -2);
			Obj("Seat", car.transform);
			car.AddComponent<RCC_CarControllerV3>();
			car.AddComponent<AudioSource>();
			CarSound sound = car.AddComponent<CarSound>();
			sound.rb = car.GetComponent<Rigidbody>();
			sound.idleAudio = Obj("IdleAudio", car.transform);
			TSAntiRollBar bar = car.AddComponent<TSAntiRollBar>();
			bar.wheel1 = Obj("WheelLeft", car.transform, -1, -0.5f).AddComponent<TSSimpleCar_Wheel>();
			bar.wheel2 = Obj("WheelRight", car.transform, 1, -0.5f).AddComponent<TSSimpleCar_Wheel>();
		}
		// In index order: the two cars, then the tank at 2 and the helicopter at 3.
		gm.otherVehicles = new[] { cars[0].transform, cars[1].transform, tank.transform, heli.transform };

		Box<BoxCollider>(Obj("Hazard", null, -10, 1, 0), 2, 2, 2).gameObject.AddComponent<DestroyPlayer>();
		GameObject gun = Obj("ParticleGun", null, -20, 1, 10);
		// Turned -90 about y, so its forward is -x; the particles start playing while the scene is
		// being built.
		gun.transform.rotation = Quaternion.Euler(0, -90, 0);
		gun.AddComponent<ParticleSystem>().Play();
		BulletScript bullets = gun.AddComponent<BulletScript>();
		bullets.damage = 5;
		bullets.hitEffect = Obj("ParticleHitEffect").transform;
		bullets.hitEffect.gameObject.AddComponent<ParticleSystem>();

		// Cutscenes.
		ui.animInitialStory = Obj("InitialStory", active: false);
		ui.animReminderStory = Obj("ReminderStory", active: false);
		ui.animPickDropPoint = Each(2, i => Obj("PickDropPoint" + i, active: false));
		foreach (GameObject point in ui.animPickDropPoint)
			Obj("Friend", point.transform);
		gm.friendInCar = ui.friendInCar = Obj("FriendInCar", active: false);

		// Levels and their spots.
		gm.Levels = Obj("Levels").transform;
		gm.LevelSpots = Obj("LevelSpots").transform;
		// The level's z is 20 + 6i, from 20 for level 0 to 62 for level 7.
		for (int i = 0; i < 8; i++)
		{
			float z = 20 + 6 * i;
			Transform level = Obj("Level" + i, gm.Levels, active: false).transform;
			LevelStats stats = level.gameObject.AddComponent<LevelStats>();
			// 1000 points per level number, so level 0 gives 1000 and level 7 gives 8000; every
			// level has 60 s.
			stats.levelPoints = 1000 * (i + 1);
			stats.levelTime = 60;
			stats.animLength = 3;
			stats.levelAnim = Obj("Intro", level, active: false);
			// Only the last level's intro has two parts, and the second starts hidden.
			if (i == 7)
			{
				Obj("Part1", stats.levelAnim.transform);
				Obj("Part2", stats.levelAnim.transform, active: false);
			}
			// Levels 5 and 7 get one vehicle position each, at x 20 on their own z, named 2 and 3
			// like the tank's and the helicopter's otherVehicles indices; the other levels get an
			// empty array.
			stats.otherVehiclePos = i == 5 || i == 7 ? new[] { Obj(i == 5 ? "2" : "3", level, 20, 1, z).transform } : new Transform[0];
			// Each word is one objective and each letter one object in it: "EE C" makes two
			// enemies in objective 0 and a car in objective 1. "-" matches no branch, so "- E"
			// leaves objective 0 empty.
			string[] words = plans[i].Split(' ');
			stats.levelObjectives = Each(words.Length, k => Obj("Objective" + k, level, active: k == 0));
			for (int k = 0; k < words.Length; k++)
				for (int n = 0; n < words[k].Length; n++)
				{
					Transform objective = stats.levelObjectives[k].transform;
					// Objects step 4 along x within a word and 8 per word, so level 0's enemies
					// stand at x 60 and 64 and its car at x 68.
					float x = 60 + 4 * n + 8 * k;
					if (words[k][n] == 'E')
					{
						GameObject e = Obj("Enemy", objective, x, 1, z);
						e.tag = "Enemy";
						e.layer = 9;
						Box<CapsuleCollider>(e, 1, 2, 1);
						EnemyFireGrounded f = e.AddComponent<EnemyFireGrounded>();
						f.bullet = enemyBullet;
						f.bulletSpawnLocation = Obj("SpawnPoint", e.transform, 0, 0, 1).transform;
						f.fireRate = f.fireRateSound = 1;
						f.maxRange = 400;
						f.enemyHealth = 50;
						f.mainCanvas = Obj("EnemyCanvas", e.transform, 0, 1.5f);
						f.healthSlider = Obj("HealthSlider", f.mainCanvas.transform).AddComponent<Slider>();
						// The right-hand assignment runs first, so maxValue is already 50 when
						// value is set to it.
						f.healthSlider.value = f.healthSlider.maxValue = 50;
					}
					else if (words[k][n] == 'C')
					{
						GameObject c = Obj("Car", objective, x, 1, z);
						c.tag = "car";
						Box<BoxCollider>(c, 2, 1.5f, 4);
						c.AddComponent<CarDamage>().blast = blast;
						Obj("Wreck", c.transform).AddComponent<Animation>();
					}
					else if (words[k][n] == 'H')
					{
						EnemyHeliShooter h = Obj("EnemyHeli", objective, x, 10, z).AddComponent<EnemyHeliShooter>();
						h.rocket = rocket;
						h.RocketReloadTime = 2;
						h.maxRange = 2500;
						h.WeaponsPivot = new[] { Obj("WeaponPivot", h.transform, 0, 0, 2), Obj("WeaponPivot", h.transform, 0.3f, 0, 2) };
					}
				}
			// A 3-unit trigger box on the player's layer 8, at the same z as its level's objects.
			GameObject spot = Obj("Spot" + i, gm.LevelSpots, 0, 1, z);
			spot.layer = 8;
			Box<BoxCollider>(spot, 3, 3, 3).isTrigger = true;
			LevelSpot s = spot.AddComponent<LevelSpot>();
			s.MissionDesc = missions[i];
			s.LinkedLevel = i;
			spot.AddComponent<bl_MiniMapItem>();
		}

		// The canvas: control layouts, sliders, texts and dialogs.
		GameObject playerControls = Ui("PlayerControls"), common = Ui("CommonControls"), timePanel = Ui("TimePanel"), healthPanel = Ui("HealthPanel");
		gm.disableCanvas = new[] { playerControls, common, timePanel, healthPanel };
		// One hidden car-controls object is shared by the game manager and the car-enter script.
		gm.carControls = ce.carControlles = Ui("CarControls", null, false);
		ce.playerControlles = playerControls;
		ce.commonControlles = common;
		ce.tankControlles = Ui("TankControls", null, false);
		ce.heliControlles = Ui("HeliControls", null, false);
		// The three enter buttons sit hidden under the common controls, while the exit button sits
		// under the car controls.
		ce.carEnterButton = Ui("EnterCarButton", common.transform, false);
		ce.tankEnterButton = Ui("EnterTankButton", common.transform, false);
		ce.heliEnterButton = Ui("EnterHeliButton", common.transform, false);
		ce.carExitButton = Ui("ExitCarButton", gm.carControls.transform, false);
		timer.timeSlider = Ui("TimeSlider", timePanel.transform).AddComponent<Slider>();
		gm.HealthSlider = Ui("HealthSlider", healthPanel.transform).AddComponent<Slider>();
		gm.HealthSlider.maxValue = 100;
		ps.fireButton = Ui("FireButton", playerControls.transform, false);
		ps.crossHair = Ui("Crosshair", playerControls.transform);
		// disableShoot holds the fire button and the crosshair made just above.
		gm.disableShoot = new[] { ps.fireButton, ps.crossHair };
		ps.RiffleAmmo = Label("RifleAmmo", playerControls.transform);
		ps.MissileAmmo = Label("MissileAmmo", playerControls.transform);
		ps.MachineGunAmmo = Label("MachineGunAmmo", playerControls.transform);
		ui.missileBtn = Ui("MissileButton", playerControls.transform, false);
		ui.machineGunBtn = Ui("MachineGunButton", playerControls.transform, false);

		ui.missionStatementDialog = Ui("MissionStatementDialog", null, false);
		ui.missionText = Label("MissionText", ui.missionStatementDialog.transform);
		ui.moreTimeDailog = Dialog("MoreTimeDialog");
		ui.moreHealthDailog = Dialog("MoreHealthDialog");
		ui.helpDailog = Dialog("HelpDialog");
		ui.storyDailog = Dialog("StoryDialog");
		// Four story pages and four sprites, of which only the first of each starts active.
		ui.initialStoryText = Each(4, i => Ui("StoryPage" + i, ui.storyDailog, i == 0).transform);
		ui.initialStorySprites = Each(4, i => Ui("StorySprite" + i, ui.storyDailog, i == 0).transform);
		ui.pauseDailog = Dialog("PauseDialog");
		ui.LoadingDailog = Dialog("LoadingDialog");
		ui.loadingSlider = Ui("LoadingSlider", ui.LoadingDailog).AddComponent<Slider>();
		ui.gameWinDailog = Dialog("WinDialog");
		Ui("Title", ui.gameWinDailog);
		Label("EarnedText", ui.gameWinDailog);
		ui.gameLoseDailog = Dialog("LoseDialog");
		ui.inventoryDailog = Dialog("InventoryDialog");
		ui.inventoryAmmoText = Each(3, i => Label("AmmoText" + i, ui.inventoryDailog));
		ui.lockedSprite = Each(2, i => Ui("LockedSprite" + (i + 1), ui.inventoryDailog, false));
		ui.WeaponUpgradeLevel = Each(3, i => Ui("WeaponUpgradeLevel" + i, ui.inventoryDailog));
		// Each upgrade-level object gets three hidden markers as children; the array that Each
		// returns is dropped, but the objects stay under their parent.
		foreach (GameObject levels in ui.WeaponUpgradeLevel)
			Each(3, i => Ui("Marker" + i, levels.transform, false));
		ui.HealthUpgradeLevel = Each(3, i => Ui("HealthUpgradeMarker" + i, ui.inventoryDailog, false));
		ui.noCashText = Ui("NoCashText", ui.inventoryDailog, false);
		ui.cashStoreDialog = Dialog("CashStoreDialog");
		ui.AvailableCashText = new[] { Label("CashText", ui.inventoryDailog), Label("CashText", ui.cashStoreDialog) };
		ui.installmentDialog = Dialog("InstallmentDialog");
		ui.remainingInstallmentTxt = Label("RemainingInstallmentText", ui.installmentDialog);
		// Only the dialog itself is assigned; its title, button and cash text exist just as its
		// children.
		ce.buyDailog = Dialog("BuyDialog");
		Ui("Title", ce.buyDailog);
		Ui("BuyButton", ce.buyDailog);
		Label("CashText", ce.buyDailog);
	}
}
