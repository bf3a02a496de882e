/*
 * Builds the solar system scene: the shared game UI, a camera and the SolarSystemController, an
 * info canvas with two dropdowns, texts, a scrollbar and a font size slider, then one
 * ObjectSolarSystem per row of bodies, the moons under their planets and an asteroid ring. Rows
 * with a distance get a scene object at x equal to that distance with a label, and those with a
 * non-zero orbit speed also get a Planets component given the Sun, an orbit speed and a spin
 * speed. Every body shares the same diameter and mass texts, and each moon row is attached by
 * index to an earlier body.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 1, "SolarSystemScene": the bodies that orbit and spin, their info and the camera on them.</summary>
static class SolarSystemScene
{
    /// <summary>Name (en, ru), diameter in km, mass in kg, description (en, ru), distance from the Sun, orbit speed.</summary>
    static readonly string[,] bodies =
    {
        { "Sun", "Солнце", "1392700", "1.99×10^30", "The star at the centre of the solar system.", "Звезда в центре Солнечной системы.", "0", "0" },
        { "Mercury", "Меркурий", "4879", "3.30×10^23", "The smallest planet and the closest to the Sun.", "Самая маленькая планета, ближайшая к Солнцу.", "20", "10" },
        { "Venus", "Венера", "12104", "4.87×10^24", "The hottest planet, wrapped in thick clouds.", "Самая горячая планета под плотными облаками.", "30", "8" },
        { "Earth", "Земля", "12742", "5.97×10^24", "Our home, the only planet known to have life.", "Наш дом, единственная известная планета с жизнью.", "40", "6" },
        { "Mars", "Марс", "6779", "6.42×10^23", "The red planet with the tallest volcano.", "Красная планета с самым высоким вулканом.", "50", "5" },
        { "Jupiter", "Юпитер", "139820", "1.90×10^27", "The largest planet, a gas giant.", "Самая большая планета, газовый гигант.", "80", "3" },
        { "Saturn", "Сатурн", "116460", "5.68×10^26", "The gas giant with bright rings.", "Газовый гигант с яркими кольцами.", "100", "2.5" },
        { "Uranus", "Уран", "50724", "8.68×10^25", "The ice giant that rolls on its side.", "Ледяной гигант, вращающийся лёжа на боку.", "120", "2" },
        { "Neptune", "Нептун", "49244", "1.02×10^26", "The windiest planet, farthest from the Sun.", "Самая ветреная планета, самая далёкая от Солнца.", "140", "1.5" },
        { "Pluto", "Плутон", "2377", "1.30×10^22", "A dwarf planet beyond Neptune.", "Карликовая планета за Нептуном.", "160", "1" },
        { "Ceres", "Церера", "939", "9.38×10^20", "The largest body of the asteroid belt.", "Самое крупное тело пояса астероидов.", "62", "0" },
        { "Eris", "Эрида", "2326", "1.66×10^22", "A distant dwarf planet.", "Далёкая карликовая планета.", "180", "0" },
        { "Haumea", "Хаумеа", "1632", "4.01×10^21", "An egg-shaped dwarf planet.", "Карликовая планета в форме яйца.", "170", "0" },
        { "Makemake", "Макемаке", "1430", "3.10×10^21", "A dwarf planet of the Kuiper belt.", "Карликовая планета пояса Койпера.", "175", "0" },
        { "Asteroid belt", "Пояс астероидов", "—", "2.39×10^21", "Rocks between Mars and Jupiter.", "Камни между Марсом и Юпитером.", "", "" },
        { "Vesta", "Веста", "525", "2.59×10^20", "An asteroid of the main belt.", "Астероид главного пояса.", "", "" },
        { "Pallas", "Паллада", "512", "2.04×10^20", "An asteroid of the main belt.", "Астероид главного пояса.", "", "" },
        { "Hygiea", "Гигея", "434", "8.7×10^19", "An asteroid of the main belt.", "Астероид главного пояса.", "", "" },
        { "Juno", "Юнона", "254", "2.7×10^19", "An asteroid of the main belt.", "Астероид главного пояса.", "", "" },
    };

    /// <summary>Planet index, moon name (en, ru), description (en, ru).</summary>
    static readonly string[,] moons =
    {
        { "3", "Moon", "Луна", "Earth's only natural satellite.", "Единственный естественный спутник Земли." },
        { "4", "Phobos", "Фобос", "The larger moon of Mars.", "Больший спутник Марса." },
        { "4", "Deimos", "Деймос", "The smaller moon of Mars.", "Меньший спутник Марса." },
        { "5", "Io", "Ио", "The most volcanic world.", "Самый вулканический мир." },
        { "5", "Europa", "Европа", "An icy moon with an ocean beneath.", "Ледяной спутник с океаном подо льдом." },
        { "5", "Ganymede", "Ганимед", "The largest moon of the solar system.", "Самый большой спутник Солнечной системы." },
        { "5", "Callisto", "Каллисто", "A moon covered with craters.", "Спутник, покрытый кратерами." },
    };

    /// <summary>
    /// Made on the first build only and reused when the scene is built again.
    /// </summary>
    static GameObject[] asteroidPrefabs;

    public static void Build()
    {
        GameUi.Build();
        GameObject cam = Obj("Main Camera");
        var controller = Obj("SolarSystemController").AddComponent<SolarSystemController>();
        controller.CamGO = cam;
        controller.SwipeSpeed = 30f;
        controller.colors = "<color=#FFFFFF>";
        controller.EvSystem = Obj("EventSystem").AddComponent<EventSystem>();

        Transform canvas = Ui("InfoCanvas", null).transform;
        controller.DropSolarSystem = Ui("DropSolarSystem", canvas, -400, 320).AddComponent<Dropdown>();
        controller.DropSolarSystem.captionText = Text("Caption", controller.DropSolarSystem.transform);
        controller.DropPlanetSatellites = Ui("DropPlanetSatellites", canvas, -150, 320).AddComponent<Dropdown>();
        controller.DropPlanetSatellites.captionText = Text("SatelliteCaption", controller.DropPlanetSatellites.transform);
        // Both dropdown listeners ignore the passed value; the satellite handler gets the Dropdown
        // object instead.
        controller.DropSolarSystem.onValueChanged.AddListener(value => controller.DropDownOnValueChange());
        Dropdown satellites = controller.DropPlanetSatellites;
        satellites.onValueChanged.AddListener(value => controller.DropDownOnValuecHangerSatellites(satellites));
        controller.ScrollInfo = Ui("ScrollInfo", canvas, 500, 0).AddComponent<Scrollbar>();
        controller.InfoText = Text("InfoText", canvas, "", 400, 0);
        controller.InfoTextPro = Tmp("InfoTextPro", canvas, 400, 100);
        Text diameter = Text("DiametrText", canvas, "", 400, -200), mass = Text("MassText", canvas, "", 400, -250);
        controller.RePlanetBtn = Inactive(Button("RePlanetBtn", canvas, controller.RePlanet, -560, 250));
        GameObject sizeFonts = Ui("SizeFonts", canvas, 400, -300);
        controller.SizeFonts = sizeFonts.AddComponent<Slider>();
        // The font size slider runs from 10 to 40; its listener also ignores the value.
        controller.SizeFonts.minValue = 10;
        controller.SizeFonts.maxValue = 40;
        controller.SizeFonts.onValueChanged.AddListener(value => controller.FotsSizeChange());

        GameObject sun = Obj("Sun");
        controller.AllObject = new List<ObjectSolarSystem>();
        for (int i = 0; i < bodies.GetLength(0); i++)
        {
            // One empty option per body, added in the same loop as AllObject, keeps option i lined
            // up with AllObject[i].
            controller.DropSolarSystem.options.Add(new Dropdown.OptionData(""));
            // Diameter and mass text is built per language, Mercury giving "Diameter: 4879 km" and
            // "Mass: 3.30×10^23 kg", and every body points at the same two Text objects.
            var body = new ObjectSolarSystem
            {
                NameEN = bodies[i, 0], NameRU = bodies[i, 1],
                EnDiametr = "Diameter: " + bodies[i, 2] + " km", RuDeametr = "Диаметр: " + bodies[i, 2] + " км",
                EnMass = "Mass: " + bodies[i, 3] + " kg", RuMass = "Масса: " + bodies[i, 3] + " кг",
                EnDescript = bodies[i, 4], RuDescript = bodies[i, 5],
                DiametrText = diameter, MassText = mass,
                LocalPos = new Vector3(0, 2, -8), LocalRot = new Vector3(10, 0, 0),
                Moon = new List<ObjectSolarSystem.Moones>(),
            };
            controller.AllObject.Add(body);
            // The Sun reuses the Sun object made above and gets LocalPos (0, 20, -60) instead of
            // the default (0, 2, -8).
            if (i == 0)
            {
                body.ThisTransform = sun.transform;
                body.LocalPos = new Vector3(0, 20, -60);
            }
            else if (bodies[i, 6] != "")
            {
                // Earth, with distance 40, lands at x 40; rows with an empty distance, the
                // asteroid belt and the four asteroids, get no object here.
                GameObject planet = Obj(bodies[i, 0]);
                planet.transform.position = new Vector3(float.Parse(bodies[i, 6]), 0, 0);
                body.ThisTransform = planet.transform;
                // The label sits at local y 3 on the body and carries a CanvasLookat given the
                // camera.
                GameObject label = Ui(bodies[i, 0] + "Label", planet.transform, 0, 3);
                label.AddComponent<CanvasLookat>().Cam = cam;
                body.ThisGO = label;
                // Bodies with orbit speed "0", which are Ceres, Eris, Haumea and Makemake, stop
                // here with no Planets component.
                if (bodies[i, 7] == "0") continue;
                var motion = planet.AddComponent<Planets>();
                motion.Solar = sun;
                // Planets gets a child named after the body plus "Body"; the orbit speed is parsed
                // with the invariant culture, so "2.5" reads as 2.5 whatever the system culture.
                motion.PlanetsGO = Obj(bodies[i, 0] + "Body", planet.transform);
                motion.SpeedRotateSun = float.Parse(bodies[i, 7], System.Globalization.CultureInfo.InvariantCulture);
                motion.SpeedRotate = 20f;
            }
        }
        for (int m = 0; m < moons.GetLength(0); m++)
        {
            // Column 0 indexes AllObject: "3" is Earth, "4" Mars and "5" Jupiter, so each moon's
            // planet must be a row that got a transform above.
            ObjectSolarSystem planet = controller.AllObject[int.Parse(moons[m, 0])];
            planet.haveSetellites = true;
            GameObject moon = Obj(moons[m, 1], planet.ThisTransform);
            // Moons of one planet line up along local x from 3: Io at 3, Europa 4, Ganymede 5,
            // Callisto 6; as children they move with the planet.
            moon.transform.localPosition = new Vector3(3 + planet.Moon.Count, 0, 0);
            planet.Moon.Add(new ObjectSolarSystem.Moones
            {
                NameEN = moons[m, 1], NameRU = moons[m, 2], EnDescript = moons[m, 3], RuDescript = moons[m, 4],
                ThisTransform = moon.transform, LocalPos = new Vector3(0, 0.5f, -2),
            });
        }

        if (asteroidPrefabs == null)
        {
            asteroidPrefabs = new[] { EngineHost.Prefab("AsteroidA"), EngineHost.Prefab("AsteroidB") };
            foreach (GameObject prefab in asteroidPrefabs) prefab.AddComponent<MeshRenderer>();
        }
        var ring = Obj("Asteroids").AddComponent<Asteroids>();
        ring.Sun = sun.transform;
        // Radius 62 is the same as Ceres's distance in the table.
        ring.Radius = 62f;
        ring.count = 12;
        ring.AsteroidPrefabs = asteroidPrefabs;
        ring.Ctrl = controller;
        ring.AllChild = new List<GameObject>();
        // Index 14 is the asteroid belt row, which had no object of its own; it now points at the
        // ring's transform.
        controller.AllObject[14].ThisTransform = ring.transform;
    }
}
