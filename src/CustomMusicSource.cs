/*
 * Plays one clip on the attached AudioSource and keeps its volume in step with music settings and
 * with game pause and end events, fading through an added AudioFader when Fade is set. Wait marks
 * a silenced track: it keeps playing at zero volume while wait_time records where to resume. Near
 * the clip's end, or after Stop, it fades out. Once playback stops while the track is not
 * silenced, it notifies MusicPlayer and destroys its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomMusicSource : MonoBehaviour
{
    // fade
    public bool Fade = true;
    public bool DestroyOnEnd = true;

    // audio
    public AudioClip Clip;
    AudioSource s;

    public float MaxVolume = 1f;
    AudioFader fader;

    // fade timings
    public float FadeTime = 1.5f;
    public bool Wait;

    float wait_time;
    bool stop;

    void Start()
    {
        SetSource();
        SetStartFade();
        // These handlers hang on static events, so OnDestroy removes each one.
        Settings.MusicChanged += HandleMusicChanged;
        Settings.MusicVolumeChanged +=HandleMusicVolumeChanged;
        Game.Paused += HandlePauseEvent;
        Game.Resumed += HandleResumeEvent;
        Game.Ended += HandleEndEvent;
           
        if (MusicPlayer.Instance)
        {
            // With music off at start, the start fade is dropped and the track begins silenced, so
            // the MusicChanged handler restores it through ForceResume once music is enabled.
            if(!Settings.MusicEnabled)
            {
                if (fader)
                    Destroy(fader);
                s.volume = 0;
                Wait = true;
            }
            HandleMusicVolumeChanged();
        }

        s.Play();
    }
    // внутреняя регулировка громкости в игре
    void HandleMusicVolumeChanged()
    {
        // A silenced track only stores the level, which resuming applies.
        MaxVolume = Settings.MusicVolume * MusicPlayer.Instance.Volume;
        if (!Wait)
            s.volume = MaxVolume;
    }

    void OnDestroy()
    {
        Settings.MusicChanged -= HandleMusicChanged;
        Settings.MusicVolumeChanged -= HandleMusicVolumeChanged;
        Game.Paused -= HandlePauseEvent;
        Game.Resumed -= HandleResumeEvent;
        Game.Ended -= HandleEndEvent;
    }
    // методы пауза, возобновить, остановить музыку
    void HandlePauseEvent()
    {
        if (Game.Instance != null && Game.Instance.State == Game.GameState.Pause && !Wait)
            Pause();
    }
    void HandleResumeEvent()
    {
        if (Game.Instance != null)
        {
            // With music off the track stays silenced, as it was not paused either.
            if(Game.Instance.State == Game.GameState.Normal && Settings.MusicEnabled)
            {
              s.volume = MaxVolume = Settings.MusicVolume * MusicPlayer.Instance.Volume;
               if(Wait)
                 Resume();
            }
        }
        else
            Resume();
    }

    void HandleEndEvent()
    {
        if (Game.Instance != null)
            Stop();
    }
    // если отключить звук в меню настроек
    void HandleMusicChanged()
    {
        if (Settings.MusicEnabled)
        {
            if (Wait)
                ForceResume();
        }
        else
        {
            if (!Wait)
                Pause();
        }
    }

    void SetSource()
    {
        s = GetComponent<AudioSource>();
        s.clip = Clip;
        if (s != null)
            s.spatialBlend = 0;
    }

    void SetStartFade()
    {
        if (Fade)
            SetFader(0f, MaxVolume);
        else
            s.volume = MaxVolume;
    }

    void Update()
    {
        // The end check runs only while no fader is active; e.g. a 60 s clip with FadeTime 1.5
        // starts fading out past 58.5 s, and without Fade the threshold is the clip length itself.
        if (!fader)
        {
            if (s.time > Clip.length - (Fade ? FadeTime : 0f))
                SetEndFade();
        }

        // A source that has stopped while not silenced counts as finished.
        if(!s.isPlaying && !Wait)
        {
            if (MusicPlayer.Instance)
                MusicPlayer.Instance.OnTrackEnd(this);

            Destroy(gameObject);
        }

        // While a Menu exists, volume is reapplied from settings every frame, unless the track is
        // silenced or a fader drives it.
        if(Menu.Instance && !Wait && !fader)
        {
            s.volume = MaxVolume = Settings.MusicVolume * MusicPlayer.Instance.Volume;
        }
    }

    void SetEndFade()
    {
        if (Fade)
            SetFader(s.volume, 0f, true);
        else
        {
            s.volume = 0f;
            s.Stop();
        }
    }

    void SetFader(float from, float to, bool stop = false)
    {
        if (fader)
            Destroy(fader);

        // Equal endpoints need no fader; fading out from volume 0 just stops the source when stop
        // is set.
        if (from == to)
        {
            if (stop)
                s.Stop();
            return;
        }

        // The new fader applies its From volume in its own Start.
        fader = gameObject.AddComponent<AudioFader>();
        fader.From = from;
        fader.To = to;
        fader.FadeTime = FadeTime;
        fader.StopOnEnd = stop;
    }

    void Pause()
    {
        if (stop)
            return;

        if (Fade)
        {
            SetFader(s.volume, 0f);
            // The resume point is set to where playback will be when the fade-out ends, e.g. 30 s
            // plus FadeTime 1.5 gives 31.5 s.
            wait_time = s.time + FadeTime;
        }
        else
        {
            s.volume = 0f;
            wait_time = s.time;
        }
        Wait = true;
    }
    void Resume()
    {
        if (stop)
            return;

        if (Fade)
            SetFader(0f, MaxVolume);
        else
            s.volume = MaxVolume;
        // Seeks back because the source kept playing while silenced.
        s.time = wait_time;
        Wait = false;
    }
    void ForceResume()
    {
        if (stop)
            return;

        if (fader)
            Destroy(fader);
        s.volume = MaxVolume;
        s.time = wait_time;
        Wait = false;
    }

    public void Stop()
    {
        Wait = false;
        // stop makes later Pause and Resume return early; clearing Wait lets Update destroy the
        // object once playback ends.
        stop = true;
        SetEndFade();
    }
}
