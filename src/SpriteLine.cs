/*
 * MonoBehaviour subclass with an empty body and no members of its own.
 */
using UnityEngine;

public class SpriteLine : MonoBehaviour
{
}
