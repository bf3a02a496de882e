/*
 * Builds the find-the-planets quiz: the shared game UI, a camera, and eight planet objects that
 * each carry a PlanetsInfo and a floating name label. Every planet's data is written twice, into
 * its PlanetsInfo and into the TaskController's parallel lists, which are filled in the same order
 * so index i in each list names the same planet. The task panel, the task description button and
 * an inactive end-game panel go on the game's UserP canvas, and a camera controller with left and
 * right buttons steps the camera between three positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 3, "MiniGamesSceneFindObjects": the find-the-planets quiz.</summary>
static class FindPlanetsScene
{
    /// <summary>Name (en, ru), diameter in km, mass in kg, in order from the Sun.</summary>
    static readonly string[,] planets =
    {
        { "Mercury", "Меркурий", "4879", "3.30×10^23" },
        { "Venus", "Венера", "12104", "4.87×10^24" },
        { "Earth", "Земля", "12742", "5.97×10^24" },
        { "Mars", "Марс", "6779", "6.42×10^23" },
        { "Jupiter", "Юпитер", "139820", "1.90×10^27" },
        { "Saturn", "Сатурн", "116460", "5.68×10^26" },
        { "Uranus", "Уран", "50724", "8.68×10^25" },
        { "Neptune", "Нептун", "49244", "1.02×10^26" },
    };

    public static void Build()
    {
        Game game = GameUi.Build();
        GameObject cam = Obj("Main Camera");
        cam.transform.position = new Vector3(10, 5, -40);

        var task = Obj("TaskController").AddComponent<TaskController>();
        // The array length 8 and the loop bound below both match the table's row count; a row
        // added to the table needs both changed.
        task.PlanetsMassive = new GameObject[8];
        task.AllPlanets = new List<GameObject>();
        task.AllPlanetsNameRU = new List<string>();
        task.AllPlanetsNameEN = new List<string>();
        task.AllPlanetsDiametr = new List<string>();
        task.AllPlanetsMass = new List<string>();
        task.AllPlanetsDistSun = new List<string>();
        task.SelectPlanets = new List<GameObject>();
        for (int i = 0; i < 8; i++)
        {
            GameObject planet = Obj(planets[i, 0], null, typeof(MeshRenderer));
            var info = planet.AddComponent<PlanetsInfo>();
            info.NameEN = planets[i, 0];
            info.NameRU = planets[i, 1];
            info.Diametr = planets[i, 2];
            info.Mass = planets[i, 3];
            // The distance is the 1-based order from the Sun, not a measure: Mercury gets "1",
            // Neptune "8".
            info.DistantionSun = (i + 1).ToString();
            // The label is a Ui object at local y 6 on the planet, holding the name text.
            info.NamePlanets = Text(planets[i, 0] + "Name", Ui(planets[i, 0] + "Label", planet.transform, 0, 6).transform);
            task.PlanetsMassive[i] = planet;
            task.AllPlanets.Add(planet);
            task.AllPlanetsNameEN.Add(info.NameEN);
            task.AllPlanetsNameRU.Add(info.NameRU);
            task.AllPlanetsDiametr.Add(info.Diametr);
            task.AllPlanetsMass.Add(info.Mass);
            task.AllPlanetsDistSun.Add(info.DistantionSun);
        }

        Transform canvas = game.UserP.transform;
        task.TaskPanel = Ui("TaskPanel", canvas, 0, -250);
        Transform panel = task.TaskPanel.transform;
        task.TextDescription = Text("TextDescription", panel, "", 0, 40);
        task.Score = Text("Score", panel, "", 400, 40);
        // The end button starts hidden; it calls the task's EndGame.
        task.EndGameBtn = Inactive(Button("EndGameBtn", panel, task.EndGame, 400, -20));
        task.MistakeIcon = Inactive(Ui("MistakeIcon", panel, -400, 40));
        task.MistakeText = Text("MistakeText", task.MistakeIcon.transform);
        task.TaskDescriptionPanel = Ui("TaskDescriptionPanel", canvas, 0, 400);
        Button("TaskBtn", task.TaskDescriptionPanel.transform, task.BtnTaskClick);

        task.EndGamePanel = Inactive(Ui("EndGamePanel", canvas));
        task.EndGameText = Text("EndGameText", task.EndGamePanel.transform, "", 0, 100);
        // The end panel's buttons call the Game's own menu and restart handlers.
        Button("EndMenuBtn", task.EndGamePanel.transform, game.OnMenuButton_Click, -100, -100);
        Button("EndRestartBtn", task.EndGamePanel.transform, game.OnRestartButton_Click, 100, -100);

        var cameraController = Obj("CameraController").AddComponent<MiniGamesFindPlanetsController>();
        cameraController.CamGO = cam;
        // The first target equals the camera's starting position.
        cameraController.CamTargetPosition = new[] { new Vector3(10, 5, -40), new Vector3(-20, 5, -30), new Vector3(40, 5, -30) };
        Button("LeftBtn", canvas, cameraController.LeftBtnClick, -560, 0);
        Button("RightBtn", canvas, cameraController.RightBtnClick, 560, 0);
    }
}
