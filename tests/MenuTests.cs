/*
 * Exercises the main menu from a fresh Play.Start. It covers the startup state and music fade-in,
 * panels sliding and scaling, buttons that load scenes and store TaskType, the menu's states under
 * Escape and quit, the sound and music toggles, level locks, Russian text and decorative
 * animations. Assertions read positions, scales, sprites, EngineHost.AudioLog and
 * EngineHost.Labels, and waits advance frames until the tweens finish. Persistence is checked
 * through two separate runs of the example with Play.Program, because Play.Start clears saved
 * prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartReachesNormalWithPanelsOnAndFadesInAMenuTrack()
    {
        Play.Start();

        Assert.True(Localizator.isInited);
        Assert.Equal(Menu.MenuState.Normal, Menu.Instance.State);
        Assert.True(GameObject.Find("MenuPanel").activeSelf);
        Assert.True(GameObject.Find("UserPanels").activeSelf);
        Assert.True(Settings.NewStart);
        Play.Do("wait 0.1");
        // Within 0.1 seconds the menu track has been logged as started.
        Assert.Contains("MenuTrack 1", EngineHost.AudioLog);

        AudioSource track = GameObject.Find("MenuTrack").GetComponent<AudioSource>();
        Play.Do("wait 0.5");
        // Two samples half a second apart show the volume rising yet still below 1, which is a
        // fade-in in progress.
        float early = track.volume;
        Play.Do("wait 0.5");
        Assert.True(early > 0f && early < track.volume && track.volume < 1f);
        Assert.True(track.isPlaying);

        Play.Do("wait 4");
        // After about five more seconds, a second entry starting with MenuTrack has been logged.
        Assert.Equal(2, EngineHost.AudioLog.Count(sound => sound.StartsWith("MenuTrack")));
    }

    [Fact]
    public void SettingsAndMiniGamesPanelsSlideInAndOut()
    {
        Play.Start();
        Play.Do("click SettingBtn", "wait 1");
        Assert.Equal(0f, Play.Position("SettingPanel").y);
        Assert.Null(GameObject.Find("Logo"));
        // Near accepts a distance under 0.01, so (0.0001, 0.0001, 1) only pins z at 1; x and y
        // just have to be close to zero.
        Assert.True(Play.Near(new Vector3(0.0001f, 0.0001f, 1f), GameObject.Find("MiniGamesBtn").transform.localScale));

        Play.Do("click SettingBackBtn", "wait 1");
        // Going back moves the panel up to y 600 and restores the logo and button scales.
        Assert.Equal(600f, Play.Position("SettingPanel").y);
        Assert.NotNull(GameObject.Find("Logo"));
        Assert.True(Play.Near(Vector3.one, GameObject.Find("MiniGamesBtn").transform.localScale));
        Assert.True(Play.Near(Vector3.one, GameObject.Find("SettingBtn").transform.localScale));

        Play.Do("click MiniGamesBtn", "wait 1");
        Assert.True(Play.Near(Vector3.zero, Play.Position("MiniGamesSelectPanel")));
        // SettingBtn shrinks on every axis, unlike the buttons whose z stays at 1.
        Assert.True(Play.Near(new Vector3(0.0001f, 0.0001f, 0.0001f), GameObject.Find("SettingBtn").transform.localScale));
        Assert.True(Play.Near(new Vector3(0.0001f, 0.0001f, 1f), GameObject.Find("SolarSystemBtn").transform.localScale));

        Play.Do("click MiniGamesBackBtn", "wait 1");
        // Going back parks the selection panel at x 1000.
        Assert.True(Play.Near(new Vector3(1000, 0, 0), Play.Position("MiniGamesSelectPanel")));
        Assert.True(Play.Near(Vector3.one, GameObject.Find("SolarSystemBtn").transform.localScale));
        Assert.NotNull(GameObject.Find("Logo"));
    }

    [Theory]
    [InlineData("EncyclopedyBtn", "EncyclopediaScene", -1)]
    [InlineData("SolarSystemBtn", "SolarSystemScene", -1)]
    [InlineData("Task8", "MiniGamesSceneFindObjects", 8)]
    [InlineData("Arrange", "MiniGamesArrangeGO", 0)]
    public void SceneButtonsLoadTheirScenes(string button, string scene, int taskType)
    {
        Play.Start();
        // Seeding -1 lets the rows for EncyclopedyBtn and SolarSystemBtn show that their scene
        // buttons leave TaskType unchanged.
        PlayerPrefsHelper.SetInt("TaskType", -1);
        // Only the task buttons sit in the mini-games panel, so that panel has to slide in first.
        if (taskType >= 0)
            Play.Do("click MiniGamesBtn", "wait 1");

        Play.Do("click " + button, "wait 0.5");

        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(taskType, PlayerPrefsHelper.GetInt("TaskType"));
    }

    [Fact]
    public void TemplateStatesEscapeHideAndQuit()
    {
        Play.Start();
        Play.Do("click SettingsBtn");
        Assert.Equal(Menu.MenuState.Settings, Menu.Instance.State);
        // In the Settings state the back button shows BackSpr.
        Assert.Equal("BackSpr", Play.Get<Image>("BackSettingBtn").sprite.name);
        Play.Do("click SettingsBtn");
        Assert.Equal(Menu.MenuState.Normal, Menu.Instance.State);

        Play.Do("click StatisticBtn");
        Assert.Equal(Menu.MenuState.Statistic, Menu.Instance.State);
        Play.Do("click BackBtn");
        Assert.Equal(Menu.MenuState.Normal, Menu.Instance.State);
        // Escape from Statistic returns to Normal and does not request a quit.
        Play.Do("click StatisticBtn", "key escape");
        Assert.Equal(Menu.MenuState.Normal, Menu.Instance.State);
        Assert.False(EngineHost.QuitRequested);

        // Escape requests a quit only from Normal with both panels shown; hiding all panels or
        // just MenuPanel blocks it.
        Play.Do("click HideAllBtn");
        Assert.Null(GameObject.Find("UserPanels"));
        Play.Do("key escape");
        Assert.False(EngineHost.QuitRequested);
        Play.Do("click ShowAllBtn", "click HideBtn");
        Assert.Null(GameObject.Find("MenuPanel"));
        Assert.NotNull(GameObject.Find("UserPanels"));
        Play.Do("key escape");
        Assert.False(EngineHost.QuitRequested);
        Play.Do("click ShowBtn", "key escape");
        Assert.True(EngineHost.QuitRequested);

        Play.Start();
        // The quit request is only recorded, so the menu still works afterwards and PlayBtn loads
        // SolarSystemScene.
        Play.Do("click ExitBtn");
        Assert.True(EngineHost.QuitRequested);
        Play.Do("click PlayBtn");
        Assert.Equal("SolarSystemScene", Application.loadedLevelName);
    }

    [Fact]
    public void AnimatedSettingsPanelOpensAndCloses()
    {
        Play.Start();
        Play.Do("click MenuSettingBtn", "wait 1");
        // When open, the menu button has moved left and is disabled, and the back, music and sound
        // buttons sit in a row at y 75.
        Assert.True(Play.Near(new Vector3(-282, 79, 0), Play.Position("MenuSettingBtn")));
        Assert.False(Play.Get<Button>("MenuSettingBtn").interactable);
        Assert.True(Play.Near(new Vector3(-180, 75, 0), Play.Position("BackSettingBtn")));
        Assert.True(Play.Near(new Vector3(-100, 75, 0), Play.Position("MusicBtnMenu")));
        Assert.True(Play.Near(new Vector3(-10, 75, 0), Play.Position("SoundBtnMenu")));
        Assert.True(Play.Get<Button>("SoundBtnMenu").interactable);
        Assert.Equal(Menu.MenuState.Settings, Menu.Instance.State);

        Play.Do("click BackSettingBtn", "wait 0.5");
        // Halfway through closing, the back button is rising and the menu button is still
        // disabled; after another half second it is enabled at x -169, not where it was while
        // open.
        Assert.True(Play.Near(new Vector3(-180, 170, 0), Play.Position("BackSettingBtn")));
        Assert.False(Play.Get<Button>("MenuSettingBtn").interactable);
        Play.Do("wait 0.5");
        Assert.True(Play.Near(new Vector3(-169, 79, 0), Play.Position("MenuSettingBtn")));
        Assert.True(Play.Get<Button>("MenuSettingBtn").interactable);
        Assert.False(Play.Get<Button>("MusicBtnMenu").interactable);
        Assert.Equal(Menu.MenuState.Normal, Menu.Instance.State);
    }

    [Fact]
    public void SoundAndMusicButtonsToggleWithIconsAndSilenceTheirOutput()
    {
        Play.Start();
        // At sound volume 0.5 each button click logs "Click 0.5", giving two entries for the two
        // clicks.
        Settings.SetSoundVolume(0.5f);
        Play.Do("click SettingBtn", "click SettingBackBtn", "wait 1");
        Assert.Equal(new[] { "Click 0.5", "Click 0.5" }, EngineHost.AudioLog.Where(sound => sound.StartsWith("Click")));
        Play.Do("click SoundBtnSetting");
        Assert.False(Settings.SoundEnabled);
        Assert.Equal("SoundOffSpr", Play.Get<Image>("SoundBtnSetting").sprite.name);
        // Clearing the log means the next check sees only sounds played after sound was turned
        // off.
        EngineHost.AudioLog.Clear();
        Play.Do("click SettingBtn");
        Assert.Empty(EngineHost.AudioLog);

        // Turning music off also sets the slider to 0, and two seconds later the menu track is
        // silent.
        Play.Do("click MusicBtnSetting", "wait 2");
        Assert.False(Settings.MusicEnabled);
        Assert.Equal("MusicOffSpr", Play.Get<Image>("MusicBtnSetting").sprite.name);
        Assert.Equal(0f, Play.Get<Slider>("MusicSlider").value);
        Assert.Equal(0f, GameObject.Find("MenuTrack").GetComponent<AudioSource>().volume);

        // Moving the slider above zero turns music back on and stores the slider value as the
        // volume.
        Play.Do("slide MusicSlider 0.4");
        Assert.True(Settings.MusicEnabled);
        Assert.Equal(0.4f, Settings.MusicVolume);
        Assert.Equal("MusicOnSpr", Play.Get<Image>("MusicBtnSetting").sprite.name);
        Play.Do("click SoundBtnSetting");
        Assert.True(Settings.SoundEnabled);
        Assert.Equal("SoundOnSpr", Play.Get<Image>("SoundBtnSetting").sprite.name);
    }

    [Fact]
    public void SoundMusicAndVolumeSurviveARestartOfTheExample()
    {
        Play.Start();
        // Both runs are child processes that inherit XDG_DATA_HOME from Setup, so they share the
        // prefs folder that Play.Start has just emptied; "quit" ends the first run and "show"
        // prints object state in the second.
        Play.Program("click SoundBtnSetting\nslide MusicSlider 0.3\nquit\n");
        string shown = Play.Program("wait 0.1\nshow\n");

        Assert.Matches("SoundBtnSetting .*sprite SoundOffSpr", shown);
        Assert.Matches("MusicSlider .*value 0.3", shown);
        Assert.Matches("MusicBtnSetting .*sprite MusicOnSpr", shown);
    }

    [Fact]
    public void UnlockedLevelIsNotLocked()
    {
        PlayerPrefsHelper.DeleteAll();
        // With nothing saved, level 3 is locked; unlocking it leaves level 4 locked, and the
        // string overload agrees.
        Assert.True(Menu.isLevelLocked(3));
        Menu.UnlockLevel(3);
        Assert.False(Menu.isLevelLocked(3));
        Assert.True(Menu.isLevelLocked(4));
        Assert.False(Menu.isLevelLocked("3"));
    }

    [Fact]
    public void RussianCultureGivesRussianLogo()
    {
        Play.InRussian(() =>
        {
            Play.Start();
            Play.Do("wait 0.1");
            // InRussian sets CurrentUICulture to ru-RU, and the localized logo text follows it.
            Assert.Equal("Солнечная система", Play.Get<TMPro.TextMeshProUGUI>("Logo").text);
        });
    }

    [Fact]
    public void VisualHelpersTurnTheFpsCounterReadsAndTheOsxHandlerLeaves()
    {
        Play.Start();
        // OSXHandler no longer exists right after start.
        Assert.Null(GameObject.Find("OSXHandler"));
        Play.Do("wait 1");
        Assert.Equal("Solar System", Play.Get<TMPro.TextMeshProUGUI>("Logo").text);
        // Each angle is compared to one decimal place after one second of rotation.
        Assert.Equal(6.2f, GameObject.Find("Logo").transform.localEulerAngles.z, 1);
        Assert.Equal(62f, GameObject.Find("RotateUI").transform.localEulerAngles.z, 1);
        Assert.Equal(93f, GameObject.Find("LoadingIndicator").transform.localEulerAngles.z, 1);
        // Only one label is drawn, the FPS counter showing 60 as its current, lowest and highest
        // values.
        Assert.Equal(new[] { "FPS: 60 (60-60)" }, EngineHost.Labels);
    }
}
