using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One phase of an animation: its frames, and the sprite of the alternative layer.
/// </summary>
[Serializable]
public class AnimPhaseVisData
{
	/// <summary>
	/// A frame's sprite and its offset in pixels.
	/// </summary>
	[Serializable]
	public class Frame
	{
		public Sprite sprite;
		public float x;
		public float y;
	}

	public Sprite alt_anim;
	public List<Frame> frames = new List<Frame>();
}
