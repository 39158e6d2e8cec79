// Stand-in for the engine's scene manager: loads are queued and done at the start of the next
// frame, building what the host registered under the scene's name.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive,
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.QueueLoad(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Host.QueueLoad(sceneName, mode); }
		public static Scene GetActiveScene() { return new Scene { name = Host.g_activeScene }; }
	}
}
