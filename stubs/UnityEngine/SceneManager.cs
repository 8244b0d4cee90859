// Stand-in for Unity's scene loading: a load switches scenes at the start of the next frame, where
// the host's builder for that name makes the new scene (EngineHost.cs).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			EngineHost.pendingScene = sceneName;
		}

		/// <summary>Progress climbs over a few frames to 0.9, then the scene loads.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			EngineHost.loading = new AsyncOperation (sceneName);
			return EngineHost.loading;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = EngineHost.activeScene };
		}
	}
}
