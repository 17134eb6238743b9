/*
 * Plays the assigned clip once from the start each time the object is enabled. Every frame it sets
 * the volume to the music or sound setting, divided by 100, times the local volume factor.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CutsceneSoundObject : MonoBehaviour
{
    public bool is_music=false;
    private AudioSource _a;
    public float volume = 1.0f;
    public AudioClip audio;


    public void OnEnable()
    {
        _a = GetComponent<AudioSource>();
        if (_a == null)
        {
            Debug.LogError("No AudioSource component found");
            return;
        }
        _a.Stop();
        _a.clip = audio;
        _a.Play();
        _a.loop = false;
        Update();
    }

    public void Update()
    {
        if (_a == null) return;
        _a.volume = ((is_music ? GameSettings.me.music_volume : GameSettings.me.sound_volume) / 100.0f) * volume;
    }
}
