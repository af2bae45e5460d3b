using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts scenes as the program joins them and reads what they did.</summary>
public static class Play
{
	/// <summary>A new world at scene n, with the game type the menu would have stored.</summary>
	public static void Scene(int n, int gameType = 0, int seed = 1)
	{
		Scenes.Register();
		EngineHost.Reset(seed);
		PlayerPrefs.SetInt("GameType", gameType);
		EngineHost.LoadScene(n);
	}

	public static bool Logged(string text) { return EngineHost.log.Any(l => l.Contains(text)); }

	public static void Tap(string nameOrTag)
	{
		Vector3 p = EngineHost.ScreenPointOf(EngineHost.FindNamed(nameOrTag));
		EngineHost.Tap(p.x, p.y);
	}

	/// <summary>The round's MissionController and ScorerManager, on the object tagged "MissionController".</summary>
	public static MissionController Controller { get { return Find<MissionController>("MissionController"); } }
	public static ScorerManager Scorer { get { return Find<ScorerManager>("MissionController"); } }

	public static T Find<T>(string tag) where T : Component
	{
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}
}
