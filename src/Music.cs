/*
 * Plays one looping background track at a time over two AudioSources, looking each track up by its
 * index in ids. The fight track plays on its own source while the main source is only paused, so
 * ResumeMusic can bring the main track back. Any other track replaces the main source's clip and
 * stops the fight source.
 */
using UnityEngine;

/// <summary>
/// Stuff that plays above regula soundus. Only one track at a time.
/// </summary>
public class Music : MonoBehaviour {

	/// <summary>
	/// musics and ids are parallel arrays: the clip for ids[k] is musics[k].
	/// </summary>
	public AudioClip[] musics;
	public Sound.SoundID[] ids;

    public AudioSource music_main;
    public AudioSource music_fight;

    public static Music me
    {
        get { return MainGame.me.music; }
    }

	public static void PlayMusic(Sound.SoundID music_id)
	{
		// When the loop breaks, i holds the matching index. For example, ids {MusicTrain,
		// MusicFight} with MusicFight gives i = 1.
		int i = -1;
		bool found = false;
		foreach (Sound.SoundID id in me.ids)
		{
			++i;
			if (id == music_id)
			{
				found = true;
				break;
			}
		}
		if (!found)
		{
			Debug.LogError("Music not found: " + music_id);
            PauseMusic();
			return;
		}

        AudioSource source = me.music_main;
        if (music_id == Sound.SoundID.MusicFight)
        {
            me.music_main.Pause();
            source = me.music_fight;
        }
        else
        {
            me.music_fight.Stop();
        }

		source.clip = me.musics[i];
		source.loop = true;
		// The setting is treated as a percent and then scaled by 0.8. For example, music_volume 50
		// gives 0.5 * 0.8 = 0.4.
		source.volume = (GameSettings.me.music_volume / 100f) * 0.8f;
		source.Play();
	}

    public static void OnMusicVolumeChanged()
    {
        if (me.music_main != null)
            me.music_main.volume = (GameSettings.me.music_volume / 100f) * 0.8f;
        if (me.music_fight != null)
            me.music_fight.volume = (GameSettings.me.music_volume / 100f) * 0.8f;
    }

    public static void PauseMusic()
    {
        me.music_main.Pause();
        me.music_fight.Stop();
    }

    public static void ResumeMusic()
    {
        me.music_main.Play();
        me.music_fight.Stop();
    }
}
