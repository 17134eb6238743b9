/*
 * Creates one gym trainer character, keeps it in a static slot and keeps its depth ordered against
 * the player every frame. Create builds the graphics, adds a child box collider on layer 17,
 * rescans the pathfinding graph after the collider exists, and hooks Update into the graphics'
 * update delegate. The public static methods do nothing unless an instance exists, and
 * OnStoppedTraining and GoNearZone also require the current scene to be "gym". GoNearZone walks
 * the trainer to a zone's TrainerNode, then turns it and shows a random phrase on arrival.
 * DestroyMe releases the graphics and clears the slot so later static calls return early.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class CharacterGymTrainer
{
    public CharacterGfx gfx;

	private const int TOTAL_PHRASES = 5;

    private static CharacterGymTrainer _me = null;

    public static CharacterGymTrainer Create()
    {
        CharacterGymTrainer me = new CharacterGymTrainer();

        me.gfx = CharacterGfx.Create("hero/hero_red");
		// The static slot is overwritten by each Create call.
		_me = me;

		me.gfx.SetCurrentTreeNode("def_tr");
	
		GameObject character_collider = new GameObject("char collider");
		character_collider.transform.parent = me.gfx.gameObject.transform;
		character_collider.transform.localScale = Vector3.one;
		character_collider.transform.localPosition = Vector3.zero;
		BoxCollider2D c = character_collider.AddComponent<BoxCollider2D>();
		c.size = new Vector2(76f, 50f);
		c.center = new Vector2(0f, 18f);
		character_collider.layer = 17;
		
		MonoBehaviour.FindObjectOfType<AstarPath>().Scan ();
		
		me.gfx.SetUpdateDelegate(me.Update);

        return me;
    }

	void Update()
	{
		if (MainGame.save.ch.char_gfx == null || gfx == null)
		return;

		if (gfx.transform == null || MainGame.save.ch.char_gfx.transform == null )
			return;

		var player_pos = MainGame.save.ch.char_gfx.transform.position;
		var gfx_pos = gfx.transform.position;


		// Player higher on y but not behind on z: the trainer's z goes 0.01 below the player's,
		// e.g. player y=5 z=3, trainer y=2 z=3 gives trainer z=2.99.
		if ( player_pos.y > gfx_pos.y && player_pos.z <= gfx_pos.z ) {
			gfx.transform.position = new Vector3(gfx_pos.x, gfx_pos.y, player_pos.z - 0.01f);
		}

		// Mirror case: player lower on y but not in front on z puts the trainer 0.01 above the
		// player's z, e.g. player z=3 gives 3.01.
		if ( player_pos.y < gfx_pos.y && player_pos.z >= gfx_pos.z ) {
			gfx.transform.position = new Vector3(gfx_pos.x, gfx_pos.y, player_pos.z + 0.01f);
		}
	}

	public static void OnStoppedTraining()
	{
		if (_me == null || MainGame.save.cur_scene != "gym")
			return;

		_me.gfx.CancelHalfStanding();
	}
	
	public static void GoNearZone(string zone_name)
	{
		if (_me == null || MainGame.save.cur_scene != "gym")
			return;

		var zone = SceneRoot.me.GetZoneByName(zone_name);

		var trainer_node = zone.GetComponentInChildren<TrainerNode>();
		if (trainer_node == null)
			return;

		_me.gfx.WalkTo(trainer_node.transform.position);
			
		// Runs once the trainer reaches the last point of the path, so the node position is
		// already reached when the rescan and bubble happen.
		_me.gfx.AddCallback_OnCameToLastPoint(
			delegate
			{
				// A Front node leaves the current rotation unchanged.
				if (trainer_node.side != uScriptAct_CharacterSay.Side.Front)
					_me.gfx.SetCharRotation(trainer_node.side);

				// Rescan because the trainer's collider has moved with it.
				MonoBehaviour.FindObjectOfType<AstarPath>().Scan ();
				// The roll picks the phrase key suffix, e.g. roll 3 looks up "roy_train_3".
				int roll = NGUITools.RandomRange(1, TOTAL_PHRASES);
                _me.gfx.ShowSpeechBubble(GJL.L("roy_train_" + roll), SpeechBubbleGUI.Type.Speak, false, false, trainer_node.side);
			}, true);
	}

	public static void DestroyMe()
	{
		if (_me == null)
			return;

		_me.gfx.DestroyMe();
		// Nulling gfx makes Update's guard return if the delegate is still called.
		_me.gfx = null;

		_me = null;
	}
}
