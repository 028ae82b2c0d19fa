/*
 * The game's parts are called directly here: UserInterfaceSystem content and event triggers,
 * LifeCycle scene changes, CustomSwitch, SubjectUtility searches and Sounds. Run commands add
 * clicks, keyboard moves and submits around those calls. Each check reads the console through
 * Printed, the interface text through Shown, or the selected label through Selected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts that the game offers to its callers and to keyboard and gamepad players.
/// </summary>
public class PartTests : GameTest
{
    public PartTests()
    {
        // xUnit builds a new instance for each test, so every test starts after these 32 frames
        // with the navigation listed.
        Run("frames 32");
    }

    [Fact]
    public void NoticePlaysItsSoundSelectsAllRightAndGoesBackWhenItCan()
    {
        UserInterfaceSystem ui = UserInterfaceSystem.Instance;
        // Init plays Neutral and selects ALL RIGHT at once, before any frame runs, while the
        // headline set afterwards shows after a frame.
        UIE_Announce notice = (UIE_Announce)ui.LetUIE(typeof(UIE_Announce));
        notice.Init();
        notice.headline.text = "WELCOME";

        Assert.Contains("plays Neutral", Printed);
        Assert.Equal("ALL RIGHT", Selected);
        Run("frames 1");
        Assert.Contains("WELCOME\n[ALL RIGHT]", Shown());
        Run("click ALL RIGHT");
        // With no previousUIE set, ALL RIGHT leaves no button on screen.
        Assert.DoesNotContain("[", Shown());

        notice = (UIE_Announce)ui.LetUIE(typeof(UIE_Announce));
        // With the navigation as previousUIE, ALL RIGHT returns to it after one frame.
        notice.previousUIE = ui.GetContent(typeof(UIE_Navigation));
        notice.Init();
        Run("click ALL RIGHT", "frames 1");
        string shown = Shown();
        Assert.Contains("[OPTIONS]", shown);
        Assert.DoesNotContain("ALL RIGHT", shown);
    }

    [Fact]
    public void SceneChangeFadesToBlackThenStartsTheGameAgainWithTheSavedSettings()
    {
        // These 20 frames, after the 32 from the constructor, make 52 before LetScene is called.
        Run("frames 20");
        LifeCycle first = LifeCycle.instance;
        first.LetScene("Overview");

        Run("frames 5");
        Assert.True(first);
        // Five frames in, the old LifeCycle still exists and the fade alpha is between 0.4 and
        // 0.8. Six more frames destroy it and a new instance takes its place, and one frame after
        // that the saved settings are loaded.
        Assert.InRange(Named("New Canvas").transform.GetComponentInChildren<Image>().color.a, 0.4f, 0.8f);

        Run("frames 6");
        Assert.False(first);
        Assert.NotSame(first, LifeCycle.instance);
        Run("frames 1");
        Assert.Contains("Game has been loaded from persistent data.", Printed);
    }

    [Fact]
    public void SwitchFlipsOnEachClickWithItsLabelAndColours()
    {
        CustomSwitch customSwitch = new CustomSwitch();
        customSwitch.Init("SOUND", UserInterfaceSystem.Instance.canvas.transform);
        ButtonColors[] colors = UserInterfaceSystem.Instance.style.buttonColors;

        // The first click turns the switch on and renames its button ON with the first colour set.
        // The second click therefore has to name ON, and it gives OFF with the second colour set.
        Run("click SOUND");
        Assert.True(customSwitch.value);
        Assert.Equal("ON", customSwitch.customButton.label.text);
        Assert.Equal(colors[0].colors, customSwitch.customButton.button.colors);

        Run("click ON");
        Assert.False(customSwitch.value);
        Assert.Equal("OFF", customSwitch.customButton.label.text);
        Assert.Equal(colors[1].colors, customSwitch.customButton.button.colors);
    }

    [Fact]
    public void BodySearchFindsByNameIdGroupAndPriorityOrGivesNull()
    {
        List<Subject> online = SolarSystem.instance.onlineSubjects;

        // Find matches the game object's name, so Earth(Clone) finds Earth while the bare ID does
        // not. The FindAllWith searches give null, not an empty list, when nothing matches.
        Assert.Equal("Earth", SubjectUtility.Find(online, "Earth(Clone)").ID);
        Assert.Null(SubjectUtility.Find(online, "Earth"));
        Assert.Equal("Mars", SubjectUtility.FindAllWithID(online, "Mars").Single().ID);
        Assert.Null(SubjectUtility.FindAllWithID(online, "Pluto"));
        // Four online bodies are in the terrestrial planet group, and Earth alone has priority 3.
        Assert.Equal(4, SubjectUtility.FindAllWithGroup(online, "Terrestrial planet").Count);
        Assert.Null(SubjectUtility.FindAllWithGroup(online, "Dwarf planet"));
        Assert.Equal("Earth", SubjectUtility.FindAllWithPriority(online, 3).Single().ID);
        Assert.Null(SubjectUtility.FindAllWithPriority(online, 9));
    }

    [Fact]
    public void SoundsPlayOneOfTheirClipsOnTheGivenOwnOrSharedSource()
    {
        Sounds sounds = new Sounds();
        List<AudioClip> clips = new List<AudioClip> { new AudioClip { name = "A" }, new AudioClip { name = "B" } };
        Clear();

        // A null or empty clip list prints nothing.
        sounds.Play(null);
        sounds.Play(new List<AudioClip>());
        Assert.Equal("", Printed);

        for (int i = 0; i < 40; i++) { sounds.Play(clips); }
        // The anchored pattern requires exactly 40 lines, each on the shared
        // UserInterfaceSystem(Clone) source with clip A or B at a volume from 0.75 to 1.00, and
        // both clips must turn up.
        Assert.Matches("^(UserInterfaceSystem\\(Clone\\) plays [AB] at volume (0.7[5-9]|0.[89].|1.00)\n){40}$", Printed);
        Assert.Contains("plays A", Printed);
        Assert.Contains("plays B", Printed);

        // Once audioSource is set, Play uses it, and a source passed in is used in its place.
        sounds.audioSource = new GameObject("Own").AddComponent<AudioSource>();
        sounds.Play(clips);
        sounds.Play(clips, new GameObject("Given").AddComponent<AudioSource>());
        Assert.Matches("Own plays [AB].*\nGiven plays [AB].*\n$", Printed);
    }

    [Fact]
    public void KeyboardMovesBetweenYeahAndNahSubmitsAndTheLostSelectionComesBack()
    {
        Run("click Earth", "click WIKI");
        Assert.Equal("YEAH", Selected);

        // From YEAH, left moves to NAH, and right then up ends back on YEAH.
        Run("move left");
        Assert.Equal("NAH", Selected);
        Run("move right", "move up");
        Assert.Equal("YEAH", Selected);

        // A selection cleared to null is put back on YEAH by the next frame.
        EventSystem.current.SetSelectedGameObject(null);
        Run("frames 1");
        Assert.Equal("YEAH", Selected);

        // Submit acts on the selected YEAH as a click would.
        Run("submit");
        Assert.Contains("Open in browser: https://en.wikipedia.org/wiki/Earth", Printed);
    }

    [Fact]
    public void SetEventTriggerPlaysTheSelectSoundOnSelectAndTheClickSoundOnSubmit()
    {
        GameObject target = new GameObject("Target");
        // Selecting the wired target plays Select once with nothing else printed, through the
        // stub's Select event, and Engine.Submit then plays Click.
        UserInterfaceSystem.Instance.SetEventTrigger(target);
        Clear();

        EventSystem.current.SetSelectedGameObject(target);
        Assert.Equal("UserInterfaceSystem(Clone) plays Select at volume 1.00\n", Printed);
        Engine.Submit();
        Assert.EndsWith("plays Click at volume 1.00\n", Printed);
    }
}
