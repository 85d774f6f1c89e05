/*
 * Holds a list of named clips set in the Inspector and gives each its own AudioSource on the
 * manager's GameObject in Awake. Other scripts play or stop clips by name through the static
 * _soundManager, and Start begins the BG clip.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;


    [Range(0, 1)]
    public float volume;
    [Range(0, 1)]
    public float pitch;
    [HideInInspector]
    public AudioSource source;
    public bool loop;



}

public class SoundManager : MonoBehaviour
{
    public Sound[] sounds;
    public static SoundManager _soundManager;

    void Awake()
    {
        if (_soundManager == null)
        {
            _soundManager = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        foreach (Sound _s in sounds)
        {
            // Each Sound keeps its own AudioSource, so clips can play at the same time and be
            // stopped independently.
            _s.source = gameObject.AddComponent<AudioSource>();
            _s.source.clip = _s.clip;
            _s.source.volume = _s.volume;
            _s.source.pitch = _s.pitch;
            _s.source.loop = _s.loop;
        }
    }

    public void play(string name)
    {
        // Array.Find returns the first Sound with a matching name, or null when none matches, in
        // which case the next line throws.
        Sound _s = Array.Find(sounds, sound => sound.name == name);
        _s.source.Play();
    }

    public void stop(string name)
    {
        Sound _s = Array.Find(sounds, sound => sound.name == name);
        _s.source.Stop();
    }


    // Use this for initialization
    void Start()
    {
        play("BG");
    }


}
