/*
 * Checks the Sound facade: Music's main and fight sources, a fixed pool of one-shot sources, the
 * looped action source, voices and cutscene sounds. Volume assertions are the settings percentage
 * times a per-kind factor, for example 0.8 for music. Tests that change music call Restore in
 * finally so later tests start from full volumes, the Normal phase and the same main track.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ID = Sound.SoundID;
using Say = VoiceDescription.VoiceSaying;

[Collection("world")]
public class SoundTests
{
	static AudioSource Main { get { return Music.me.music_main; } }
	static AudioSource Fight { get { return Music.me.music_fight; } }

	/// <summary>One turn of the pool: the fifteen one-shot sources in the order they are used.</summary>
	static List<AudioSource> Pool()
	{
		// Each Play takes the next source in turn, so MAX_SOUNDS plays use every source once; the
		// next sound goes to pool[0] again.
		return Enumerable.Range(0, Sound.MAX_SOUNDS).Select(_ => Sound.Play(ID.Click)).ToList();
	}

	/// <summary>Settings back to 100, the Normal phase, and the train track current on music_main.</summary>
	static void Restore()
	{
		GameSettings.me.music_volume = GameSettings.me.sound_volume = 100;
		MainGame.save.story_phase = GameSave.GlobalStoryPhase.Normal;
		Sound.PlayMusic(ID.MusicIntro);
		Sound.UpdateMainMusic();
	}

	[Fact]
	public void Sound_effects_play_on_the_pool_and_stir_the_crowd()
	{
		// Sets the private _loaded flag by reflection: while it is false, Play returns null.
		// finally sets it back.
		var loaded = typeof(Sound).GetField("_loaded", BindingFlags.NonPublic | BindingFlags.Static);
		loaded.SetValue(null, false);
		try { Assert.Null(Sound.Play(ID.Click)); }
		finally { loaded.SetValue(null, true); }

		var old_root = SceneRoot.me;
		// A new SceneRoot is made so the crowd_excitement changes go to an object the test owns;
		// the old root is restored afterwards.
		var root = new GameObject("arena", typeof(SceneRoot)).GetComponent<SceneRoot>();
		try
		{
			GameSettings.me.sound_volume = 50;
			var s = Sound.Play(ID.Click);
			Assert.Equal("163401__sfxuser__click", s.clip.name);
			Assert.True(s.isPlaying);
			Assert.False(s.loop);
			// A sound setting of 50 gives a click volume of 0.5.
			Assert.Equal(0.5f, s.volume, 3);

			var pool = Pool();
			Assert.Equal(Sound.MAX_SOUNDS, pool.Distinct().Count());
			Assert.True(pool.All(p => p.isPlaying));
			Sound.OnCharAnimation("get_hit");
			// get_hit plays on the next pool source and raises excitement by 0.05.
			Assert.Equal("Hit_Hurt", pool[0].clip.name);
			Assert.Equal(0.05f, root.crowd_excitement, 3);
			Sound.OnCharAnimation("fall");
			// fall raises it by 0.5 more, to 0.55.
			Assert.Equal("Knockdown", pool[1].clip.name);
			Assert.Equal(0.55f, root.crowd_excitement, 3);
			Sound.OnCharAnimation("wave");
			// wave plays no sound, so the next Click gets pool[2], and it leaves excitement
			// unchanged.
			Assert.Same(pool[2], Sound.Play(ID.Click));
			Assert.Equal(0.55f, root.crowd_excitement, 3);
		}
		finally
		{
			GameSettings.me.sound_volume = 100;
			SceneRoot.me = old_root;
			Object.Destroy(root.gameObject);
		}
	}

	[Fact]
	public void Voices_play_their_clips_at_the_voice_volume()
	{
		GameSettings.me.sound_volume = 50;
		try
		{
			var yes = Sound.PlayVoice("male1", Say.Yes);
			Assert.Equal("male1_yes", yes.clip.name);
			// At a sound setting of 50, the "yes" clip plays at volume 0.8; at 100 it plays at 1
			// (checked below).
			Assert.Equal(0.8f, yes.volume, 3);
			foreach (var (say, name) in new[] { (Say.Question, "question"), (Say.Statement, "statement") })
			{
				// Forty plays pick at random among the numbered clips; both clip names turn up.
				var picked = Enumerable.Range(0, 40).Select(_ => Sound.PlayVoice("male1", say).clip.name);
				Assert.Equal(new[] { "male1_" + name + "1", "male1_" + name + "2" }, picked.Distinct().OrderBy(n => n));
			}
			// An unknown voice gives null instead of a source.
			Assert.Null(Sound.PlayVoice("robot", Say.Yes));
			GameSettings.me.sound_volume = 100;
			Assert.Equal(1f, Sound.PlayVoice("male1", Say.Yes).volume);
		}
		finally { GameSettings.me.sound_volume = 100; }
	}

	[Fact]
	public void Action_sound_plays_on_the_looped_source_and_stops()
	{
		Sound.PlayActionSound("snore", true, 0.1f);
		var src = GameObject.Find("Sound - looped").GetComponent<AudioSource>();
		Assert.Equal("snore", src.clip.name);
		var pitches = new List<float>();
		for (int i = 0; i < 20; ++i)
		{
			// Every play rolls a new pitch between 0.9 and 1.1, so twenty plays give more than one
			// value.
			Sound.PlayActionSound("punch_bag", true, 0.1f);
			pitches.Add(src.pitch);
		}
		Assert.All(pitches, p => Assert.InRange(p, 0.9f, 1.1f));
		Assert.True(pitches.Distinct().Count() > 1);
		Assert.Equal("punch_bag", src.clip.name);
		Assert.True(src.isPlaying);
		Assert.True(src.loop);
		Assert.Equal(1f, src.volume, 3);

		// A missing sound logs an error and stops the looped source instead of leaving the old
		// clip playing.
		Sound.PlayActionSound("no_such_sound", true, 0.1f);
		Assert.Contains("Sound not found: no_such_sound", World.errors);
		Assert.False(src.isPlaying);

		Sound.PlayActionSound("snore", true, 0.1f);
		Sound.StopActionSound();
		Assert.False(src.isPlaying);
	}

	[Fact]
	public void Music_switches_tracks_by_phase_and_fight()
	{
		try
		{
			MainGame.save.story_phase = GameSave.GlobalStoryPhase.Prison;
			Sound.UpdateMainMusic();
			// In the Prison phase, UpdateMainMusic picks the "prison" track.
			Assert.Equal("prison", Main.clip.name);
			Assert.True(Main.isPlaying);

			GameSettings.me.music_volume = 50;
			Sound.PlayMusic(ID.MusicTrain);
			Assert.Equal("train", Main.clip.name);
			Assert.True(Main.isPlaying && Main.loop);
			// Music volume is the setting times 0.8: 50 gives 0.4.
			Assert.Equal(0.4f, Main.volume, 3);

			// The fight track stops main music; ContinueTrainMusic starts main again and stops
			// fight.
			Sound.PlayMusic(ID.MusicFight);
			Assert.False(Main.isPlaying);
			Assert.Equal("fight", Fight.clip.name);
			Assert.True(Fight.isPlaying && Fight.loop);

			Sound.ContinueTrainMusic();
			Assert.True(Main.isPlaying);
			Assert.Equal("train", Main.clip.name);
			Assert.False(Fight.isPlaying);

			Sound.PlayMusic(ID.MusicMenu);
			// An unknown track logs an error and leaves both sources stopped.
			Assert.Contains("Music not found: MusicMenu", World.errors);
			Assert.False(Main.isPlaying || Fight.isPlaying);

			GameSettings.me.music_volume = 30;
			Sound.OnVolumeSettingsChanged();
			// Changing the setting updates both sources: 30 × 0.8 = 0.24.
			Assert.Equal(0.24f, Main.volume, 3);
			Assert.Equal(0.24f, Fight.volume, 3);
		}
		finally { Restore(); }
	}

	[Fact]
	public void No_fight_music_in_the_Island_phase()
	{
		Restore();
		try
		{
			MainGame.save.story_phase = GameSave.GlobalStoryPhase.Island;
			// In the Island phase, the fight request is ignored and the train music keeps playing.
			Sound.PlayMusic(ID.MusicFight);
			Assert.True(Main.isPlaying);
			Assert.Equal("train", Main.clip.name);
			Assert.False(Fight.isPlaying);
		}
		finally { Restore(); }
	}

	[Fact]
	public void Asking_for_the_current_track_changes_nothing()
	{
		Restore();
		try
		{
			GameSettings.me.music_volume = 40;
			Sound.PlayMusic(ID.MusicTrain);
			// Train is already the current track, so the request changes nothing and the volume
			// stays 1 × 0.8 from Restore; the new setting of 40 is not applied.
			Assert.Equal(0.8f, Main.volume, 3);
			Sound.PlayMusic(ID.MusicFight);
			// Fight is a new track, so it takes the setting: 40 × 0.8 = 0.32.
			Assert.Equal(0.32f, Fight.volume, 3);
			Fight.Pause();
			// Asking again for the paused current track does not resume it.
			Sound.PlayMusic(ID.MusicFight);
			Assert.False(Fight.isPlaying);
		}
		finally { Restore(); }
	}

	[Fact]
	public void Cutscene_sound_plays_once_at_the_settings_volume()
	{
		var go = new GameObject("cutscene sound");
		// The component is added while the object is inactive, so its clip and volume are set
		// before activation plays it.
		go.SetActive(false);
		var cs = go.AddComponent<CutsceneSoundObject>();
		cs.audio = Resources.Load<AudioClip>("Sounds/glitch");
		cs.volume = 0.8f;
		var a = go.GetComponent<AudioSource>();
		a.loop = true;
		try
		{
			GameSettings.me.sound_volume = 50;
			go.SetActive(true);
			Assert.Same(cs.audio, a.clip);
			Assert.True(a.isPlaying);
			Assert.False(a.loop);
			// Activation forces loop off and plays at volume times setting: 0.8 × 50% = 0.4.
			Assert.Equal(0.4f, a.volume, 3);
			GameSettings.me.sound_volume = 25;
			PlayerLoop.Step(0.1f);
			// The volume follows the setting each frame: 0.8 × 25% = 0.2.
			Assert.Equal(0.2f, a.volume, 3);
			go.SetActive(false);
			Assert.False(a.isPlaying);
			cs.audio = null;
			// With no clip, enabling the object plays nothing.
			go.SetActive(true);
			Assert.False(a.isPlaying);
		}
		finally
		{
			GameSettings.me.sound_volume = 100;
			Object.Destroy(go);
		}
	}
}
