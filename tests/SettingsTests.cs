/*
 * Checks Settings' defaults and their persistence through ReadPrefs, that returning to the menu
 * leaves one root Settings object, and that PlayerPrefsHelper stores a Vector3 under three float
 * keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests
{
    public SettingsTests()
    {
        // xUnit builds a new instance for each test, so every test starts with no saved prefs.
        PlayerPrefsHelper.DeleteAll();
    }

    [Fact]
    public void DefaultsAreOnAtFullVolumeAndAToggleSurvivesReadPrefs()
    {
        Settings.ReadPrefs();
        Assert.True(Settings.SoundEnabled);
        Assert.True(Settings.MusicEnabled);
        Assert.Equal(1f, Settings.SoundVolume);
        Assert.Equal(1f, Settings.MusicVolume);

        Settings.SetSoundEnabled(false);
        Settings.SetMusicVolume(0.25f);
        // ReadPrefs reloads from saved prefs, so the sound toggle and the 0.25 music volume were
        // both written when they were set.
        Settings.ReadPrefs();

        Assert.False(Settings.SoundEnabled);
        Assert.True(Settings.MusicEnabled);
        Assert.Equal(0.25f, Settings.MusicVolume);
    }

    [Fact]
    public void ReturningToTheMenuKeepsOneSettingsObject()
    {
        Play.Start();
        Play.Do("click SolarSystemBtn", "wait 0.5", "click PauseGameBtn", "click MenuBtn", "wait 0.5");
        Assert.Equal("menu", Application.loadedLevelName);
        // Settings comes back with the menu scene, but only one copy remains at the root.
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), go => go.name == "Settings");
    }

    [Fact]
    public void Vector3RoundTripsThroughThreeKeys()
    {
        PlayerPrefsHelper.SetVector3("pos", new Vector3(1.5f, -2f, 3f));

        Assert.Equal(new Vector3(1.5f, -2f, 3f), PlayerPrefsHelper.GetVector3("pos"));
        // The vector is saved as pos.x, pos.y and pos.z and not under "pos" itself; a missing
        // vector returns the given default.
        Assert.False(PlayerPrefsHelper.HasKey("pos"));
        Assert.Equal(-2f, PlayerPrefsHelper.GetFloat("pos.y"));
        Assert.Equal(new Vector3(7f, 8f, 9f), PlayerPrefsHelper.GetVector3("other", new Vector3(7f, 8f, 9f)));
    }
}
