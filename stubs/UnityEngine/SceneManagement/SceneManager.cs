// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	// Scenes are built by the builders that the start registers (Engine.RegisterScene); an unknown name is a blank scene.
	public static class SceneManager
	{
		internal const string dontDestroyScene = "DontDestroyOnLoad";
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Action> pending = new List<Action>();
		static readonly List<string> loaded = new List<string>();
		static string activeScene = "";
		static string building;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		internal static string currentSceneName { get { return building ?? activeScene; } }

		public static Scene GetActiveScene()
		{
			return new Scene(activeScene);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			AsyncOperation op = new AsyncOperation();
			pending.Add(() =>
			{
				if (mode == LoadSceneMode.Single)
				{
					DestroyScenes(s => s != dontDestroyScene);
					loaded.Clear();
					activeScene = sceneName;
				}
				loaded.Add(sceneName);
				Action builder;
				building = sceneName;
				try
				{
					if (builders.TryGetValue(sceneName, out builder))
						builder();
				}
				finally
				{
					building = null;
				}
				sceneLoaded?.Invoke(new Scene(sceneName), mode);
				op.Complete();
			});
			return op;
		}

		/// <summary>
		/// Here any scene can be unloaded, even the last one loaded, and the active scene name
		/// stays as it was; Unity refuses to unload the last loaded scene.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			pending.Add(() =>
			{
				DestroyScenes(s => s == sceneName);
				loaded.Remove(sceneName);
				op.Complete();
			});
			return op;
		}

		static void DestroyScenes(Func<string, bool> which)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.IsLive && go.transform.parent == null && which(go.sceneName))
					Engine.DestroyNow(go);
		}

		internal static void LoadPending()
		{
			while (pending.Count > 0)
			{
				Action a = pending[0];
				pending.RemoveAt(0);
				a();
			}
		}

		internal static void Clear()
		{
			pending.Clear();
			loaded.Clear();
			activeScene = "";
		}
	}

	public struct Scene
	{
		readonly string sceneName;

		internal Scene(string name)
		{
			sceneName = name;
		}

		public string name { get { return sceneName; } }
	}

	public enum LoadSceneMode
	{
		Single,
		Additive
	}
}
