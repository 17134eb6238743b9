/*
 * Drives an Animator's integer parameters by weighted random rolls and lets instances pause and
 * resume one another. Start finds the Animator, stores its speed and registers the instance under
 * its GameObject name. Update rolls the parameters on the first frame when roll_on_awake is set,
 * then once per accumulated second, skipping single_roll parameters after that first frame. Pause
 * zeroes and disables the Animator; Resume restores the stored speed and is reached from a child
 * through ResumeParent or from any instance through ResumeByName.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class GJAnim : MonoBehaviour
{
	[Serializable]
	public class RollParameterDescription
	{
		public string param_name; // name of animation param
		public bool single_roll;
		/// <summary>
		/// Parallel to values: weights[i] is the chance weight of values[i], so values needs at
		/// least as many entries.
		/// </summary>
		public List<float> weights = new List<float>();
		public List<int> values = new List<int>();
	}

	public List<RollParameterDescription> roll_params = new List<RollParameterDescription>();

	[Serializable]
	public class EventDescription
	{
		public EventType evnt = EventType.None;
		public string action_name;
		public string param_1;
	}

	public enum EventType
	{
		None,
		ResetInt
	}

	public List<EventDescription> events = new List<EventDescription>();

	public bool roll_on_awake = true;

	private Animator _animator;
	private float _anim_speed;
	private float _paused_time = 0f;

	private float _update_time_counter;
	private bool _awaken = false;

	/// <summary>
	/// Registry by GameObject name for ResumeByName. The first instance with a given name is kept until it is destroyed.
	/// </summary>
	private static Dictionary<string, GJAnim> _gj_anims = new Dictionary<string, GJAnim>();

	public void Start()
	{
		_animator = GJStatic.FindAnimator (gameObject);

		if (_animator == null)
		{
			Debug.LogError("GJAnim: Animator is null", this);
			return;
		}


		_anim_speed = _animator.speed;

		// Keeps the first instance per name; a later one replaces it only once the stored object
		// is destroyed.
		if (!_gj_anims.ContainsKey(name) || _gj_anims[name] == null)
			_gj_anims[name] = this;
	}

	public void Awake()
	{
	}

	public void Pause()
	{
		 Debug.Log (Time.realtimeSinceStartup + " <color=red>Pausing</color> " + name);

		_animator.speed = 0;
		_animator.enabled = false;

	}

	protected void Resume(GJAnim from = null)
	{
		 Debug.Log (Time.realtimeSinceStartup + " <color=green>Resuming</color> " + name + " (event from " + ((from == null) ? "???" : from.name) + ")");

		_animator.speed = _anim_speed;
		_animator.enabled = true;
	}

	public void OnBecameVisible()
	{
		// Visibility may arrive before Start, so Start runs here to find the Animator; speed is
		// not restored, so a paused Animator stays at speed 0.
		if (_animator == null)
			Start();

		_animator.enabled = true;
	}

	public void OnBecameInvisible()
	{
	}

	public void ResumeParent()
	{
		var t = transform;

		while (true)
		{
			// The search begins at the parent, so a GJAnim on this object is never resumed.
			t = t.parent;

			if (t == null)
			{
				Debug.LogWarning("No GJAnim found in parents!");
				return;
			}

			var ga = t.gameObject.GetComponent<GJAnim>();
			if (ga != null)
			{
				ga.Resume(this);	return;
			}
		}
	}

	public void Update()
	{			
		if (!_awaken)
		{
			if (roll_on_awake)
				OnEverySecond();

			_awaken = true;

			return;
		}

		_update_time_counter += Time.deltaTime;

		if (_update_time_counter >= 1f)
		{
			// Subtracting keeps the remainder, e.g. 1.3 becomes 0.3; at most one roll happens per
			// frame even after a long frame.
			_update_time_counter--;
			OnEverySecond();
		}
	}

	private void OnEverySecond()
	{
		if (_animator == null)
			return;

		foreach (var param_desc in roll_params)
		{
			if (_awaken && param_desc.single_roll)
				continue;

			// Cumulative pick: weights 1 and 3 sum to 4, a roll of 2.5 passes index 0 (sum 1) and
			// stops at index 1 (sum 4). Empty weights set nothing.
			float sum = param_desc.weights.Sum();
			float roll = UnityEngine.Random.Range(0, sum);
			sum = 0;

			for (int i = 0; i < param_desc.weights.Count; i++)
			{
				sum += param_desc.weights [i];

				if (roll <= sum)
				{
					_animator.SetInteger(param_desc.param_name, param_desc.values [i]);
					break;
				}
			}
		}
	}

	public void ResumeByName(string game_object_name)
	{
		if (!_gj_anims.ContainsKey(game_object_name))
		{
			Debug.LogError("GJAnim \"" + game_object_name + "\" not found.");
			return;
		}

		_gj_anims[game_object_name].Resume(this);
	}

	public void ResetIntParameter(string parameter_name)
	{
		if (_animator == null)
			return;

		// Sets the parameter to 0.
		_animator.SetInteger(parameter_name, 0);
	}
}
