/*
 * Sets a trigger or integer parameter on the Animator of a scene object found by name. Before
 * that, it hooks the object's AnimationBackEvent so an animation callback raises this node's Event
 * output. The hook is installed before the Animator check, so it stays in place even when the
 * parameter cannot be set.
 */
using UnityEngine;
using System;

#pragma warning disable 0108

[FriendlyNameAttribute("Anim control", "")]
[NodePath("Actions/VHS Story/")]
[NodeAuthor("CyreVex", "http://www.studio.example")]
[NodeCopyright("Copyright 2015 by CyreVex")]
[NodeToolTip("")]

/// <summary>
/// Sets integer value in animation controller
/// </summary>
public class uScriptAct_AnimationController : uScriptLogic
{
	public enum SetWhat
	{
		Trigger,
		Int
	}

	[FriendlyNameAttribute("Event")]
	public event uScript_GameObject.uScriptEventHandler Event;

	public bool Out { get { return true; } }

	public void In([FriendlyNameAttribute("GameObj", "GameObject name")] string go_name, 
	               [DefaultValue(SetWhat.Trigger), FriendlyNameAttribute("what", "")] SetWhat what,
	               [FriendlyNameAttribute("Param", "Param name")] string param_name, 
	               [SocketState(false, false)] [FriendlyNameAttribute("Value", "")] int value)
	{
		Debug.Log("Animation control: " + go_name + " , set " + param_name);

		GameObject go = GameObject.Find(go_name);
		if( go == null )
		{
			Debug.LogError("Game object '" + go_name + "' not found.");
			return;
		}

		// Adds the component on first use, so later calls on the same object reuse that one
		// instance.
		AnimationBackEvent abe = go.GetComponent<AnimationBackEvent>();
		if( abe == null )
			abe = go.AddComponent<AnimationBackEvent>();

		// Assigned with =, so this handler takes the place of any handler an earlier node left on
		// the same object.
		abe.animation_event = delegate ()
		{
			if( Event != null )
				Event(this, new EventArgs() );
		};

	
		Animator anim = go.GetComponent<Animator>();
        if (anim == null)
        {
            Debug.LogError("Animator for object " + go_name + " not found");
            return;
        }

        // value is read only in the Int case; a trigger ignores it.
        switch (what)
        {
            case SetWhat.Trigger:
                anim.SetTrigger(param_name);
                break;
            case SetWhat.Int:
                anim.SetInteger(param_name, value);
                break;
        }
    }
}
