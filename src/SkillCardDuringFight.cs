/*
 * A MonoBehaviour subclass with an empty body: it declares no members.
 */
using UnityEngine;

public class SkillCardDuringFight : MonoBehaviour
{
}
