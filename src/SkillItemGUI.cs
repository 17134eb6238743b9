/*
 * A MonoBehaviour subclass whose body is empty, declaring no fields or methods.
 */
using UnityEngine;

public class SkillItemGUI : MonoBehaviour
{
}
