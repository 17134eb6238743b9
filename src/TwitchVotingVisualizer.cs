using UnityEngine;

public class TwitchVotingVisualizer : MonoBehaviour
{
	/// <summary>
	/// A tag and the votes it got.
	/// </summary>
	public struct VoteStruct
	{
		public string tag;
		public int votes;
	}
}
