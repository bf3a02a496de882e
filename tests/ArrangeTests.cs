/*
 * xUnit tests that play the Arrange mini-game through Play's scripted commands and then check
 * texts, positions, button alpha, stored prefs, the audio log and the camera's x position. The
 * commands are clicks on named objects, waits in seconds and swipes. Each test first calls
 * StartArrange, which starts play, goes from the menu into the mini-game and asserts that
 * MiniGamesArrangeGO is the loaded scene. Clicking every planet button in the order of the order
 * array wins, and a run that swaps the first two planets loses.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArrangeTests
{
    /// <summary>
    /// The click order of the winning test; AnyOtherOrderLoses uses the same list with Mercury and
    /// Venus swapped.
    /// </summary>
    static readonly string[] order = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune", "Pluto" };

    static void StartArrange()
    {
        Play.Start();
        Play.Do("click MiniGamesBtn", "wait 1", "click Arrange", "wait 0.1");
        Assert.Equal("MiniGamesArrangeGO", Application.loadedLevelName);
    }

    static float CameraX() => GameObject.Find("Main Camera").transform.position.x;

    [Fact]
    public void PlacingAndTakingBackThenTheRightOrderWins()
    {
        StartArrange();
        Assert.Equal("Arrange the planets of the solar system as the distance from them to the sun!", Play.Get<Text>("TaskInfoText").text);
        Assert.Equal("Neptune", Play.Get<Text>("NeptuneText").text);

        // Placing a planet moves it to the first slot's position and dims its button's material to
        // alpha 50/255.
        Play.Do("click VenusBtn");
        Assert.Equal(GameObject.Find("Slot1").transform.position, GameObject.Find("Venus").transform.position);
        Assert.Equal(50f / 255f, Play.Get<MeshRenderer>("VenusBtn").material.color.a, 3);
        // A second click on the same button takes the planet back to its start at (0, -20, 0) and
        // restores full alpha.
        Play.Do("click VenusBtn");
        Assert.Equal(new Vector3(0, -20, 0), GameObject.Find("Venus").transform.position);
        Assert.False(Play.Get<PositionPlanets>("Slot1").Empty);
        Assert.Equal(1f, Play.Get<MeshRenderer>("VenusBtn").material.color.a);

        // Cleared so that the later check for "win 1" can only match a sound started by the
        // winning run.
        EngineHost.AudioLog.Clear();
        foreach (string planet in order) Play.Do("click " + planet + "Btn");

        Assert.Equal(Game.GameState.Win, Game.Instance.State);
        Assert.Null(GameObject.Find("ScrollView"));
        Assert.Null(GameObject.Find("TaskPanel"));
        Assert.Equal("Congratulations , you answered correctly !", Play.Get<Text>("EndGameText").text);
        // The win is recorded twice: through PlayerPrefsHelper under Lore and directly in
        // PlayerPrefs under Win.
        Assert.Equal(1, PlayerPrefsHelper.GetInt("Lore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        Assert.Contains("win 1", EngineHost.AudioLog);
        // After the game ends, the same swipe that moves the camera past 3.5 in the drag test
        // leaves it at its starting 1.7.
        Play.Do("swipe 800 300");
        Assert.Equal(1.7f, CameraX());
    }

    [Fact]
    public void AnyOtherOrderLoses()
    {
        StartArrange();
        foreach (string planet in new[] { "Venus", "Mercury", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune", "Pluto" })
            Play.Do("click " + planet + "Btn");

        Assert.Equal(Game.GameState.Loss, Game.Instance.State);
        Assert.Equal("The failure , try again !!", Play.Get<Text>("EndGameText").text);
        Assert.Equal(0, PlayerPrefsHelper.GetInt("Lore"));
    }

    [Fact]
    public void DraggingMovesTheCameraButNoStepStartsBeyondItsBounds()
    {
        StartArrange();
        // A swipe given as 400 800 leaves the camera at its starting x of 1.7, while 800 300 moves
        // it past 3.5.
        Play.Do("swipe 400 800");
        Assert.Equal(1.7f, CameraX());
        Play.Do("swipe 800 300");
        Assert.True(CameraX() > 3.5f);
        // However many swipes follow, the camera stops at an x of at least 27 and below 27.5.
        for (int i = 0; i < 20; i++) Play.Do("swipe 800 300");
        Assert.True(CameraX() >= 27f && CameraX() < 27.5f);
    }

    [Fact]
    public void RussianCultureGivesRussianTaskAndNames()
    {
        Play.InRussian(() =>
        {
            StartArrange();
            Assert.StartsWith("Расставьте планеты", Play.Get<Text>("TaskInfoText").text);
            Assert.Equal("Плутон", Play.Get<Text>("PlutoText").text);
        });
    }
}
