using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one world with static state: it is started once, as the host starts it, and every
/// test runs in it, one at a time, making the objects it needs.
/// </summary>
public class World
{
	public static readonly List<string> errors = new List<string>();
	public static readonly List<string> logs = new List<string>();

	public World()
	{
		Application.logMessageReceived += (text, stack, type) => (type == LogType.Log ? logs : errors).Add(text);
		new GameObject("Preloader", typeof(Preloader));
		PlayerLoop.Step(0.02f);
		new GameObject("Main Camera", typeof(Camera), typeof(MainGame));
		PlayerLoop.Step(0.02f);
	}

	/// <summary>Steps frames of 0.1 s until the given game time has passed.</summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += 0.1f)
			PlayerLoop.Step(0.1f);
	}
}

[CollectionDefinition("world")]
public class WorldCollection : ICollectionFixture<World> { }
