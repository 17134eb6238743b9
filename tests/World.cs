using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is one world with static state: it is started once, as the host starts it, and every
/// test runs in it, one at a time, making the objects it needs. The chat bot is on, with a chat
/// server of the tests' own on this machine.
/// </summary>
public class World
{
	public static readonly List<string> errors = new List<string>();
	public static readonly List<string> logs = new List<string>();
	public static StreamReader chat;

	public World()
	{
		Application.logMessageReceived += (text, stack, type) => (type == LogType.Log ? logs : errors).Add(text);
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		TwitchMainScript.CHAT_BOT = true;
		TwitchMainScript.chat_host = IPAddress.Loopback.ToString();
		TwitchMainScript.chat_port = ((IPEndPoint)server.LocalEndpoint).Port;
		new GameObject("Preloader", typeof(Preloader));
		PlayerLoop.Step(0.02f);
		new GameObject("Main Camera", typeof(Camera), typeof(MainGame));
		PlayerLoop.Step(0.02f);
		if (server.Pending()) {
			var client = server.AcceptTcpClient();
			client.ReceiveTimeout = 5000;
			chat = new StreamReader(client.GetStream());
		}
		server.Stop();
	}

	/// <summary>Steps frames of 0.1 s until the given game time has passed.</summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += 0.1f)
			PlayerLoop.Step(0.1f);
	}

	/// <summary>Unloads the scene a test loaded: the scene before it is current again, the player where it stood.</summary>
	public static void Unload(string scene, Vector3 player_pos)
	{
		Object.Destroy(DynamicScene.me.gameObject);
		MainGame.save.cur_scene = scene;
		MainGame.save.ch.char_gfx.transform.position = player_pos;
		PlayerLoop.Step(0.02f);
	}
}

[CollectionDefinition("world")]
public class WorldCollection : ICollectionFixture<World> { }
