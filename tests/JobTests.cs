/*
 * Each test drives the game through text commands given to Run: frames to advance, clicks on
 * labels, slider moves, focus, cancel, keyboard moves and submits. It then checks what the game
 * left behind: console output in Printed, the visible interface as text from Shown, objects found
 * in the scene, mixer levels and the Data.json save under data. Several tests call Program.Start a
 * second time to check that settings written in the first run are read back. One test builds its
 * own scene through Engine so that LoadingBar runs alone.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The game's jobs, reached from the start of example/ as a player reaches them.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartUpSavesDefaultsSpawnsTheSystemFadesInAndNextStartLoadsTheSave()
    {
        Run("frames 32");

        // With no save file yet, the game reports loading from defaults and writes them out, so
        // Data.json must already hold a master volume of 0.
        Assert.Contains("Game has been loaded from default.", Printed);
        Assert.Contains("\"masterVolume\": 0", File.ReadAllText(data + "/Data.json"));
        string[] names = Object.FindObjectsOfType<GameObject>().Select(o => o.name).ToArray();
        // Assert.Subset takes the superset first, so all four spawned clones must be among the
        // scene's object names, and other objects may be present too.
        Assert.Subset(names.ToHashSet(), new HashSet<string> { "Ads(Clone)", "Overview(Clone)", "SolarSystem(Clone)", "UserInterfaceSystem(Clone)" });
        // After 32 frames the fade image is still part-way through, and 15 more frames (47 in all)
        // must have removed its canvas.
        float fade = Named("New Canvas").transform.GetComponentInChildren<Image>().color.a;
        Assert.InRange(fade, 0.1f, 0.95f);
        Assert.Equal(30, Application.targetFrameRate);
        Run("frames 15");
        Assert.Null(Named("New Canvas"));

        // The save is overwritten before the second Program.Start, so the mixer levels checked
        // after the restart come from this file and not from defaults.
        File.WriteAllText(data + "/Data.json", "{ \"masterVolume\": -10, \"musicVolume\": -20, \"soundsVolume\": -30 }");
        Program.Start();
        Run("frames 32");
        Assert.Contains("Game has been loaded from persistent data.", Printed);
        Assert.Equal(new[] { -10f, -20f, -30f }, new[] { Mixer("masterVolume"), Mixer("musicVolume"), Mixer("soundsVolume") });
    }

    [Fact]
    public void LoadingOpensOverviewWhileItsBarMoves()
    {
        // The Image is taken before any frame runs and is kept across the scene change, so its
        // last fill can still be read once LoadingBar is gone.
        Image bar = Object.FindObjectOfType<LoadingBar>().GetComponent<Image>();

        Run("frames 31");

        Assert.InRange(bar.fillAmount, 0f, 0.1f);
        Assert.Null(Object.FindObjectOfType<LoadingBar>());
        // LifeCycle.instance is tested through Unity's object-to-bool conversion, which is false
        // for a missing or destroyed object.
        Assert.True(LifeCycle.instance);
    }

    [Fact]
    public void LoadingBarTurnsBackAtFullAndAtEmpty()
    {
        // Engine.Reset and a registered scene give LoadingBar an object of its own, at speed 10,
        // with no other game code running.
        Engine.Reset();
        Engine.RegisterScene("Bar", () => new GameObject("Bar").AddComponent<Image>().gameObject.AddComponent<LoadingBar>().speed = 10);
        Engine.LoadScene("Bar");
        Image bar = Object.FindObjectOfType<Image>();
        List<float> fills = new List<float>();
        List<float> sides = new List<float>();

        // Fill and horizontal scale are sampled after each of ten frames. The bar must empty
        // within them, and its first empty sample must come before the last, since fills[empty +
        // 1] is read.
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame();
            fills.Add(bar.fillAmount);
            sides.Add(bar.transform.localScale.x);
        }

        Assert.Equal(0f, fills.Min());
        int empty = fills.IndexOf(0f);
        // The frame after the bar empties, it fills again with scale x back at 1. The first frame
        // shows scale -1 and a fill below the starting 1, so the bar first runs down mirrored.
        Assert.True(fills[empty + 1] > 0f && sides[empty + 1] == 1f);
        Assert.Equal(-1f, sides[0]);
        Assert.True(fills[0] < 1f);
    }

    [Fact]
    public void PlanetsStandOnAlternatingSidesWithMoonAndTrailsThenSpinOrbitAndTimeSlowsDown()
    {
        Run("frames 32");
        // Index 2 is Earth, the third of the five bodies, whose priorities run 1 to 5 in list
        // order.
        List<Subject> planets = SolarSystem.instance.onlineSubjects;
        Subject earth = planets[2];
        Subject moon = Object.FindObjectsOfType<Subject>().Single(s => s.ID == "Moon");
        Quaternion spin = earth.transform.rotation;
        Vector3 place = earth.transform.position;

        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, planets.Select(p => p.priority));
        // Positions alternate in sign along x from one planet to the next. Trail time is ten
        // seconds per priority step: 10 for priority 1, up to 50 for priority 5.
        Assert.True(planets[0].transform.position.x > 0 && planets[1].transform.position.x < 0 && planets[2].transform.position.x > 0);
        Assert.Equal(new[] { 10f, 20f, 30f, 40f, 50f }, planets.Select(p => p.GetComponentInChildren<TrailRenderer>().time));
        Assert.Same(earth.transform, moon.transform.parent);
        Assert.Equal(2f, Distance(moon.transform.position, earth.transform.position), 2);
        // Time runs more than 40 times faster at first. After 150 more frames timeScale is back to
        // 1, and Earth has turned and moved over a unit along its orbit while staying 12 units
        // from the centre.
        Assert.True(Time.timeScale > 40);

        Run("frames 150");

        Assert.NotEqual(spin, earth.transform.rotation);
        Assert.True(Distance(place, earth.transform.position) > 1);
        Assert.Equal(12f, Distance(Vector3.zero, earth.transform.position), 2);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CameraLooksDownOnTheCentreEasesToTheSpotlightAndFollowsTheZoomSlider()
    {
        Run("frames 180");
        Camera camera = Overview.instance.overviewCamera;
        // A child placed one unit ahead on the camera's local z ends one unit below it, which
        // shows the camera looks straight down from 40 units off the centre.
        Transform ahead = new GameObject("Ahead").transform;
        ahead.SetParent(camera.transform);
        ahead.localPosition = new Vector3(0, 0, 1);

        Assert.Equal(40f, Distance(Vector3.zero, camera.transform.position), 1);
        Assert.Equal(-1f, ahead.position.y - camera.transform.position.y, 2);

        // Clicking Earth makes it the spotlight. Within 90 frames the camera must have closed to
        // under a quarter of its first distance from Earth's position plus its overviewOffset.
        Run("click Earth");
        Subject earth = Overview.instance.spotlight;
        float before = Distance(camera.transform.position, earth.transform.position + earth.overviewOffset);
        Run("frames 90");
        Assert.True(Distance(camera.transform.position, earth.transform.position + earth.overviewOffset) < before / 4);

        // A slide to 80 is shown and applied as given, but a slide to 10 leaves the focal length
        // at 30, the lowest value the test expects.
        Run("slide ZOOM 80", "frames 30");
        Assert.Equal(80f, camera.focalLength);
        Assert.Contains("<ZOOM 80: 80.0>", Shown());
        Run("slide ZOOM 10", "frames 30");
        Assert.Equal(30f, camera.focalLength);
    }

    [Fact]
    public void NavigationListsTheBodiesAndSelectsResetsAndOpensOptions()
    {
        Run("frames 32");
        string shown = Shown();
        // The expected text lists buttons in square brackets and sliders in angle brackets with
        // their value, one per line, in this order.
        Assert.Contains("[RESET]\n[OPTIONS]\n[Mercury]\n[Venus]\n[Earth]\n[Mars]\n[Jupiter]\n<ZOOM 50: 50.0>\nNOTE: This visual presentation was simplified.", shown);
        Assert.DoesNotContain("READ MORE", shown);

        Run("click Earth", "click Mars");
        Assert.Equal("Mars", Overview.instance.spotlight.ID);
        shown = Shown();
        Assert.Contains("[Jupiter]\nMars\n[READ MORE]\n[WIKI]\n[NASA]\n<ZOOM", shown);
        // Clicking Mars after Earth replaces the body panel rather than adding a second one, so
        // splitting on READ MORE gives exactly two pieces.
        Assert.Single(shown.Split("READ MORE").Skip(1));

        Run("click RESET");
        Assert.Null(Overview.instance.spotlight);
        Assert.DoesNotContain("READ MORE", Shown());

        Run("click OPTIONS");
        // The master slider starts at 0, matching the default save.
        Assert.Contains("<MASTER: 0.0>", Shown());
    }

    [Fact]
    public void ReadMoreShowsTheBodyAndCloseGoesBack()
    {
        Run("frames 32", "click Earth", "click READ MORE");
        // READ MORE shows the body's name and text with CLOSE, and CLOSE returns to the panel with
        // READ MORE.
        Assert.Contains("Earth\nEarth is the only planet known to hold life.\n[CLOSE]", Shown());

        Run("click CLOSE");
        Assert.Contains("Earth\n[READ MORE]", Shown());
    }

    [Fact]
    public void OpenInBrowserAsksThenYeahOpensTheAddressAndNahGoesBack()
    {
        Run("frames 32", "click Earth", "click WIKI");
        Assert.Contains("OPEN IN BROWSER? https://en.wikipedia.org/wiki/Earth\n[YEAH]\n[NAH]", Shown());

        // YEAH reaches Application.OpenURL, which the stub prints, and closes the question.
        Run("click YEAH");
        Assert.Contains("Open in browser: https://en.wikipedia.org/wiki/Earth", Printed);
        Assert.DoesNotContain("YEAH", Shown());

        // Focus and one frame bring back the navigation so that NASA can be clicked; NAH then
        // opens nothing and returns to the navigation.
        Run("focus", "frames 1", "click NASA", "click NAH");
        Assert.DoesNotContain("science.nasa.gov", Printed);
        string shown = Shown();
        Assert.Contains("[OPTIONS]", shown);
        Assert.DoesNotContain("NAH", shown);
    }

    [Fact]
    public void OptionsSetTheMixerAndAreSavedForTheNextStart()
    {
        Run("frames 32", "click OPTIONS", "slide MASTER -20", "slide MUSIC -40", "slide SOUNDS -60");
        Assert.Equal(new[] { -20f, -40f, -60f }, new[] { Mixer("masterVolume"), Mixer("musicVolume"), Mixer("soundsVolume") });
        // Each slider writes its level straight to the mixer, and the first slider's fill rect is
        // expected to have a zero size delta.
        Assert.Equal(Vector2.zero, Object.FindObjectOfType<Slider>().fillRect.sizeDelta);

        // BACK both returns to the navigation and saves, so the sounds level is in Data.json
        // before the restart reads it back into the sliders.
        Run("click BACK");
        Assert.Contains("[OPTIONS]", Shown());
        Assert.Contains("\"soundsVolume\": -60", File.ReadAllText(data + "/Data.json"));

        Program.Start();
        Run("frames 32", "click OPTIONS");
        Assert.Contains("<MASTER: -20.0>\n<MUSIC: -40.0>\n<SOUNDS: -60.0>", Shown());
    }

    [Fact]
    public void CancelLeavesOptionsAndInfoAndFocusBringsBackTheNavigation()
    {
        // Cancel leaves options for the navigation and leaves a body's text for its panel, and
        // focus from options returns to the navigation twice in a row.
        Run("frames 32", "click OPTIONS", "cancel", "frames 1");
        Assert.Contains("[OPTIONS]", Shown());

        Run("click Earth", "click READ MORE", "cancel", "frames 1");
        Assert.Contains("[READ MORE]", Shown());

        Run("click OPTIONS", "focus", "frames 1");
        Assert.Contains("[OPTIONS]", Shown());
        Run("click OPTIONS", "focus", "frames 1");
        Assert.Contains("[OPTIONS]", Shown());
    }

    [Fact]
    public void AdsStartWithTheAndroidIdAndShowEvery1800Frames()
    {
        Run("frames 32");
        Assert.Contains("Ads initialised: YOUR_ANDROID_GAME_ID, test mode False", Printed);

        // The 32 frames plus 1767 make 1799 with no ad, and frame 1800 shows one.
        Run("frames 1767");
        Assert.DoesNotContain("Ad shown", Printed);
        Run("frames 1");
        Assert.Contains("Ad shown", Printed);
    }

    [Fact]
    public void ClicksSelectionsAndDialogsPlayTheirSounds()
    {
        Run("frames 32");

        Clear();
        Run("click Earth");
        Assert.Contains("UserInterfaceSystem(Clone) plays Click at volume 1.00", Printed);
        Clear();
        Run("slide ZOOM 60");
        Assert.Contains("plays Click", Printed);
        Run("click WIKI");
        // The WIKI question plays Neutral at a volume from 0.75 to 1.00 and Select at 0.75, while
        // the clicks play at 1.00.
        Assert.Matches("plays Neutral at volume (0.7[5-9]|0.[89]|1.00)", Printed);
        Assert.Contains("plays Select at volume 0.75", Printed);
    }
}
