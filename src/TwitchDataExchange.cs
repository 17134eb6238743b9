/*
 * Two serializable data holders pass state between the game and Twitch voting. FromGame carries
 * voting flags, tags, goals and status text. ToGame carries the voted action plus the tag and vote
 * tallies. Action ids rise with each SendAction, and GetAction hands each id out once by comparing
 * it with a static last-processed id.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class TwitchDataExchangeFromGame : GJSerializableObject
{
	public int alive_random = 0;
	public bool voting_process = false;
	public float vote_time_left = 0;

	public List<string> tags = new List<string>();
	public List<GoalState> goals = new List<GoalState>();

	public bool prefight_voting = false;
	public int prefight_votes_counted = 1;
	public string same_command_equals = string.Empty;
	public bool skills_voting = false;

	public string custom_process_name = string.Empty;
	public string current_process = string.Empty;
    public bool food_warning = false;

	public void SetCurrentProcess(string s)
	{
		current_process = s;
	}

	public float GetGoalProgress()
	{
		// Takes the largest x_pos among completed goals and divides by 100. Completed goals at 30
		// and 70 give 0.7; with no completed goals the result is 0.
		float progress = 0;
		foreach (GoalState gs in goals)
		{
			if (gs.state == GoalState.State.Completed)
			{
				GoalData gd = GameBalance.me.GetData<GoalData>(gs.goal_id);
				if (gd != null && gd.x_pos > progress)
					progress = gd.x_pos;
			}
		}
		return progress / 100f;
	}
}

public class TwitchDataExchangeToGame : GJSerializableObject
{
	public class ActionTransferData : GJSerializableObject
	{
		public int id = 0;
		public string tag;
	}
	/// <summary>
	/// Static, so it is shared by every instance.
	/// </summary>
	protected static int last_processed_action_id = 0;

	public int alive_random = 0;
	public List<string> tags = new List<string>();
	public List<int> votes = new List<int>();

	public ActionTransferData action = new ActionTransferData();

    protected static int last_used_action_id = 0;
	public void SendAction(string tag, List<TwitchVotingVisualizer.VoteStruct> all_votes = null)
	{
		// Pre-increment makes the first id 1, which differs from the initial
		// last_processed_action_id of 0.
		action.id = ++last_used_action_id;
		action.tag = tag;

		tags.Clear();
		votes.Clear();
		// tags and votes stay parallel, so votes[k] counts tags[k]. A null argument leaves both
		// lists empty.
		if (all_votes != null)
		{
			foreach (TwitchVotingVisualizer.VoteStruct vs in all_votes)
			{
				tags.Add(vs.tag);
				votes.Add(vs.votes);
			}
		}

		Debug.Log("Send action: " + tag);

		string twitch_printed_tag = tag;
		// Only the chat text is renamed; action.tag keeps the original "prefight".
		if (twitch_printed_tag == "prefight")
			twitch_printed_tag = "start fight";

		// A socket failure while posting to chat is logged and reported here, so it does not
		// escape SendAction.
		try
		{
			if(TwitchMainScript.CHAT_BOT && TwitchMainScript.me != null) 
				TwitchMainScript.SendToTwitchChat("Vote finished. Result: " + twitch_printed_tag);
		}
		catch (SocketException e)
		{
			Debug.LogError("Exception: " + e);
			TwitchMainScript.OnSocketException();
		}
	}

	public ActionTransferData GetAction()
	{
		// Returns null once the current id has been handed out, so repeated calls return the
		// action only once.
		if (action.id == last_processed_action_id)
			return null;

		last_processed_action_id = action.id;
		return action;
	}
}
