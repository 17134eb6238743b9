/*
 * Shows a hashtag label prefixed with "#" and keeps the bare tag in htag.
 */
using UnityEngine;

public class TwitchGUITag : TwitchHashTag
{
	public void SetVis(bool vis)
	{
		GetComponent<UILabel>().enabled = vis;
	}

	public void SetTag(string s)
	{
		GetComponent<UILabel>().text = "#" + s;
		htag = s;
	}
}
