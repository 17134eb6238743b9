/*
 * Plays frame animations on a child sprite and serves as the clickable object of a scene zone.
 * Each Update copies the current phase frame and its offset into the renderer, and a blink mode
 * toggles the highlight every frame until a duration passes. Hovering highlights the object and
 * clicking sends the character to do the zone's action, both gated by CanInteract, which checks
 * input and game state, the zone link and whether any linked action is usable. Start must run
 * before LinkToAnimationData or SwitchAnimationPhase, since both use the renderer it finds.
 */
using UnityEngine;
using System;


public class GameAnimationGfx : MonoBehaviour
{
	protected AnimCollectionVisData anim;
	protected SpriteAnimator animator = new SpriteAnimator();
	protected SpriteRenderer rnd;
	protected SpriteRenderer rnd_alt;

	[NonSerialized]
	public SceneZoneGfx zone_link_back;

	public static GameAnimationGfx highlighted_obj = null;

	public void LinkToAnimationData(AnimCollectionVisData anim)
	{
		this.anim = anim;
		rnd.sprite = this.anim.default_sprite;
	}

	public void SetRndAlt(SpriteRenderer r)
	{
		rnd_alt = r;
	}

	public void Start()
	{
		rnd = GetComponentInChildren<SpriteRenderer>();
	}

	public void SwitchAnimationPhase(AnimPhaseVisData phase)
	{
		animator.anim_phase = phase;

		// A null phase stops playback and shows the default sprite.
		if (phase == null)
		{
			animator.Stop();
			rnd.sprite = anim.default_sprite;
			return;
		}

		// The alt sprite is replaced only when the phase has one, but the alt layer is hidden on
		// every switch until SetAltLayerVisibility shows it.
		if (rnd_alt != null)
		{
			if (phase.alt_anim != null)
			{
				rnd_alt.sprite = phase.alt_anim;
			}

			rnd_alt.gameObject.SetActive(false);
		}

		animator.Start();
	}

	public void StopAnimation()
	{
		animator.Stop();
	}

	public Vector2 center { get { return rnd.sprite.rect.center; } }

	public bool is_interactive
	{
		get
		{
			return true;
		}
	}

	private const float BLINK_DURATION = 1f;
	private GJCommons.VoidDelegate _on_end_blinking;
	private bool _blinking;
	private float _blink_start_time;
	private bool _blink_is_on;
	private float _blink_duration;

	public void Update()
	{
		if (rnd == null || animator == null)
			return;

		if (animator.anim_phase != null)
		{
			animator.Update();
			// cur_frame has just been advanced by animator.Update and indexes this phase's frames.
			var current_frame = animator.anim_phase.frames[animator.cur_frame];
			rnd.sprite = current_frame.sprite;

			float side = (rnd.transform.localScale.x > 0) ? 1 : -1;

			// Offsets are doubled and x follows the facing, e.g. frame x=3 with a negative scale
			// gives local x=-6.
			rnd.transform.localPosition = new Vector3(current_frame.x * side * 2, current_frame.y * 2, 0);
		}


		if (_blinking)
		{
			float d = Time.fixedTime - _blink_start_time;

			// The highlight flips every frame, so the blink rate follows the frame rate; after the
			// duration it ends off and the callback runs.
			SetHighlight(_blink_is_on);

			_blink_is_on = !_blink_is_on;

			if (d > _blink_duration)
			{
				_blinking = false;
				SetHighlight(false);

				if (_on_end_blinking != null)
					_on_end_blinking();
			}
		}
	}

	private bool CanInteract()
	{
		// Global gates come first, then the zone link and its state.
		if (UICamera.isOverUI || !MainGame.interaction_enabled || SpeechBubbleMultiAnswer.visible)
			return false;

		if (MainGame.save.ch.char_gfx == null)
		{
			Debug.LogError("MainGame.save.ch.char_gfx is null");
			return false;
		}

		if ( MainGame.save.ch.char_gfx.IsActionInProgress() && !MainGame.save.ch.CanCancelAction() )
			return false;

		if (zone_link_back == null)
			return false;

		if (MainGame.single_interaction_zone != null && MainGame.single_interaction_zone != zone_link_back.zone_name)
			return false;

		if (!MainGame.is_running || MainGame.paused || GameScript.IsAnyScriptRunning() || SpeechBubbleMultiAnswer.visible)
			return false;

		if (zone_link_back.linked_scene_state == null)
			return false;

		if (!zone_link_back.zone_enabled)
			return false;

		// Idle zones count as interactive without actions; OnMouseEnter still does not highlight
		// them.
		if (zone_link_back.is_idle_zone)
			return true;

		if (zone_link_back.linked_scene_state.linked_action.Count == 0)
			return false;

		// True on the first non-inventory action or the first inventory action whose check passes;
		// false if every inventory check fails.
		foreach (ActionData ad in zone_link_back.linked_scene_state.linked_action)
		{
			if (ad.is_inventory_action)
			{
				if (MainGame.save.ch.ActionInventoryCheck(ad.id))
					return true;
			}
			else
			{
				return true;
			}
		}

		return false;
	}


	public void SetHighlight(bool highlighted)
	{
		// Highlighted objects go to layer 10 and the highlight plane is set 0.01 below this
		// object's z.
		NGUITools.SetLayer(gameObject, highlighted ? 10 : 0);
		if (highlighted)
			MainGame.me.highlight_plane.transform.position = new Vector3(0, 0, this.gameObject.transform.position.z - 0.01f);

		if (zone_link_back != null && zone_link_back.zone_name_go != null)
			zone_link_back.zone_name_go.SetVisible(highlighted);
	}

	public void OnMouseEnter()
	{
		if (!CanInteract())
			return;

		highlighted_obj = this;
		
		if (!zone_link_back.is_idle_zone)
		SetHighlight(true);
	}

	public void OnMouseExit()
	{
		if (highlighted_obj == this)
			highlighted_obj = null;

		SetHighlight(false);
	}

	public void BlinkWithHilight(GJCommons.VoidDelegate on_end = null, float duration = BLINK_DURATION)
	{
		_on_end_blinking = on_end;
		_blinking = true;
		_blink_start_time = Time.fixedTime;
		_blink_duration = duration;
	}

	public void OnMouseDown()
	{		
		if (!CanInteract())
			return;

		// The highlight is cleared before the action starts.
		OnMouseExit();
		Sound.Play(Sound.SoundID.Click);

		// A running action is cancelled; if the character is already in the clicked zone, the
		// click only stops it.
		if ( MainGame.save.ch.char_gfx.IsActionInProgress() )
		{
			if (!MainGame.save.ch.CanCancelAction())
				return;

			TwitchGameEngine.CancelAnyVoting();

			var already_there = MainGame.save.ch.char_gfx.IsAlreadyInZone(zone_link_back.zone_name);
			
			MainGame.save.ch.StopCurrentActivity();
			
			if (already_there)
				return;
		}

		// Both paths reach here with the current activity stopped and walking cancelled before the
		// new action.
		MainGame.save.ch.StopCurrentActivity();		
		MainGame.save.ch.char_gfx.CancelWalking();
		MainGame.save.ch.char_gfx.DoAction(zone_link_back.zone_name, false);
		TwitchGameEngine.CancelAnyVoting();		
		// Marks the clicked world point.
		DestinationPoint.Create(Camera.main.ScreenToWorldPoint(Input.mousePosition));
	}

	public void OnMouseUp()
	{
		OnMouseExit();
	}

	public void SetAltLayerVisibility(bool vis)
	{
		if (rnd_alt == null)
			return;

		rnd_alt.gameObject.SetActive(vis);
	}
}
