/*
 * Drives the mini-game scene through Play's typed commands ("click", "wait", "key") and checks
 * pause, resume, the settings gear, music and scene changes. It reads Game.Instance.State,
 * Time.timeScale, sprite names and the music AudioSource. Most tests enter the Task3 quiz from the
 * menu through StartGame, and their waits let tweens and volume fades advance before each
 * assertion. Menu.AutoUnlock is static state shared between tests, so it is switched back off in a
 * finally block.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static void StartGame()
    {
        Play.Start();
        // The one-second wait lets the mini-games panel slide in before Task3 is clicked, and the
        // three-second wait lets the quiz scene load and settle.
        Play.Do("click MiniGamesBtn", "wait 1", "click Task3", "wait 3");
    }

    /// <summary>
    /// Takes the first child of MusicPlayer as the playing track; QuizTests shows MusicPlayer can
    /// have no children after a win, and then GetChild(0) fails.
    /// </summary>
    static AudioSource Track() => GameObject.Find("MusicPlayer").transform.GetChild(0).GetComponent<AudioSource>();

    [Fact]
    public void PauseAndResumeByButtonEscapeAndPausaAndBackWithTheMusic()
    {
        StartGame();
        // Entering the quiz replaces the menu music with GameTrack.
        Assert.Equal("GameTrack", Track().clip.name);
        Play.Do("click PauseGameBtn");
        Assert.Equal(Game.GameState.Pause, Game.Instance.State);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("MenuMobile"));
        // GameObject.Find skips inactive objects, so a null result means the pause menu
        // deactivated UserP.
        Assert.Null(GameObject.Find("UserP"));
        // Two seconds give the track's volume time to reach exactly zero while paused.
        Play.Do("wait 2");
        Assert.Equal(0f, Track().volume);

        Play.Do("click ResumeBtn", "wait 0.5");
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);
        Assert.Equal(1f, Time.timeScale);
        // After resuming, the volume is back above zero and the track is still playing.
        Assert.True(Track().volume > 0f && Track().isPlaying);

        // Escape toggles pause both ways, like PauseGameBtn and ResumeBtn.
        Play.Do("key escape");
        Assert.Equal(Game.GameState.Pause, Game.Instance.State);
        Play.Do("key escape");
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);

        Play.Do("click PausaAndBackBtn");
        Assert.Equal(Game.GameState.Pause, Game.Instance.State);
        // The same button both pauses and resumes, and its sprite shows the action it will take
        // next.
        Assert.Equal("BackBtnSpr", Play.Get<Image>("PauseBtn").sprite.name);
        Play.Do("click PausaAndBackBtn");
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);
        Assert.Equal("PausaBtnSpr", Play.Get<Image>("PauseBtn").sprite.name);

        // While the UI is hidden, Escape leaves the game running; after ShowBtn it pauses again.
        Play.Do("click HideBtn", "key escape");
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);
        Play.Do("click ShowBtn", "key escape");
        Assert.Equal(Game.GameState.Pause, Game.Instance.State);
    }

    [Fact]
    public void SettingsGearTurnsAndItsButtonsSlideInAndOutAndToggle()
    {
        StartGame();
        Play.Do("click PauseBtn", "wait 1.5");
        // After 1.5 seconds the gear has turned 90 degrees about Y; the last argument compares to
        // two decimal places.
        Assert.Equal(90f, GameObject.Find("PauseBtn").transform.localEulerAngles.y, 2);
        Assert.Equal(-135f, Play.Position("MusicBtn").x);
        Assert.Equal(-60f, Play.Position("SoundBtn").x);
        Assert.Equal(55f, Play.Position("MenuSettingBtn").x);
        Assert.Equal(136f, Play.Position("BackSettingBtn").x);

        // Each click flips one setting, and the button's sprite follows the new value.
        Play.Do("click SoundBtn", "click MusicBtn");
        Assert.False(Settings.SoundEnabled);
        Assert.False(Settings.MusicEnabled);
        Assert.Equal("SoundOffSpr", Play.Get<Image>("SoundBtn").sprite.name);
        Assert.Equal("MusicOffSpr", Play.Get<Image>("MusicBtn").sprite.name);
        Play.Do("click MusicBtn");
        Assert.True(Settings.MusicEnabled);
        Assert.Equal("MusicOnSpr", Play.Get<Image>("MusicBtn").sprite.name);

        Play.Do("click BackSettingBtn", "wait 1");
        // Closing slides the buttons off to the right and turns the gear back to 0 degrees.
        Assert.Equal(276f, Play.Position("MusicBtn").x);
        Assert.Equal(566f, Play.Position("BackSettingBtn").x);
        Assert.Equal(0f, GameObject.Find("PauseBtn").transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void MusicTurnedOffStaysSilentAfterARestartAndAPauseAndComesBackWhenTurnedOn()
    {
        Play.Start();
        // MusicBtn is clicked twice, so music ends up enabled and the track reaches full volume 1.
        Play.Do("click MiniGamesBtn", "wait 1", "click Task3", "click PauseBtn", "wait 2", "click MusicBtn", "click MusicBtn", "wait 0.2");
        Assert.Equal(1f, Track().volume);

        Play.Do("click MusicBtn");
        // Host.Start restarts without clearing saved prefs, unlike Play.Start, so the muted
        // setting carries over: the track plays at volume 0.
        Host.Start();
        Play.Do("wait 1");
        Assert.True(Track().isPlaying);
        Assert.Equal(0f, Track().volume);
        // Pausing and resuming does not bring the volume back while music stays off.
        Play.Do("click MiniGamesBtn", "wait 1", "click Task3", "click PauseBtn", "wait 1.5", "click PauseGameBtn", "click ResumeBtn", "wait 0.5");
        Assert.Equal("GameTrack", Track().clip.name);
        Assert.Equal(0f, Track().volume);

        Play.Do("click MusicBtn", "wait 0.5");
        Assert.True(Track().volume > 0f && Track().isPlaying);
    }

    [Fact]
    public void RestartReloadsMenuLoadsTheMenuAndEscapeAfterTheEndToo()
    {
        StartGame();
        TaskController first = TaskController.Instance;
        Play.Do("click PauseGameBtn", "click RestartBtn", "wait 0.1");
        Assert.Equal("MiniGamesSceneFindObjects", Application.loadedLevelName);
        // Unity's overloaded == treats a destroyed object as null, so this proves that the restart
        // rebuilt the scene and its TaskController.
        Assert.True(first == null);
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);

        Play.Do("click PauseGameBtn", "click MenuBtn");
        Assert.Equal("menu", Application.loadedLevelName);

        Play.Do("wait 0.1", "click MiniGamesBtn", "wait 1", "click Task4", "wait 0.1");
        // Task4's correct answer is the four giant planets; the short wait lets EndGameBtn appear
        // before it is clicked.
        Play.Do("click Jupiter", "click Saturn", "click Uranus", "click Neptune", "wait 0.1", "click EndGameBtn");
        Assert.Equal(Game.GameState.Win, Game.Instance.State);
        // After the game ends, Escape goes straight to the menu scene.
        Play.Do("key escape");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void NextLevelUnderAutoUnlockIsTheNextSceneInOrder()
    {
        StartGame();
        // AutoUnlock is static, and the finally block switches it off so later tests start with
        // locking in force.
        Menu.AutoUnlock = true;
        try
        {
            Play.Do("click PauseGameBtn", "click RestartBtn", "wait 0.1", "click PauseGameBtn", "click NextLevelBtn");
            Assert.Equal("MiniGamesArrangeGO", Application.loadedLevelName);
        }
        finally
        {
            Menu.AutoUnlock = false;
        }
    }
}
