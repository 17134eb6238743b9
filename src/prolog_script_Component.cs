/*
 * A MonoBehaviour subclass with an empty body and no declared members.
 */
using UnityEngine;

public class prolog_script_Component : MonoBehaviour
{
}
