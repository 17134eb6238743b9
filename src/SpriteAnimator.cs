using UnityEngine;

/// <summary>
/// Plays the frames of an animation phase, looping, by game time.
/// </summary>
public class SpriteAnimator
{
	/// <summary>
	/// Seconds each frame is shown.
	/// </summary>
	private const float FRAME_TIME = 0.1f;

	public AnimPhaseVisData anim_phase;
	public int cur_frame;

	private bool _playing;
	private float _frame_time;

	/// <summary>
	/// Plays anim_phase from its first frame.
	/// </summary>
	public void Start()
	{
		cur_frame = 0;
		_frame_time = 0;
		_playing = true;
	}

	/// <summary>
	/// Keeps the current frame.
	/// </summary>
	public void Stop()
	{
		_playing = false;
	}

	public void Update()
	{
		if (!_playing || anim_phase == null || anim_phase.frames.Count == 0)
			return;

		_frame_time += Time.deltaTime;
		while (_frame_time >= FRAME_TIME)
		{
			_frame_time -= FRAME_TIME;
			cur_frame = (cur_frame + 1) % anim_phase.frames.Count;
		}
	}
}
