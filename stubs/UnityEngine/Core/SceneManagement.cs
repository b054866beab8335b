// Stand-in for the Unity engine (UnityEngine.SceneManagement): src only imports the namespace; loads go through Application.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode == LoadSceneMode.Additive ? 1 : 0);
	}
}
