/*
 * Plays named clips through one audio player kept across scene loads. The first instance to wake
 * becomes Instance and maps each asset in the Sounds resources folder by name; a copy that wakes
 * while Instance is set destroys its own object. Play plays nothing for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Класс проигрывателя звуков.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {
    public static SoundPlayer Instance;

    private Dictionary<string, AudioClip> sounds;
    private AudioSource source;

    void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            source = GetComponent<AudioSource>();
            LoadSounds();
        } else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Plays the clip once at volume * Settings.SoundVolume; nothing while sound is off.
    /// </summary>
    public void Play(string name, float volume = 1f) {
        if (!Settings.SoundEnabled)
            return;

        AudioClip clip;
        if (sounds.TryGetValue(name, out clip)) {
            source.PlayOneShot(clip, volume * Settings.SoundVolume);
        }
    }

    void LoadSounds() {
        sounds = new Dictionary<string, AudioClip>();
        foreach (Object clip in Resources.LoadAll("Sounds")) {
            // Assets sharing a name leave only the last one loaded in the table.
            sounds[clip.name] = (AudioClip)clip;
        }
    }
}
