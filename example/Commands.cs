/*
 * Runs one typed line as the command named by its first word: stepping the frame loop, pressing or
 * releasing a touch button, calling a script method by reflection, placing or turning an object,
 * or printing the canvas tree through Print. A line with missing or malformed words prints "Cannot
 * read", and the input loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

/// <summary>
/// The start's typed commands, one a line: what a player's touches, the scene's UI buttons,
/// triggers and animation events, and the walking and driving controllers would do.
/// </summary>
public static class Commands
{
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture reads "1.5" the same in any locale. A missing word throws
		// IndexOutOfRangeException and bad text throws FormatException; both are caught at the
		// end.
		float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.FirstOrDefault())
			{
				case null:
					break;
				case "wait":
					// Runs round(seconds / 0.02) frames, so "wait 1" is 50 frames.
					Engine.Run(Number(1));
					break;
				case "press":
					CrossPlatformInputManager.SetButtonDown(w[1]);
					break;
				case "release":
					CrossPlatformInputManager.SetButtonUp(w[1]);
					break;
				case "call":
					Call(w[1], w.Length > 2 ? Number(2) : 0);
					break;
				case "move":
				case "look":
					GameObject go = GameObject.Find(w[1]);
					// The numbers are parsed before the lookup, so a line short of numbers reads
					// as unreadable even when the object is missing.
					Vector3 at = new Vector3(Number(2), Number(3), Number(4));
					if (!go)
						Console.WriteLine("Nothing in the scene is named " + w[1]);
					else if (w[0] == "move")
						go.transform.position = at;
					else
						go.transform.rotation = Quaternion.LookRotation(at - go.transform.position);
					break;
				case "screen":
					Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
					GameObject canvas = GameObject.Find("Canvas");
					if (canvas)
						Print(canvas.transform, "  ");
					break;
				default:
					Console.WriteLine("Commands: wait SECONDS, press BUTTON, release BUTTON, call SCRIPT.METHOD [NUMBER], move OBJECT X Y Z, look OBJECT X Y Z, screen");
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Cannot read: " + line);
		}
	}

	/// <summary>Calls a method, public or private, of the scene's active component of that script.</summary>
	static void Call(string target, float number)
	{
		// "GameManager1.Foo" gives type GameManager1 and method Foo; with more dots, only the
		// first and last parts count.
		string[] name = target.Split('.');
		Type type = typeof(GameManager1).Assembly.GetType(name[0]);
		MethodInfo method = type?.GetMethod(name[^1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Object script = type == null ? null : Object.FindObjectOfType(type);
		if (method == null || !script)
			Console.WriteLine("Nothing in the scene has " + target);
		else
			try
			{
				// Each parameter gets the one number converted to its type; a method without
				// parameters gets an empty array.
				method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(number, p.ParameterType)).ToArray());
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target);
			}
	}

	/// <summary>Each active object under the canvas, with its text or slider value.</summary>
	static void Print(Transform parent, string indent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject go = parent.GetChild(i).gameObject;
			// An inactive object is skipped together with all its children.
			if (!go.activeSelf)
				continue;
			Text text = go.GetComponent<Text>();
			Slider slider = go.GetComponent<Slider>();
			// A Text wins over a Slider; a slider at 37.5 prints "37.5" and one at 100 prints
			// "100".
			Console.WriteLine(indent + go.name + (text ? ": " + text.text : slider ? ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) : ""));
			Print(go.transform, indent + "  ");
		}
	}
}
