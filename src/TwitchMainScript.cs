using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// The chat bot: a connection to the Twitch chat server, which it writes lines to.
/// </summary>
public class TwitchMainScript : MonoBehaviour
{
	/// <summary>
	/// Set by Awake once connected; null while there is no connection.
	/// </summary>
	public static TwitchMainScript me = null;
	public static bool CHAT_BOT = false;

	/// <summary>
	/// The chat server.
	/// </summary>
	public static string chat_host = "localhost";
	public static int chat_port = 6667;

	private TcpClient _client;

	/// <summary>
	/// A failed connection is logged, and me stays null.
	/// </summary>
	public void Awake()
	{
		try
		{
			_client = new TcpClient(chat_host, chat_port);
			me = this;
		}
		catch (SocketException e)
		{
			Debug.LogError("Twitch chat: no connection to " + chat_host + ":" + chat_port + ": " + e.Message);
		}
	}

	public void OnDestroy()
	{
		if (_client != null)
			_client.Close();
		if (me == this)
			me = null;
	}

	/// <summary>
	/// Writes the line to the chat. A failure of the connection throws SocketException.
	/// </summary>
	public static void SendToTwitchChat(string text)
	{
		byte[] line = Encoding.UTF8.GetBytes(text + "\r\n");
		try
		{
			NetworkStream stream = me._client.GetStream();
			stream.Write(line, 0, line.Length);
			stream.Flush();
		}
		catch (IOException e)
		{
			throw e.InnerException as SocketException ?? new SocketException((int)SocketError.NotConnected);
		}
		catch (InvalidOperationException)
		{
			throw new SocketException((int)SocketError.NotConnected);
		}
	}

	/// <summary>
	/// Closes and drops the connection.
	/// </summary>
	public static void OnSocketException()
	{
		if (me == null)
			return;
		me._client.Close();
		me = null;
	}
}
