using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared set-up: the start's own scenes and commands, PlayerPrefs cleared, touch buttons let go,
/// and what the game and the stand-ins print.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	static GameTest() => Scenes.Register();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		foreach (string button in new[] { "Fire", "EnterCar", "ExitCar", "EnterTank", "EnterHeli" })
			CrossPlatformInputManager.SetButtonUp(button);
		Console.SetOut(output);
	}

	protected string Printed => output.ToString();
	protected static GameManager1 Game => GameManager1.instance;
	protected static string Scene => SceneManager.GetActiveScene().name;

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Do(line);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>The gameplay scene, past its intro, story pages, help and installment offer.</summary>
	protected static void Play()
	{
		Load(2);
		Do("wait 20.1", "call UIManager.CloseStoryDialog", "call UIManager.CloseStoryDialog", "call UIManager.CloseStoryDialog",
			"call UIManager.CloseStoryDialog", "call UIManager.HelpOk", "wait 0.02", "call UIManager.DisableInstallmentDialog");
	}

	/// <summary>Walks into level spot i, accepts its mission and waits out a one-part intro.</summary>
	protected static void Mission(int level) => Do("move Player 0 1 " + (20 + 6 * level), "wait 0.04", "call GameManager1.AcceptMission", "wait 3.1");

	/// <summary>Aims the camera from x 40 along the level's line and holds Fire for that long.</summary>
	protected static void Shoot(int level, float seconds)
	{
		int z = 20 + 6 * level;
		Do("move MainCamera 40 1 " + z, "look MainCamera 60 1 " + z, "press Fire", "wait " + seconds, "release Fire");
	}

	protected static bool Shown(string name) => GameObject.Find(name);
	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	protected static int Cash => PlayerPrefs.GetInt("Cash");
}
