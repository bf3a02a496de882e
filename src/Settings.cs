/*
 * Holds the audio settings as static state read from PlayerPrefs by ReadPrefs and written back by
 * setters that also raise change events, alongside per-instance theme, font and difficulty fields.
 * The events start with empty delegates, so raising one with no subscribers does not throw. Awake
 * keeps the first instance as Instance across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Скрипт настроек игры.
/// </summary>
public class Settings : MonoBehaviour
{
    public static Settings Instance;

    public int[] WidthResolution = new int[10];
    public int[] HeightResolution = new int[10];

    public static bool NewStart;

    public enum Difficulty { easy, medium, hard };
    public enum styleFont {bold, italic, boldAndItalic, normal};

    private int curResolutions = 0;
    private int curQuality;
    private bool hasResolution;
    private int saveRes;

    private int DefaultWidth;
    private int DefaultHeight;
    private int defQua = 100;
    private int res;
    private int qua;
    private int resValPrev;
    private int quaValPrev;

    private Dropdown.OptionData list;

    public delegate void ChangeSettingsEvent();
    /// <summary>
    /// Each event starts with an empty handler, so the setters can raise it directly without a null
    /// check.
    /// </summary>
    public static event ChangeSettingsEvent SoundChanged = delegate { };
    public static event ChangeSettingsEvent MusicChanged = delegate { };
    public static event ChangeSettingsEvent SoundVolumeChanged = delegate { };
    public static event ChangeSettingsEvent MusicVolumeChanged = delegate { };

    public Color32 ThemeColor;          /*!< Главный цвет для всего игрового процесса */
    public styleFont FontStyle = styleFont.normal;           /*!< Стиль шрифта*/
    public int FontSize;                                     /*!< Размер шрифта для очков */
    public bool HasShadowLine = false;                       /*!< Линия разделяющая "кошачий лоток" от кота*/

    public static bool isInited = false;

    public bool load = false;

    /// <summary>
    /// Until ReadPrefs runs, these return the static defaults: false and 0.
    /// </summary>
    public static bool SoundEnabled { get { return soundEnabled; } }
    public static bool MusicEnabled { get { return musicEnabled; } }
    public static float SoundVolume { get { return soundVolume; } }
    public static float MusicVolume { get { return musicVolume; } }

    private static bool soundEnabled;
    private static bool musicEnabled;
    private static float soundVolume;
    private static float musicVolume;

    public bool NeedThemeColor = false;
    public Difficulty DifficutyState = Difficulty.easy;

	// Считывание настроек для игры
    public static void ReadPrefs()
    {
        // Missing keys count as enabled and full volume 1; any stored int above 0 reads as
        // enabled.
        int sound_val = PlayerPrefsHelper.GetInt("sound", 1);
        int music_val = PlayerPrefsHelper.GetInt("music", 1);
        soundEnabled = IntToBool(sound_val);
        musicEnabled = IntToBool(music_val);

        soundVolume = PlayerPrefsHelper.GetFloat("sound_vol", 1);
        musicVolume = PlayerPrefsHelper.GetFloat("music_vol", 1);
    }

	// Установка звука
    public static void SetSoundEnabled(bool value)
    {
        soundEnabled = value;
        // The enabled setters raise the event before saving, while the volume setters save first;
        // a handler that changes the volume, as MusicSlider does, saves its volume before the
        // "music" key is written.
        SoundChanged();
        PlayerPrefsHelper.SetInt("sound", BoolToInt(value));
    }

	// Установка музыки
    public static void SetMusicEnabled(bool value)
    {
        musicEnabled = value;
        MusicChanged();
        PlayerPrefsHelper.SetInt("music", BoolToInt(value));
    }

    public static void SetSoundVolume(float value)
    {
        soundVolume = value;
        PlayerPrefsHelper.SetFloat("sound_vol", soundVolume);
        SoundVolumeChanged();
    }

    public static void SetMusicVolume(float value)
    {
        musicVolume = value;
        PlayerPrefsHelper.SetFloat("music_vol", musicVolume);
        MusicVolumeChanged();
    }

    private static bool IntToBool(int value)
    {
        // A stored 0 or any negative value counts as disabled.
        return value > 0;
    }

    private static int BoolToInt(bool value)
    {
        if (value) {
            return 1;
        } else {
            return 0;
        }
    }

    void Awake()
    {
        // The duplicate's remaining lines still run this frame, because destruction is deferred to
        // the end of the frame.
        if (Instance == null) {
            Instance = this;
        } else {
            DestroyObject(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
        this.gameObject.name = "Settings";
        load = false;
        isInited = true;
    }

    void Start()
    {
        if (!load) {
            load = true;
        }
        hasResolution = false;
    }
}
