using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

//The tests share the engine's static state (the level, PlayerPrefs, GameLogic.alive): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Plays the levels of examples/Play with its commands, as a player would, from a clean slate.
public abstract class Play
{
	static Play()
	{
		// The levels and prefabs are registered once for the whole test run.
		Levels.Register();
	}

	//Leaves the last test's level before its progress is wiped.
	protected Play()
	{
		Load("menu");
		PlayerPrefs.DeleteAll();
		// The theories set this static flag, so every test starts with it off.
		GameLogic.isDebug = false;
	}

	protected static void Load(string level)
	{
		Application.LoadLevel(level);
		// A zero-length frame starts the level's scripts before the test looks at them.
		Player.Frame(0);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Assert.True(Program.Command(command));
	}

	protected static void OpenSelect()
	{
		Load("menu");
		Do("fire1", "wait 0.3");
	}

	//Starts a game that no wall comes into; its WallSpawn, removed, still holds the wall prefabs.
	protected static WallSpawn QuietGame(int difficulty = 0)
	{
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Load("game");
		var spawn = Get<WallSpawn>("WallSpawn");
		Object.Destroy(spawn);
		// One short wait lets the destroy take effect before any wall spawns.
		Do("wait 0.1");
		return spawn;
	}

	protected static void Crash(WallSpawn spawn)
	{
		// A formation wall dropped on the block kills it. The 0.1 s wait lets the hit register.
		Object.Instantiate(spawn.formationWallPrefab, GameObject.Find("Block").transform.position, Quaternion.Euler(0, 0, 0));
		Do("wait 0.1");
	}

	protected static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	protected static T[] All<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

	protected static string Text(string name) => Get<TextMesh>(name).text;

	protected static bool Shown(string name) => GameObject.Find(name).renderer.enabled;
}
