using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioClip music;

    protected AudioSource musicSource;
    protected List<AudioSource> effectSources = new List<AudioSource>();

    /// <summary>
    /// Plays the clip on a free source of its own and returns it, so a looping clip can be stopped.
    /// </summary>
    public AudioSource PlayEffect(AudioClip clip, bool loop = false)
    {
        if (clip == null)
        {
            return null;
        }
        AudioSource source = effectSources.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            effectSources.Add(source);
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
        return source;
    }

    public void PlayMusic()
    {
        if (musicSource == null)
        {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        musicSource.clip = music;
        musicSource.loop = true;
        musicSource.Play();
    }
}
