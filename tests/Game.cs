using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes; the engine's state is static, so each test starts from a fresh save.
static class Game
{
	static Game() => Scenes.Register();

	public static void Load(string scene, bool freshSave = true)
	{
		if (freshSave) PlayerPrefs.DeleteAll();
		GameConstants.LevelNo = 0;
		Time.timeScale = 1;
		Application.LoadLevel(scene);
	}

	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
