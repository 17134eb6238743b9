using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The indicators of the player's resources.
/// </summary>
public class HUD : MonoBehaviour
{
	/// <summary>
	/// An indicator: the point a dropped resource flies to, the sprite it flies as, and the label
	/// showing the player's amount.
	/// </summary>
	[Serializable]
	public class GameDropDescription
	{
		public string res_type;
		public GameObject fly_point;
		public string sprite_name;
		public UILabel label;
	}

	public List<GameDropDescription> drop_descriptions = new List<GameDropDescription>();

	/// <summary>
	/// The indicator of the resource type; null when no indicator with a fly point has it.
	/// </summary>
	public GameDropDescription GetGameDropDescription(string res_type)
	{
		foreach (GameDropDescription d in drop_descriptions)
		{
			if (d.res_type == res_type && d.fly_point != null)
				return d;
		}
		return null;
	}

	/// <summary>
	/// Each label shows the player's amount of its resource, rounded.
	/// </summary>
	public void Redraw()
	{
		foreach (GameDropDescription d in drop_descriptions)
		{
			if (d.label != null)
				d.label.text = Mathf.RoundToInt(MainGame.save.ch.char_res.Get(d.res_type)).ToString();
		}
	}
}
