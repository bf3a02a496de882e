/*
 * Keeps a single music player alive across scenes that picks random clips from Resources folders
 * and plays each one by spawning a track object from TrackPrefab. Awake lets only the first
 * instance initialise; the others are destroyed. Init loads the clip lists once and starts in Menu
 * mode. Play only stops an existing track and picks a new clip when current_track is null, which
 * OnTrackEnd sets before calling Play again. After each scene load, mode becomes Menu or Game
 * depending on whether Menu.Instance exists, and that mode chooses which list is sampled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Класс проигрывателя музыки.
/// </summary>
public class MusicPlayer : MonoBehaviour {
    /// <summary>
    /// Set by Init for the first player; any later player sees it non-null in Awake and destroys
    /// its own GameObject.
    /// </summary>
    public static MusicPlayer Instance;

    private List<AudioClip> all_music;
    private List<AudioClip> menu_music;
    private List<AudioClip> game_music;
    /// <summary>
    /// Starts as Menu in Init; HandleNewSceneEvent switches it after scene loads, and GetClip reads
    /// it to choose a list.
    /// </summary>
    private MusicMode mode;

    public GameObject TrackPrefab;

    /// <summary>
    /// Null means no track is active; Play picks and spawns a new clip only in that state.
    /// </summary>
    private CustomMusicSource current_track;

    /// <summary>
    /// Multiplied by Settings.MusicVolume only when a clip starts, e.g. 0.5 * 0.8 gives MaxVolume
    /// 0.4; later changes do not reach a running track here.
    /// </summary>
    public float Volume = 1f;

    [System.Obsolete ("Use Settings.MusicEnabled instead")]
    public static bool IsAvailable {
        get { return Settings.MusicEnabled; }
    }

    [System.Obsolete ("Use Settings.MusicEnabled instead")]
    public static bool Enabled {
        get { return Settings.MusicEnabled; }
    }

    private enum MusicMode {
        None,
        Menu,
        Game
    }

    /// <summary>
    /// When true, Start and OnTrackEnd do not start music on their own, but the sceneLoaded
    /// handlers still call Play.
    /// </summary>
    public bool CustomMode;
    /// <summary>
    /// When true, Play does nothing while Game.Instance is in the Win or Loss state.
    /// </summary>
    public bool OnEndStop;
    public bool OnPauseWait;

    void Awake() {
        if (Instance == null) {
            Init();
        } else {
            GameObject.Destroy(this.gameObject);
        }
    }

    private void Init() {
        Instance = this;

        // DontDestroyOnLoad only keeps root objects, so the player is detached from any parent
        // first.
        if (transform.parent != null) {
            transform.parent = null;
        }

        DontDestroyOnLoad(this);

        LoadSounds();

        mode = MusicMode.Menu;
    }

    /// <summary>
    /// Scene index 0 is ignored; for any other scene, music restarts only if the mode changed, e.g.
    /// going from a menu scene to a game scene.
    /// </summary>
    void HandleNewSceneEvent() {
        if (Application.loadedLevel == 0)
            return;

        MusicMode prev_mode = mode;

        if (Menu.Instance != null) {
            mode = MusicMode.Menu;
        } else {
            mode = MusicMode.Game;
        }

        if (mode != prev_mode) {
            Play();
        }
    }

    /// <summary>
    /// Starts music if there is no track or its AudioSource has stopped playing.
    /// </summary>
    void HandleStartEvent() {
        if (current_track == null || !current_track.GetComponent<AudioSource>().isPlaying) {
            Play();
        }
    }

	void Start ()
    {
        if (!CustomMode)
        {
            Play();
        }
        // Registered here, after the first scene's sceneLoaded, which would otherwise start a
        // second track before this Play.
        SceneManager.sceneLoaded += (scene, loadMode) => HandleNewSceneEvent();
        SceneManager.sceneLoaded += (scene, loadMode) => HandleStartEvent();
	}

    /// <summary>
    /// Starts the given clip straight away through PlayClip, without the OnEndStop check or
    /// stopping the current track, and replaces the current_track reference.
    /// </summary>
    public void Play(AudioClip clip)
    {
        PlayClip(clip);
    }

    void Play()
    {
        if (OnEndStop == true)
        {
            if (Game.Instance != null &&
                    (Game.Instance.State == Game.GameState.Win || Game.Instance.State == Game.GameState.Loss))
            {
                return;
            }
        }

        // An existing track is only stopped here; the next clip is chosen on a later Play call,
        // after current_track has been cleared.
        if (current_track != null)
        {
            current_track.Stop();
        }
        else
        {
            AudioClip clip = GetClip();

            // The clip is null when the chosen list is empty, and then nothing plays.
            if (clip)
            {
                PlayClip(clip);
            }
        }
    }

    void PlayClip(AudioClip clip)
    {
        GameObject track = Instantiate(TrackPrefab, transform.position, transform.rotation);
        // Parented to the player, so the track survives scene loads along with it.
        track.transform.parent = this.transform;
        track.name = clip.name;

        current_track = track.GetComponent<CustomMusicSource>();

        current_track.Clip = clip;
        current_track.MaxVolume = Volume * Settings.MusicVolume;
    }

    AudioClip GetClip()
    {
        // Falls back to all_music only when both subfolder lists are empty; with 3 menu clips and
        // 0 game clips, Game mode returns null from the empty game list.
        if (game_music.Count > 0 || menu_music.Count > 0)
        {
            if (mode == MusicMode.Menu)
            {
                return GetRandomClip(menu_music);
            }
            else if (mode == MusicMode.Game)
            {
                return GetRandomClip(game_music);
            }
            else
            {
                return GetRandomClip(all_music);
            }
        }
        else
        {
            return GetRandomClip(all_music);
        }
    }

    AudioClip GetRandomClip(List<AudioClip> clips) {
        if (clips.Count > 0)
        {
            // The int overload of Random.Range excludes its maximum, so a Count of 3 gives index
            // 0, 1 or 2.
            return clips[Random.Range(0, clips.Count)];
        }

        return null;
    }

    /// <summary>
    /// Clearing the reference first is what lets Play choose and spawn a new clip instead of
    /// calling Stop again.
    /// </summary>
    public void OnTrackEnd(CustomMusicSource source) {
        current_track = null;
        if (!CustomMode) {
            Play();
        }
    }

    /// <summary>
    /// Each list loads only while it is still null; the explicit cast throws if a folder holds an
    /// asset that is not an AudioClip.
    /// </summary>
    void LoadSounds() {
        if (all_music == null) {
            all_music = new List<AudioClip>();

            var clips = Resources.LoadAll("Music");
            foreach (Object clip in clips) {
                all_music.Add((AudioClip)clip);
            }
        }

        if (menu_music == null) {
            menu_music = new List<AudioClip>();

            var clips = Resources.LoadAll("Music/Menu");
            foreach (Object clip in clips) {
                menu_music.Add((AudioClip)clip);
            }
        }

        if (game_music == null) {
            game_music = new List<AudioClip>();

            var clips = Resources.LoadAll("Music/Game");
            foreach (Object clip in clips) {
                game_music.Add((AudioClip)clip);
            }
        }
    }
}
