using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A character's figure in the scene: it stands on the scene's nodes, walks, faces a side, speaks
/// in bubbles and does the actions of the zones it walks to.
/// </summary>
public class CharacterGfx : MonoBehaviour
{
	/// <summary>
	/// Walking speed in world units per second of game time.
	/// </summary>
	private const float WALK_SPEED = 150f;
	private const float BUBBLE_X = 40f;
	private const float BUBBLE_Y = 120f;

	/// <summary>
	/// The action being done, null when none. CharacterBase.StopCurrentActivity clears it.
	/// </summary>
	public ActionData current_action = null;

	private string _zone_name;
	private bool _walking;
	private Vector3 _target;
	private GJCommons.VoidDelegate _update_delegate;
	private List<KeyValuePair<GJCommons.VoidDelegate, bool>> _on_came_to_last_point = new List<KeyValuePair<GJCommons.VoidDelegate, bool>>();
	private SpeechBubbleGUI _bubble;

	/// <summary>
	/// Makes the character's object with a sprite child showing the preset's sprite.
	/// </summary>
	public static CharacterGfx Create(string preset)
	{
		CharacterGfx gfx = new GameObject(preset, typeof(CharacterGfx)).GetComponent<CharacterGfx>();
		GameObject rnd = new GameObject("sprite", typeof(SpriteRenderer));
		rnd.transform.parent = gfx.transform;
		rnd.transform.localPosition = Vector3.zero;
		rnd.GetComponent<SpriteRenderer>().sprite = EasySpritesCollection.GetSprite(preset);
		return gfx;
	}

	/// <summary>
	/// Places the character at the current scene's node of that name (an object below the scene),
	/// if there is one.
	/// </summary>
	public void SetCurrentTreeNode(string node_name)
	{
		if (DynamicScene.me == null)
			return;

		foreach (Transform t in DynamicScene.me.GetComponentsInChildren<Transform>(true))
		{
			if (t.name != node_name)
				continue;
			transform.position = t.position;
			return;
		}
	}

	/// <summary>
	/// cb is called on every Update of the character.
	/// </summary>
	public void SetUpdateDelegate(GJCommons.VoidDelegate cb)
	{
		_update_delegate = cb;
	}

	/// <summary>
	/// The figure has no half-standing pose to leave: its sprite is one placeholder.
	/// </summary>
	public void CancelHalfStanding()
	{
	}

	/// <summary>
	/// Walks in x and y (z, the depth, is kept) at WALK_SPEED; on arrival the callbacks added with
	/// AddCallback_OnCameToLastPoint are fired. The once callbacks of a walk it replaces are dropped.
	/// </summary>
	public void WalkTo(Vector3 pos)
	{
		_on_came_to_last_point.RemoveAll(c => c.Value);
		_target = pos;
		_walking = true;
		_zone_name = null;
	}

	/// <summary>
	/// A callback added with once is removed when it has fired; the others fire on every arrival.
	/// </summary>
	public void AddCallback_OnCameToLastPoint(GJCommons.VoidDelegate cb, bool once)
	{
		_on_came_to_last_point.Add(new KeyValuePair<GJCommons.VoidDelegate, bool>(cb, once));
	}

	public bool IsWalking()
	{
		return _walking;
	}

	/// <summary>
	/// Stops where the character is. The once callbacks belong to the walk and are dropped unfired.
	/// </summary>
	public void CancelWalking()
	{
		_walking = false;
		_on_came_to_last_point.RemoveAll(c => c.Value);
	}

	/// <summary>
	/// Left and Right turn the figure (its art faces right); Front keeps the mirroring.
	/// </summary>
	public void SetCharRotation(uScriptAct_CharacterSay.Side side)
	{
		if (side != uScriptAct_CharacterSay.Side.Front)
			SetMirror(side == uScriptAct_CharacterSay.Side.Left);
	}

	public void SetMirror(bool mirror)
	{
		Vector3 s = transform.localScale;
		s.x = Mathf.Abs(s.x) * (mirror ? -1 : 1);
		transform.localScale = s;
	}

	/// <summary>
	/// Shows a bubble with the text over the character, on the side given, under the UI root. It
	/// replaces the character's previous bubble.
	/// </summary>
	public void ShowSpeechBubble(string text, SpeechBubbleGUI.Type type, bool force_mirror_x, bool force_mirror_y, uScriptAct_CharacterSay.Side side)
	{
		if (_bubble != null)
			Destroy(_bubble.gameObject);

		_bubble = new GameObject("speech bubble", typeof(SpeechBubbleGUI)).GetComponent<SpeechBubbleGUI>();
		_bubble.text = text;
		_bubble.type = type;
		_bubble.transform.parent = MainGame.me.ui_root.transform;

		float x = side == uScriptAct_CharacterSay.Side.Left ? -BUBBLE_X : side == uScriptAct_CharacterSay.Side.Right ? BUBBLE_X : 0;
		_bubble.transform.position = transform.position + new Vector3(x, BUBBLE_Y, 0);
		_bubble.transform.localScale = new Vector3(force_mirror_x ? -1 : 1, force_mirror_y ? -1 : 1, 1);
	}

	/// <summary>
	/// Walks to the zone and, on arrival, starts its first linked action that the player can do (not
	/// an inventory action, or one whose item is in the inventory) and the action's sound.
	/// With instant the character is put in the zone at once.
	/// </summary>
	public void DoAction(string zone_name, bool instant)
	{
		SceneZoneGfx zone = SceneRoot.me == null ? null : SceneRoot.me.GetZoneByName(zone_name);
		if (zone == null)
		{
			Debug.LogError("Zone not found: " + zone_name);
			return;
		}

		if (instant)
			transform.position = new Vector3(zone.transform.position.x, zone.transform.position.y, transform.position.z);

		WalkTo(zone.transform.position);
		AddCallback_OnCameToLastPoint(delegate
		{
			_zone_name = zone_name;
			if (zone.linked_scene_state == null)
				return;

			current_action = zone.linked_scene_state.linked_action.Find(a => !a.is_inventory_action || MainGame.save.ch.ActionInventoryCheck(a.id));
			if (current_action == null)
				return;
			if (!string.IsNullOrEmpty(current_action.sound_id))
				Sound.PlayActionSound(current_action.sound_id);
		}, true);
	}

	public bool IsActionInProgress()
	{
		return current_action != null;
	}

	/// <summary>
	/// True when the character stands in the zone it last walked to.
	/// </summary>
	public bool IsAlreadyInZone(string zone_name)
	{
		return !_walking && _zone_name == zone_name;
	}

	public void DestroyMe()
	{
		if (_bubble != null)
			Destroy(_bubble.gameObject);
		Destroy(gameObject);
	}

	public void Update()
	{
		if (_walking)
		{
			Vector3 p = transform.position;
			Vector3 to = new Vector3(_target.x, _target.y, p.z);
			float dist = Vector3.Distance(p, to);
			float step = WALK_SPEED * Time.deltaTime;

			if (step < dist)
			{
				transform.position = p + (to - p) * (step / dist);
			}
			else
			{
				transform.position = to;
				_walking = false;

				// Once callbacks are dropped before firing, so those added while firing stay for the
				// next walk.
				var to_fire = _on_came_to_last_point.ToArray();
				_on_came_to_last_point.RemoveAll(c => c.Value);
				foreach (var c in to_fire)
					c.Key();
			}
		}

		if (_update_delegate != null)
			_update_delegate();
	}
}
