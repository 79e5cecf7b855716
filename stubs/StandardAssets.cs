// Stand-in for Unity's Standard Assets (UnityStandardAssets), not the package: the touch buttons of
// CrossPlatformInput, which the start presses and releases, and the SmoothFollow camera script.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, int> held = new Dictionary<string, int>();

		public static bool GetButton(string name) => held.ContainsKey(name);

		/// <summary>True only in the frame in which the button went down.</summary>
		public static bool GetButtonDown(string name) => held.TryGetValue(name, out int frame) && frame == Time.frameCount;

		/// <summary>The button goes down in the next frame.</summary>
		public static void SetButtonDown(string name) => held.TryAdd(name, Time.frameCount + 1);

		public static void SetButtonUp(string name) => held.Remove(name);
	}
}

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
	}
}
