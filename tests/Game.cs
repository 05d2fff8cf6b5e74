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

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static ControlScript control => Get<ControlScript>("GlobalControl");
	public static GameObject bus => GameObject.Find("Bus");
	public static float Speed() => Vector3.Dot(bus.rigidbody.velocity, bus.transform.forward);
}
