/*
 * Drives the solar-system viewer, which StartSolarSystem opens from the menu. Tests select entries
 * in the DropSolarSystem and DropPlanetSatellites dropdowns and then check the caption, the info
 * and size texts, and the camera's parent and offset. They also cover swipes that orbit the
 * camera, the font-size slider kept across runs, bodies orbiting and spinning, and Russian texts.
 * Camera() returns the Main Camera transform, and its parent is the body in focus.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SolarSystemTests
{
    static void StartSolarSystem()
    {
        Play.Start();
        Play.Do("click SolarSystemBtn", "wait 1");
        Assert.Equal("SolarSystemScene", Application.loadedLevelName);
    }

    static string Info() => Play.Get<TextMeshProUGUI>("InfoTextPro").text;

    static Transform Camera() => GameObject.Find("Main Camera").transform;

    [Fact]
    public void StartSelectsTheFirstObjectAndAPlanetShowsItsInfoWithTheCameraUnderIt()
    {
        StartSolarSystem();
        Dropdown list = Play.Get<Dropdown>("DropSolarSystem");
        // Option 3 is Earth and option 18 is Juno; option 0, the Sun, is selected at start.
        Assert.Equal("Earth", list.options[3].text);
        Assert.Equal("Juno", list.options[18].text);
        Assert.Equal(0, list.value);
        Assert.Equal("Sun", Play.Get<Text>("Caption").text);
        Assert.Equal("<color=#FFFFFF> The star at the centre of the solar system.", Info());
        Assert.Equal("Diameter: 1392700 km", Play.Get<Text>("DiametrText").text);
        Assert.Equal("Sun", Camera().parent.name);
        // The Sun is viewed from (0, 20, -60), while Venus is viewed from (0, 2, -8) with a
        // 10-degree downward tilt.
        Assert.Equal(new Vector3(0, 20, -60), Camera().localPosition);
        // The Sun has no satellites, so their dropdown is absent.
        Assert.Null(GameObject.Find("DropPlanetSatellites"));

        Play.Do("select DropSolarSystem 2");
        Assert.Equal("<color=#FFFFFF> The hottest planet, wrapped in thick clouds.", Info());
        Assert.Equal("Mass: 4.87×10^24 kg", Play.Get<Text>("MassText").text);
        Assert.Equal("Venus", Camera().parent.name);
        Assert.Equal(new Vector3(0, 2, -8), Camera().localPosition);
        Assert.Equal(10f, Camera().localEulerAngles.x, 2);
    }

    [Fact]
    public void SatellitesListAMoonShowsItsInfoAndNoneOrRePlanetReturnToThePlanet()
    {
        StartSolarSystem();
        Play.Do("select DropSolarSystem 5");
        // Selecting Jupiter, option 5, fills the satellites dropdown with None followed by its
        // four moons.
        Assert.Equal(new[] { "None", "Io", "Europa", "Ganymede", "Callisto" }, Play.Get<Dropdown>("DropPlanetSatellites").options.Select(o => o.text));

        Play.Do("select DropPlanetSatellites 3");
        Assert.Equal("<color=#FFFFFF> The largest moon of the solar system.", Info());
        Assert.Equal("Ganymede", Camera().parent.name);
        // While a moon is in focus, RePlanetBtn is shown and the planet's label is hidden.
        Assert.NotNull(GameObject.Find("RePlanetBtn"));
        Assert.Null(GameObject.Find("JupiterLabel"));

        // Choosing None returns the focus and info to the planet.
        Play.Do("select DropPlanetSatellites 0");
        Assert.Equal("Jupiter", Camera().parent.name);
        Assert.Equal("<color=#FFFFFF> The largest planet, a gas giant.", Info());
        Assert.Null(GameObject.Find("RePlanetBtn"));

        // RePlanetBtn also resets the satellites dropdown to None and restores the label.
        Play.Do("select DropPlanetSatellites 1", "click RePlanetBtn");
        Assert.Equal("Jupiter", Camera().parent.name);
        Assert.Equal(0, Play.Get<Dropdown>("DropPlanetSatellites").value);
        Assert.NotNull(GameObject.Find("JupiterLabel"));
    }

    [Fact]
    public void FontSizeSliderSetsTheInfoFontAndIsRememberedAfterARestart()
    {
        StartSolarSystem();
        // The info font starts at size 20, and the slider sets the size directly.
        Assert.Equal(20f, Play.Get<TextMeshProUGUI>("InfoTextPro").fontSize);
        Play.Do("slide SizeFonts 30");
        Assert.Equal(30f, Play.Get<TextMeshProUGUI>("InfoTextPro").fontSize);

        // Two runs share one prefs folder, so the 34 set in the first run is read back in the
        // second.
        Play.Program("click SolarSystemBtn\nwait 1\nslide SizeFonts 34\nquit\n");
        Assert.Matches("SizeFonts .*value 34", Play.Program("click SolarSystemBtn\nwait 1\nshow\n"));
    }

    [Fact]
    public void ASwipeOrbitsTheCameraRoundThePlanetButNotRoundAMoon()
    {
        StartSolarSystem();
        Play.Do("select DropSolarSystem 3", "swipe 800 400");
        Vector3 offset = Camera().localPosition;
        Assert.NotEqual(new Vector3(0, 2, -8), offset);
        // The swipe changes only the horizontal angle: the distance stays |(0, 2, -8)| ≈ 8.246 and
        // the height stays 2.
        Assert.Equal(new Vector3(0, 2, -8).magnitude, offset.magnitude, 3);
        Assert.Equal(2f, offset.y, 3);

        Play.Do("select DropPlanetSatellites 1", "swipe 800 400");
        // For a moon, the swipe leaves the fixed offset (0, 0.5, -2) unchanged.
        Assert.Equal(new Vector3(0, 0.5f, -2), Camera().localPosition);
    }

    [Fact]
    public void PlanetsOrbitAndSpinTheRingHoldsTheAnchorsAndLabelsFaceTheCamera()
    {
        StartSolarSystem();
        Transform earth = GameObject.Find("Earth").transform, body = GameObject.Find("EarthBody").transform;
        Vector3 position = earth.position;
        Quaternion spin = body.localRotation;
        Play.Do("wait 1");
        Assert.NotEqual(position, earth.position);
        // Earth's world position stays 40 from the origin while it moves, so it orbits on a
        // circle.
        Assert.Equal(40f, earth.position.magnitude, 2);
        Assert.NotEqual(spin.z, body.localRotation.z);

        Transform ring = GameObject.Find("Asteroids").transform;
        Assert.Equal(11, ring.childCount);
        var controller = Play.Get<SolarSystemController>("SolarSystemController");
        for (int k = 0; k < 4; k++)
            Assert.Same(ring.GetChild(3 + 2 * k), controller.AllObject[15 + k].ThisTransform);
        // Dropdown option 16 selects AllObject[16], so the camera moves under ring child 5.
        Play.Do("select DropSolarSystem 16");
        Assert.Same(ring.GetChild(5), Camera().parent);

        Transform label = GameObject.Find("MarsLabel").transform;
        Vector3 toCamera = Camera().position - label.position;
        // Zeroing y tests only the horizontal facing; a dot product above 0.999 means the label
        // points within about 2.6 degrees of the camera.
        toCamera.y = 0;
        Assert.True(Vector3.Dot(label.forward, toCamera.normalized) > 0.999f);
    }

    [Fact]
    public void RussianCultureGivesRussianNamesAndTexts()
    {
        Play.InRussian(() =>
        {
            StartSolarSystem();
            Assert.Equal("Земля", Play.Get<Dropdown>("DropSolarSystem").options[3].text);
            Play.Do("select DropSolarSystem 3", "select DropPlanetSatellites 1");
            Assert.Equal("Луна", Play.Get<Text>("SatelliteCaption").text);
            Assert.Equal("<color=#FFFFFF> Единственный естественный спутник Земли.", Info());
            Assert.Equal("Диаметр: 12742 км", Play.Get<Text>("DiametrText").text);

            // The fresh start still runs under the Russian culture, so the encyclopedia's buttons
            // and descriptions are in Russian.
            Play.Start();
            Play.Do("click EncyclopedyBtn", "wait 1", "click Комета");
            Assert.Equal("Глыба льда и пыли с длинным хвостом.", Play.Get<TextMeshProUGUI>("AllDescription").text);
        });
    }
}
