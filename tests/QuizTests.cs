/*
 * Plays the find-planets quiz. StartQuiz opens a task by number from the menu, and Answer reads
 * the question and finds the planet whose PlanetsInfo value appears in it. Tasks 3 and 4 ask for a
 * set of four planets and are ended with EndGameBtn; tasks 5, 8, 11 and 12 ask five questions and
 * count misses. Results are checked through Game state, Time.timeScale, the saved Lore and Win
 * prefs, level locks and the audio log; the description panel, camera stepping and Russian text
 * are tested too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests
{
    static readonly string[] planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };

    static void StartQuiz(int taskType)
    {
        Play.Start();
        Play.Do("click MiniGamesBtn", "wait 1", "click Task" + taskType, "wait 0.1");
        Assert.Equal("MiniGamesSceneFindObjects", Application.loadedLevelName);
    }

    static string Text(string name) => Play.Get<Text>(name).text;

    /// <summary>The planet that the current question names, by its name, order, diameter or mass.</summary>
    static string Answer(int taskType)
    {
        // Task 5 compares the planet's name, 8 its distance from the Sun, 11 its diameter, and any
        // other task its mass.
        string question = Text("TextDescription");
        return planets.Single(name =>
        {
            PlanetsInfo info = Play.Get<PlanetsInfo>(name);
            string value = taskType == 5 ? info.NameEN : taskType == 8 ? info.DistantionSun : taskType == 11 ? info.Diametr : info.Mass;
            // Padding the question at the end and the value on both sides matches whole words
            // only: a value of "5" does not match "15 km". Single fails the test if no planet or
            // more than one planet matches.
            return (question + " ").Contains(" " + value + " ");
        });
    }

    [Fact]
    public void FourTerrestrialPlanetsWinAndADeselectHidesTheFinishButton()
    {
        StartQuiz(3);
        Play.Do("click Mercury", "click Venus", "click Earth", "click Mars");
        Assert.Equal("4 / 4", Text("Score"));
        Assert.NotNull(GameObject.Find("EndGameBtn"));

        // Clicking a selected planet deselects it, which lowers the score and hides the finish
        // button.
        Play.Do("click Venus");
        Assert.Equal("3 / 4", Text("Score"));
        Assert.Null(GameObject.Find("EndGameBtn"));
        Play.Do("click Venus", "wait 0.1");
        // The log is cleared so that "win 1" can only come from ending the game.
        EngineHost.AudioLog.Clear();
        Play.Do("click EndGameBtn");

        Assert.Equal(Game.GameState.Win, Game.Instance.State);
        // A win slows time to half speed instead of stopping it.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(GameObject.Find("TaskPanel"));
        Assert.Equal("Congratulations , you answered correctly !", Text("EndGameText"));
        Assert.Equal(2, PlayerPrefsHelper.GetInt("Lore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        Assert.Contains("win 1", EngineHost.AudioLog);
        // Winning task 3 unlocks level 4.
        Assert.False(Menu.isLevelLocked(4));
        Assert.Null(GameObject.Find("MercuryLabel"));

        Play.Do("wait 3");
        // Three seconds after the win, MusicPlayer has no child track left.
        Assert.Equal(0, GameObject.Find("MusicPlayer").transform.childCount);
    }

    [Fact]
    public void AWrongPlanetAmongTheFourGiantsLoses()
    {
        StartQuiz(4);
        Play.Do("click Jupiter", "click Saturn", "click Uranus", "click Earth", "wait 0.1", "click EndGameBtn");

        Assert.Equal(Game.GameState.Loss, Game.Instance.State);
        Assert.Equal("The failure , try again !!", Text("EndGameText"));
        // A loss grants no Lore and leaves level 4 locked.
        Assert.Equal(0, PlayerPrefsHelper.GetInt("Lore"));
        Assert.True(Menu.isLevelLocked(4));
    }

    [Theory]
    [InlineData(5, 2)]
    [InlineData(8, 5)]
    [InlineData(11, 5)]
    [InlineData(12, 5)]
    public void FiveRightAnswersWin(int taskType, int lore)
    {
        StartQuiz(taskType);
        for (int i = 1; i <= 5; i++)
        {
            Play.Do("click " + Answer(taskType), "wait 0.3");
            // The score is not checked after the fifth answer, which ends the quiz; the final
            // half-second wait lets the win take effect.
            if (i < 5) Assert.Equal(i + " / 5", Text("Score"));
        }
        Play.Do("wait 0.5");

        Assert.Equal(Game.GameState.Win, Game.Instance.State);
        Assert.Equal(lore, PlayerPrefsHelper.GetInt("Lore"));
    }

    [Fact]
    public void TheFourthMissLoses()
    {
        StartQuiz(11);
        foreach (string expected in new[] { "2", "1", "0", "0" })
        {
            // Clicks the first planet that is not the answer: MistakeText counts down 2, 1, 0 and
            // stays at 0 on the fourth miss.
            Play.Do("click " + planets.First(p => p != Answer(11)), "wait 0.1");
            Assert.Equal(expected, Text("MistakeText"));
        }
        // The loss is not immediate; it arrives within the following half second.
        Assert.Equal(Game.GameState.Normal, Game.Instance.State);
        Play.Do("wait 0.5");
        Assert.Equal(Game.GameState.Loss, Game.Instance.State);
    }

    [Fact]
    public void DescriptionPanelSlidesInAndTheTaskButtonTogglesItAndTheNames()
    {
        StartQuiz(3);
        Play.Do("wait 1.5");
        // Once slid in, the panel sits at y 240; TaskBtn moves it to y 20 and hides the planet
        // names, and a second click restores both.
        Assert.Equal(240f, Play.Position("TaskDescriptionPanel").y);
        Assert.True(Play.Get<Text>("MarsName").enabled);

        Play.Do("click TaskBtn", "wait 0.5");
        Assert.Equal(20f, Play.Position("TaskDescriptionPanel").y);
        Assert.False(Play.Get<Text>("MarsName").enabled);

        Play.Do("click TaskBtn", "wait 0.5");
        Assert.Equal(240f, Play.Position("TaskDescriptionPanel").y);
        Assert.True(Play.Get<Text>("MarsName").enabled);

        StartQuiz(5);
        Play.Do("wait 1.5");
        // Task 5 asks for planets by name, so the names stay hidden from the start.
        Assert.False(Play.Get<Text>("MarsName").enabled);
    }

    [Fact]
    public void CameraStepsThroughItsPointsWrappingOnlyWhileTheGameRuns()
    {
        StartQuiz(3);
        Vector3[] points = Play.Get<MiniGamesFindPlanetsController>("CameraController").CamTargetPosition;
        // LeftBtn moves the camera from its start to points[2]; a swipe one way brings it to
        // points[0] and the opposite swipe returns it to points[2].
        Play.Do("click LeftBtn", "wait 2");
        Assert.True(Play.Near(points[2], Play.Position("Main Camera")));
        Play.Do("swipe 800 400", "wait 2");
        Assert.True(Play.Near(points[0], Play.Position("Main Camera")));
        Play.Do("swipe 400 800", "wait 2");
        Assert.True(Play.Near(points[2], Play.Position("Main Camera")));

        // A swipe made while paused leaves the camera at points[2]; after resuming, RightBtn moves
        // it on to points[0].
        Play.Do("click PauseGameBtn", "swipe 800 400", "click ResumeBtn", "wait 2");
        Assert.True(Play.Near(points[2], Play.Position("Main Camera")));
        Play.Do("click RightBtn", "wait 2");
        Assert.True(Play.Near(points[0], Play.Position("Main Camera")));
    }

    [Fact]
    public void RussianCultureGivesRussianTasksAndNames()
    {
        Play.InRussian(() =>
        {
            StartQuiz(3);
            Play.Do("wait 1.5");
            Assert.Equal("Выберите земные планеты", Text("TextDescription"));
            Assert.Equal("Меркурий", Text("MercuryName"));
            StartQuiz(5);
            Assert.StartsWith("Найдите планету ", Text("TextDescription"));
            // In Russian the question ends with the target planet's NameRU, so the planet whose
            // name ends the text is the right answer.
            Play.Do("click " + planets.Single(p => Text("TextDescription").EndsWith(Play.Get<PlanetsInfo>(p).NameRU)), "wait 0.1");
            Assert.Equal("1 / 5", Text("Score"));
        });
    }
}
