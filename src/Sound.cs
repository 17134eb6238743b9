/*
 * A static sound engine. Load builds a pool of AudioSources once, then loads fixed clips keyed by
 * SoundID, action clips keyed by name, and a voice. Until Load finishes, Play, PlayMusic and
 * ContinueTrainMusic do nothing. One-shot sounds rotate through the pool, action sounds share one
 * extra source, and music requests are filtered for repeats and story phase before going to Music.
 * _cur_music remembers the last requested track.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound
{
	const bool MUSIC_ENABLED = true;
	const bool SOUND_ENABLED = true;

	/// <summary>
	/// Add items here for easier usage
	/// </summary>
	public enum SoundID
	{
		MusicFight = 1,
		MusicTrain = 2,
		MusicIntro = 3,
		Click = 4,
		HitHurt = 5,
		HitBlock = 6,
		HitDodge = 7,
		Knockdown = 8,
		MusicMenu = 9,
		MouseOver = 10,
		SoftClick = 11,
		Glitch = 12,
		Eat = 13,
		GetMoney = 14,
		BubbleAppear = 15,
		BubbleDisappear = 16,
		MusicRussia = 17,
		MusicPrison = 18,
		MusicIsland = 19,
        Fridge = 20,
        Door = 21,
	}

    /// <summary>
    /// Starts at default value 0, which matches no SoundID member, so the first PlayMusic call
    /// always passes the repeat check.
    /// </summary>
    static SoundID _cur_music;

	static GameObject sounds_go;
	static Dictionary<SoundID, AudioSource> sounds = new Dictionary<SoundID, AudioSource>();
	static Dictionary<SoundID, AudioClip> sound_clips = new Dictionary<SoundID, AudioClip>();
	static Dictionary<string, AudioClip> sound_clips_str = new Dictionary<string, AudioClip>();
	static List<GameObject> sound_go = new List<GameObject>();
	static Dictionary<string, VoiceDescription> voices = new Dictionary<string, VoiceDescription>();

	/// <summary>
	/// Pool for one-shot sounds. sounds_list_pos is the index of the next source to reuse and wraps
	/// back to 0.
	/// </summary>
	static List<AudioSource> sounds_list = new List<AudioSource>();
	static int sounds_list_pos = 0;

	public static int MAX_SOUNDS = 15;

    static AudioSource _playing_music = null;
    static AudioSource _playing_music_2 = null;
    /// <summary>
    /// The extra source built after the pool. Only PlayActionSound and StopActionSound drive it.
    /// </summary>
    static AudioSource _looped_sound = null;
    static SoundID _cur_train_mus = SoundID.MusicTrain;

    static bool _loaded = false;
    static bool _inited = false;

    static void InitSoundEngine()
    {
        // Both Load and PlayActionSound call this method, so the flag keeps the pool from being
        // built twice.
        if (_inited) return;

        _inited = true;
        sounds_go = new GameObject("Sound engine");
        // Runs MAX_SOUNDS + 1 times (0..15 when MAX_SOUNDS is 15): the first 15 sources go to the
        // pool and the last becomes the looped source.
        for (int i = 0; i <= MAX_SOUNDS; ++i)
        {
            AudioSource snd = new GameObject("Sound #" + i, typeof(AudioSource)).GetComponent<AudioSource>();
            snd.transform.parent = sounds_go.transform;
            if (i < MAX_SOUNDS)
            {
                sounds_list.Add(snd);
            }
            else
                _looped_sound = snd;
        }
        _looped_sound.gameObject.name = "Sound - looped";
    }

	public static void Load()
	{
        // Must come first, because LoadSound parents its objects under sounds_go.
        InitSoundEngine();

        LoadSound("163401__sfxuser__click", SoundID.Click);
        LoadSound("Hit_Block", SoundID.HitBlock);
        LoadSound("Hit_Hurt", SoundID.HitHurt);
        LoadSound("dodge", SoundID.HitDodge);
        LoadSound("Knockdown", SoundID.Knockdown);
		LoadSound("mouseover", SoundID.MouseOver);
		LoadSound("soft_click", SoundID.SoftClick);
		LoadSound("glitch", SoundID.Glitch);
		LoadSound("eat", SoundID.Eat);
		LoadSound("get_money", SoundID.GetMoney);
		LoadSound("my_actions/bubble_sound_2", SoundID.BubbleAppear);
		LoadSound("my_actions/bubble_sound_1", SoundID.BubbleDisappear);
        LoadSound("melrelio/fridge_open", SoundID.Fridge);
        LoadSound("melrelio/door_open", SoundID.Door);

        LoadVoice("male1");

        // Preloads every action clip whose sound_id is non-empty. Since LoadSoundByName skips
        // names already cached, an id shared by several actions loads once.
        foreach (ActionData ad in GameBalance.me.action_data)
        {
            if (ad.sound_id.Length <= 0) continue;

            LoadSoundByName(ad.sound_id);
        }

        // Set only after all loading, so the play methods stay silent until now.
        _loaded = true;
	}

    static void LoadSoundByName(string name, string path = "Actions/")
    {
        // Skipping cached names also keeps Dictionary.Add below from throwing on a duplicate key.
        if (sound_clips_str.ContainsKey(name)) return;

        // With the default path, a name "swing" resolves to "Sounds/Actions/swing".
        string full_name = "Sounds/" + path + name;
        AudioClip clip = Resources.Load<AudioClip>(full_name);
        if (clip == null)
        {
            Debug.LogError("Error loading sound " + full_name);
            return;
        }
        // A failed load caches nothing, so a later call tries the resource again.
        sound_clips_str.Add(name, clip);
    }

	static void LoadVoice(string nm)
	{
		VoiceDescription vd = Resources.Load<VoiceDescription>("Sounds/Voice/" + nm);
		if (vd == null)
		{
			Debug.LogError("Error loading voice " + nm);
			return;
		}
		// The key is the name passed in, and PlayVoice looks voices up by that same string.
		voices.Add(nm, vd);
	}

	static void LoadSound(string nm, SoundID id)
	{
		// Each fixed clip gets its own child object and AudioSource. Play itself uses the clip
		// from sound_clips through the shared pool instead.
		GameObject go = new GameObject("Sound " + nm);
		go.transform.parent = sounds_go.transform;

		AudioClip clip = Resources.Load<AudioClip>("Sounds/" + nm);
		if (clip == null)
		{
			Debug.LogError("Error loading sound \"" + nm + "\"");
			return;
		}
		AudioSource audio = go.AddComponent<AudioSource>();
		audio.clip = clip;
		// Dictionary.Add throws if the same id is loaded twice.
		sounds.Add(id, audio);
		sound_clips.Add(id, clip);
		sound_go.Add(go);
	}

    public static void PlayActionSound(string sound_id, bool looped = true, float pitch_vary = 0)
    {
        InitSoundEngine();

        if (_looped_sound == null)
        {
            Debug.LogError("Looped sound object is null");
            return;
        }

        Debug.Log("PlayActionSound: " + sound_id);

        // The previous action sound is cut off first, so at most one action sound plays at a time.
        _looped_sound.Stop();
        // Tags that are missing from action data are loaded on first use.
        if (!sound_clips_str.ContainsKey(sound_id))
            LoadSoundByName(sound_id);
        if (!sound_clips_str.ContainsKey(sound_id))
        {
            LoadSoundByName(sound_id);
            Debug.LogError("Sound not found: " + sound_id);
            return;
        }

        _looped_sound.clip = sound_clips_str[sound_id];
        _looped_sound.loop = looped;
        // Pitch is drawn from [1 - pitch_vary, 1 + pitch_vary]. The default 0 gives exactly 1; a
        // value of 0.1 gives 0.9..1.1.
        _looped_sound.pitch = UnityEngine.Random.Range(1 - pitch_vary, 1 + pitch_vary);
        // Sound volume as a percent, without the 0.8 factor that music uses.
        _looped_sound.volume = GameSettings.me.sound_volume/100f;
        _looped_sound.Play();
    }

    public static void StopActionSound()
    {
        _looped_sound.Stop();
    }

    public static void PauseMusic()
    {
        Music.PauseMusic();
    }

    public static void ResumeMusic()
    {
        Music.ResumeMusic();
    }

	public static void PlayMusic(SoundID music_id, bool always_restart = true)
	{
        if (!_loaded) return;

        Debug.Log("<color=blue>PlayMusic</color> " + music_id + ", current = " + _cur_music);
        // Repeat requests return early, so a looping track is not restarted.
        if (_cur_music == music_id)
            return;

        // Fight music is suppressed in the Island phase. _cur_music stays unchanged, so the
        // current track keeps playing.
        if(music_id == SoundID.MusicFight && MainGame.save.story_phase == GameSave.GlobalStoryPhase.Island)
            return;

        Music.PlayMusic(music_id);
        // Recorded even when Music cannot find the id, in which case Music pauses playback
        // instead.
        _cur_music = music_id;
	}

    public static void ContinueTrainMusic()
    {
        if (!_loaded) return;

        Debug.Log("<color=blue>PlayMusic</color>: ContinueTrainMusic");
        if (MainGame.save.story_phase == GameSave.GlobalStoryPhase.Island)
            return;
        Music.ResumeMusic();
        // Music.ResumeMusic replays whatever clip the main source holds. Setting _cur_music to the
        // phase track makes a later PlayMusic of that track count as a repeat.
        _cur_music = GetCurrentTrainMusic();
    }

	public static AudioSource Play(SoundID snd)
	{
        if (!_loaded) return null;

        Debug.Log("<color=blue>PlaySound</color>: " + snd);
        // The indexer throws KeyNotFoundException if the clip for snd failed to load.
        return PlayAudioClip(sound_clips[snd]);
	}

	public static AudioSource PlayVoice(string voice_id, VoiceDescription.VoiceSaying phrase)
	{
		// An unknown voice name returns null without logging.
		if (!voices.ContainsKey(voice_id))
		{
			return null;
		}
		VoiceDescription vd = voices[voice_id];
		switch(phrase)
		{
			case VoiceDescription.VoiceSaying.No: return PlayAudioClip(vd.no, vd.volume);
			case VoiceDescription.VoiceSaying.Yes: return PlayAudioClip(vd.yes, vd.volume);
			// Questions and statements pick one clip at random from their arrays. Yes and no use
			// fixed clips.
			case VoiceDescription.VoiceSaying.Question: return PlayAudioClip(VoiceDescription.GetRandomAudio(ref vd.question), vd.volume);
			case VoiceDescription.VoiceSaying.Statement: return PlayAudioClip(VoiceDescription.GetRandomAudio(ref vd.statement), vd.volume);
		}
		Debug.LogError("Unknown voice phrase: " + phrase);
		return null;
	}

	/// <summary>
	/// Reuses pool sources in round-robin order and returns the one used, or null when not loaded
	/// or the slot is missing.
	/// </summary>
	static AudioSource PlayAudioClip(AudioClip sound, float volume = 1)
	{
        if (!_loaded) return null;
        
        // Returns null when the pool has fewer sources than the current position, for example
        // before InitSoundEngine has run.
        if (sounds_list.Count <= sounds_list_pos) return null;

		AudioSource to_use = sounds_list[sounds_list_pos];
		if (to_use == null)
		{
			Debug.LogError("sound is null");
			return null;
		}
		// Reusing a source cuts off its current sound. With 15 sources, the 16th sound in a row
		// takes over the first source.
		to_use.Stop();
		to_use.clip = sound;
		// The percent setting is multiplied by the per-call factor. For example, sound_volume 80
		// with a voice volume of 1.6 gives 0.8 * 1.6 = 1.28.
		to_use.volume = (GameSettings.me.sound_volume/100f) * volume;
		to_use.Play();
		to_use.loop = false;

		++sounds_list_pos;
		// Wraps around: position 14 becomes 15, which resets to 0.
		if (sounds_list_pos >= MAX_SOUNDS)
			sounds_list_pos = 0;

		return to_use;
	}

	public static void OnVolumeSettingsChanged()
    {
        // Uses the same percent * 0.8 formula as Music, then lets Music update its own two
        // sources.
        if(_playing_music != null)
            _playing_music.volume = (GameSettings.me.music_volume / 100f) * 0.8f;
        if (_playing_music_2 != null)
            _playing_music_2.volume = (GameSettings.me.music_volume / 100f) * 0.8f;

        Music.OnMusicVolumeChanged();
    }

	public static void OnCharAnimation(string anim_name)
	{
		// Maps animation names to hit sounds. get_hit and fall also stir the crowd, with strengths
		// 0.05 and 0.5. Any other name does nothing.
		switch(anim_name)
		{
			case "get_hit":
				Play(SoundID.HitHurt);
				if (SceneRoot.me != null)
				{
					SceneRoot.me.ActivateCrowd(0.05f);
				}
				break;
			case "block":
				Play(SoundID.HitBlock);
				break;
			case "dodge":
				Play(SoundID.HitDodge);
				break;

			case "fall":
				Play(SoundID.Knockdown);
				
				if (SceneRoot.me != null)
				{
					SceneRoot.me.ActivateCrowd(0.5f);
				}
				break;
		}
	}

    static bool IsTrainingMusic(SoundID mus)
    {
        // True only for the four story-phase tracks.
        return mus == SoundID.MusicTrain || mus == SoundID.MusicRussia || mus == SoundID.MusicIsland || mus == SoundID.MusicPrison;
    }

    static SoundID GetCurrentTrainMusic()
    {
        SoundID train_music = SoundID.MusicTrain;
        // Any phase not listed here keeps MusicTrain.
        switch (MainGame.save.story_phase)
        {
            case GameSave.GlobalStoryPhase.Island:
                train_music = SoundID.MusicIsland;
                break;

            case GameSave.GlobalStoryPhase.Normal:
                train_music = SoundID.MusicTrain;
                break;

            case GameSave.GlobalStoryPhase.Prison:
                train_music = SoundID.MusicPrison;
                break;

            case GameSave.GlobalStoryPhase.Russia:
                train_music = SoundID.MusicRussia;
                break;
        }
        return train_music;
    }

    public static void UpdateMainMusic()
    {
        // Goes through PlayMusic, so nothing restarts when the phase track is already current.
        PlayMusic(GetCurrentTrainMusic());
    }
}
