// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity itself: the start
// registers the scenes in build order as code that builds them; loading one destroys every object
// of the loaded scene and builds the new one at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int next = -1, loaded = -1;
		static AsyncOperation loading;

		/// <summary>Adds a scene at the next build index.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		public static Scene GetActiveScene() => new Scene { name = loaded < 0 ? "" : scenes[loaded].name };

		public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

		/// <summary>Its progress rises over one second of frames; then the scene is loaded.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			next = scenes.FindIndex(s => s.name == sceneName);
			return loading = new AsyncOperation();
		}

		internal static void Step()
		{
			if (loading != null && (loading.progress = Math.Min(1, loading.progress + Engine.step)) < 1)
				return;
			if (loading != null)
				loading.isDone = true;
			loading = null;
			if (next < 0)
				return;
			loaded = next;
			next = -1;
			Engine.Clear();
			Engine.building = true;
			scenes[loaded].build();
			Engine.building = false;
			Console.WriteLine("Loaded scene " + scenes[loaded].name);
			foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null).ToList())
				Engine.Wake(go);
		}
	}
}
