using UnityEngine;

/// <summary>
/// Calls back when the object's animation raises its event (the animation event names
/// OnAnimationEvent, which reaches this by SendMessage).
/// </summary>
public class AnimationBackEvent : MonoBehaviour
{
	public GJCommons.VoidDelegate animation_event;

	public void OnAnimationEvent()
	{
		if (animation_event != null)
			animation_event();
	}
}
