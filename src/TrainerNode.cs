using UnityEngine;

/// <summary>
/// The spot in a zone where the gym trainer stands, and the side he faces there.
/// </summary>
public class TrainerNode : MonoBehaviour
{
	public uScriptAct_CharacterSay.Side side;
}
