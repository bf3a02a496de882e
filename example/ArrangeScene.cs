/*
 * Builds the arrange mini-game: the shared game UI, a camera, an ArrangeTaskController and, for
 * each of nine names, an empty slot, a planet waiting at StartPos and a button under ScrollView
 * that points at that planet. Index i in NamePlanets ties slot i, planet i, button i and text i
 * together, so the order of the names is the order of the slots along x.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 4, "MiniGamesArrangeGO": arrange the planets in order from the Sun.</summary>
static class ArrangeScene
{
    public static void Build()
    {
        Game game = GameUi.Build();
        GameObject cam = Obj("Main Camera");
        cam.transform.position = new Vector3(1.7f, 2, -10);

        var task = Obj("ArrangeTaskController").AddComponent<ArrangeTaskController>();
        task.CamerGO = cam;
        // Every planet is created at this point, below the slots, rather than in a slot.
        task.StartPos = new Vector3(0, -20, 0);
        task.NamePlanets = new[] { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune", "Pluto" };
        task.PlanetsPosition = new GameObject[9];

        Transform canvas = game.UserP.transform;
        task.TaskPanel = Ui("TaskPanel", canvas, 0, 250);
        task.TaskInfoText = Text("TaskInfoText", task.TaskPanel.transform);
        task.EndGamePanel = Inactive(Ui("EndGamePanel", canvas));
        task.EndGameText = Text("EndGameText", task.EndGamePanel.transform, "", 0, 100);
        Button("EndMenuBtn", task.EndGamePanel.transform, game.OnMenuButton_Click, -100, -100);
        Button("EndRestartBtn", task.EndGamePanel.transform, game.OnRestartButton_Click, 100, -100);
        task.ScrollView = Obj("ScrollView");

        var texts = new Text[9];
        for (int i = 0; i < 9; i++)
        {
            string name = task.NamePlanets[i];
            GameObject slot = Obj("Slot" + (i + 1));
            // Slots step 3 units along x from x 3: Mercury's slot is at 3, and Pluto's, with i 8,
            // is at 27.
            slot.transform.position = new Vector3(3 + 3 * i, 0, 0);
            slot.AddComponent<PositionPlanets>();
            task.PlanetsPosition[i] = slot;

            GameObject planet = Obj(name);
            planet.transform.position = task.StartPos;

            GameObject button = Obj(name + "Btn", task.ScrollView.transform, typeof(MeshRenderer));
            // Buttons stack 3 units apart downwards inside ScrollView, the first at local y 0.
            button.transform.localPosition = new Vector3(0, -3 * i, 0);
            var click = button.AddComponent<ClickPlanets>();
            click.AllMeshRend = new[] { button.GetComponent<MeshRenderer>() };
            click.TargetPlanets = planet;
            texts[i] = Text(name + "Text", button.transform);
        }
        // The texts go to the named fields in NamePlanets order, so index 6, "Uranus", lands in
        // UranText.
        task.MercuryText = texts[0];
        task.VenusText = texts[1];
        task.EarthText = texts[2];
        task.MarsText = texts[3];
        task.JupiterText = texts[4];
        task.SaturnText = texts[5];
        task.UranText = texts[6];
        task.NeptunText = texts[7];
        task.PlutoText = texts[8];
    }
}
