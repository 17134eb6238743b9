using UnityEngine;

public static class GJStatic {
	/// <summary>
	/// The Animator on the object, else the first one below it (inactive children included); null
	/// when there is none.
	/// </summary>
	public static Animator FindAnimator(GameObject go) {
		if (go == null) {
			return null;
		}
		var animators = go.GetComponentsInChildren<Animator>(true);
		return animators.Length > 0 ? animators[0] : null;
	}
}
