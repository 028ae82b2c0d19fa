// Plays the engine's part: builds in code the assets and scenes that the engine's editor would
// make, runs the frames, turns typed lines into the player's input and prints what the screen
// would show. All that the game does comes from src/.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    private static bool focused;
    private static UIE_Navigation navigation;

    /// <summary>
    /// Reads standard input one line at a time until it ends, when ReadLine gives null, and hands
    /// each line to Run.
    /// </summary>
    public static void Main()
    {
        Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // start: assets first, then the scenes, and the game opens in Loading

    public static void Start()
    {
        // Reset marks every object from an earlier run destroyed and empties the engine's lists,
        // so calling Start again begins from nothing.
        Engine.Reset();
        focused = true;
        // Assets runs while no scene has loaded, so the objects it builds stay out of the scene:
        // FindObjectsOfType cannot see them, and their behaviours get no Awake until a copy is
        // instantiated after a load.
        Assets();
        // The scene builders are only stored here; LoadScene marks a scene loaded and then calls
        // the named builder, so that builder's objects join the scene and wake.
        Engine.RegisterScene("Loading", LoadingScene);
        Engine.RegisterScene("Overview", OverviewScene);
        Engine.LoadScene("Loading");
    }

    // typed input: one action a line, then one frame

    public static void Run(string line)
    {
        // Splitting drops empty entries, so extra spaces do no harm; rest is every word after the
        // first, joined by single spaces. An empty line gives a null command, which falls to the
        // unknown case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));

        switch (words.FirstOrDefault())
        {
            case "show":
                // show prints the screen and returns before the frame at the end, so it never
                // advances time.
                Show();
                return;
            case "frames":
                // The loop runs n - 1 frames and the frame after the switch makes n: frames 3
                // gives three frames, and frames 0 or 1 gives one. Text that is not a whole number
                // makes int.Parse throw.
                for (int i = 1; i < int.Parse(rest); i++) { Engine.Frame(); }
                break;
            case "click":
                // The whole label must match exactly; when nothing matches, Find prints so and
                // returns null, the click is skipped, and the frame still runs.
                Button button = Find<Button>(rest, false);
                if (button) { Engine.Click(button.gameObject); }
                break;
            case "slide":
                // Every word between the command and the last one is the label, matched as a
                // prefix; the last word is the value. For example, slide Volume 0.5 looks for a
                // label starting with Volume and sets 0.5.
                Slider slider = Find<Slider>(string.Join(" ", words.Skip(1).SkipLast(1)), true);
                if (slider)
                {
                    // Invariant culture means '.' is always the decimal point, whatever the
                    // machine's locale.
                    slider.value = float.Parse(words.Last(), CultureInfo.InvariantCulture);
                    // The value is set before the click is raised, so any PointerClick handler on
                    // the slider reads the new value.
                    Engine.Click(slider.gameObject);
                }
                break;
            case "cancel":
                Engine.Press("Cancel");
                break;
            case "focus":
                // Each focus line flips the flag, which Start sets to true, and sends
                // OnApplicationFocus with the new state to every behaviour.
                focused = !focused;
                Engine.Focus(focused);
                break;
            case "move":
                Engine.Move(rest);
                break;
            case "submit":
                Engine.Submit();
                break;
            default:
                Console.WriteLine("Unknown line: " + line);
                return;
        }
        // Each handled line is followed by exactly one frame, so Start, Update, coroutines and
        // pending destroys play out before the next line is read.
        Engine.Frame();
    }

    private static T Find<T>(string label, bool isPrefix) where T : Component
    {
        // Only undestroyed objects of the loaded scene are searched, in the order they were added.
        // The first control whose nearest Text, on itself or below it, matches is returned.
        foreach (T control in Object.FindObjectsOfType<T>())
        {
            Text text = control.GetComponentInChildren<Text>();
            if (text && (isPrefix ? text.text.StartsWith(label) : text.text == label)) { return control; }
        }
        Console.WriteLine("Nothing is labelled " + label);
        return null;
    }

    // what the screen would show

    private static void Show()
    {
        // The fill amount is printed to two decimals; a scene with no LoadingBar prints no line
        // for it.
        LoadingBar bar = Object.FindObjectOfType<LoadingBar>();
        if (bar) { Console.WriteLine("Loading bar: " + bar.GetComponent<Image>().fillAmount.ToString("0.00")); }

        // The interface is walked from its canvas only once the system exists; in the Loading
        // scene it does not.
        if (UserInterfaceSystem.Instance) { ShowControls(UserInterfaceSystem.Instance.canvas.transform); }

        foreach (Subject subject in Object.FindObjectsOfType<Subject>())
        {
            Console.WriteLine(subject.ID + " at " + Format(subject.transform.position));
        }
        if (Overview.instance)
        {
            Camera camera = Overview.instance.overviewCamera;
            Console.WriteLine("Camera at " + Format(camera.transform.position) + ", focal length " + camera.focalLength.ToString("0.0"));
        }
        Console.WriteLine("Time scale: " + Time.timeScale.ToString("0.00"));
    }

    /// <summary>
    /// Walks the children depth-first, in order. A Button prints as [label] and a Slider as
    /// &lt;label: value&gt;, and neither is walked further, since their Text has already become the
    /// label. Any other child prints its text only if it carries a Text itself, then has its own
    /// children walked.
    /// </summary>
    private static void ShowControls(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Text text = child.GetComponentInChildren<Text>();
            // Line breaks become spaces so each control stays on one output line. A control with
            // no Text below it gets an empty label, printed as [].
            string label = text ? text.text.Replace('\n', ' ') : "";

            if (child.GetComponent<Button>()) { Console.WriteLine("[" + label + "]"); }
            else if (child.GetComponent<Slider>()) { Console.WriteLine("<" + label + ": " + child.GetComponent<Slider>().value.ToString("0.0") + ">"); }
            else
            {
                if (child.GetComponent<Text>()) { Console.WriteLine(label); }
                ShowControls(child);
            }
        }
    }

    private static string Format(Vector3 v)
    {
        // One decimal each, with '.' whatever the locale: (2, 4, -8) prints as (2.0, 4.0, -8.0).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", v.x, v.y, v.z);
    }

    // scenes

    private static void LoadingScene()
    {
        // This runs after a scene is marked loaded, so each object joins the scene and each
        // behaviour is woken the moment it is added.
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<Loading>();

        GameObject bar = Child(canvas, "Bar").gameObject;
        bar.AddComponent<Image>();
        // speed is set after AddComponent has already sent Awake, but before the next frame sends
        // Start, so only Start and later code see 1.
        bar.AddComponent<LoadingBar>().speed = 1;
    }

    private static void OverviewScene()
    {
        // LifeCycle wakes before these fields are filled. The names match asset paths registered
        // in Assets, and startupUIE is the navigation template made there, so Assets must have run
        // first.
        LifeCycle lifeCycle = new GameObject("LifeCycle").AddComponent<LifeCycle>();
        lifeCycle.systemGameObjects.AddRange(new[] { "Ads", "Overview", "SolarSystem", "UserInterfaceSystem" });
        lifeCycle.startupUIE = navigation;
    }

    // assets, made before any scene is loaded

    private static void Assets()
    {
        // Assets are keyed by path; registering the same path again replaces the earlier asset.
        Engine.Register("Sounds/Mixer", new AudioMixer());
        Engine.Register("Ads", new GameObject("Ads").AddComponent<Ads>().gameObject);

        // overview: the camera rig

        GameObject overview = new GameObject("Overview");
        overview.AddComponent<Overview>();
        // The camera child sits 40 units above the rig's origin.
        Child(overview, "Camera").gameObject.AddComponent<Camera>().transform.localPosition = new Vector3(0, 40, 0);
        Engine.Register("Overview", overview);

        // solar system: the graphics are a blank placeholder

        GameObject graphics = new GameObject("Graphics");
        // All bodies share one blank Graphics object, and the trail is a template object; neither
        // is in a scene.
        SolarSystem solarSystem = new GameObject("SolarSystem").AddComponent<SolarSystem>();
        solarSystem.trail = new GameObject("Trail");
        solarSystem.trail.AddComponent<TrailRenderer>();
        // The Moon is made on its own and given to Earth as a moon, so it is not in the subjects
        // list itself.
        Subject moon = Body("Moon", "Moon", 2, 0.3f, graphics, "The Moon is Earth's only natural satellite.");
        solarSystem.subjects = new[]
        {
            Body("Mercury", "Terrestrial planet", 6, 0.4f, graphics, "Mercury is the smallest planet and the closest to the Sun."),
            Body("Venus", "Terrestrial planet", 9, 0.9f, graphics, "Venus is the hottest planet, under thick clouds."),
            Body("Earth", "Terrestrial planet", 12, 1f, graphics, "Earth is the only planet known to hold life.", moon),
            Body("Mars", "Terrestrial planet", 16, 0.5f, graphics, "Mars is a cold desert world, red with iron oxide."),
            Body("Jupiter", "Giant planet", 24, 3f, graphics, "Jupiter is the largest planet, a giant of gas."),
        };
        Engine.Register("SolarSystem", solarSystem.gameObject);

        // user interface: style, screens, canvas and event system

        UserInterfaceStyle style = new UserInterfaceStyle();
        style.font = new Font { name = "Placeholder" };
        style.defaultBackrgound = new Sprite { name = "Placeholder" };
        style.clickSound = new AudioClip { name = "Click" };
        style.selectSound = new AudioClip { name = "Select" };
        style.buttonColors = new[] { Colors(Color.white), Colors(new Color(0, 1, 0, 1)), Colors(new Color(1, 0, 0, 1)) };

        // One neutral clip is shared by the branch and announce screens.
        AudioClip neutral = new AudioClip { name = "Neutral" };

        // Kept in a static field because OverviewScene later hands it to LifeCycle as the first
        // screen.
        navigation = Element<UIE_Navigation>();
        navigation.leftTopTransform = Child(navigation.gameObject, "LeftTop");
        navigation.rightTopTransform = Child(navigation.gameObject, "RightTop");
        navigation.navigationTransform = Child(navigation.gameObject, "Navigation");
        navigation.spotlightMenuTransform = Child(navigation.gameObject, "SpotlightMenu");
        navigation.zoomTransform = Child(navigation.gameObject, "Zoom");
        navigation.systemDataTransform = Child(navigation.gameObject, "SystemData");

        UIE_Info info = Element<UIE_Info>();
        info.headlineTransform = Child(info.gameObject, "Headline");
        // The description part carries a ScrollRect, while the other parts are plain transforms.
        info.descriptionTransform = Child(info.gameObject, "Description").gameObject.AddComponent<ScrollRect>();
        info.navigationTransform = Child(info.gameObject, "Navigation");

        UIE_Options options = Element<UIE_Options>();
        options.buttonsTransform = Child(options.gameObject, "Buttons");

        UIE_Branch branch = Element<UIE_Branch>();
        branch.textTransform = Child(branch.gameObject, "Text");
        branch.buttonsTransform = Child(branch.gameObject, "Buttons");
        branch.sounds.neutralSounds.Add(neutral);

        UIE_Announce announce = Element<UIE_Announce>();
        announce.textTransform = Child(announce.gameObject, "Text");
        announce.buttonsTransform = Child(announce.gameObject, "Buttons");
        announce.sounds.neutralSounds.Add(neutral);

        UserInterfaceSystem ui = new GameObject("UserInterfaceSystem").AddComponent<UserInterfaceSystem>();
        // The event system sits on the interface object itself, beside the system component.
        ui.gameObject.AddComponent<EventSystem>();
        ui.canvas = Child(ui.gameObject, "Canvas").gameObject.AddComponent<Canvas>();
        ui.style = style;
        ui.content = new UserInterfaceElement[] { navigation, info, options, branch, announce };
        Engine.Register("UserInterfaceSystem", ui.gameObject);
    }

    private static Subject Body(string id, string group, float distance, float scale, GameObject graphics, string description, params Subject[] moons)
    {
        // Each body's object name and ID are the same string.
        Subject subject = new GameObject(id).AddComponent<Subject>();
        subject.ID = id;
        subject.group = group;
        subject.wiki = "https://en.wikipedia.org/wiki/" + id;
        subject.nasa = "https://science.nasa.gov/" + id.ToLowerInvariant();
        subject.description = new TextAsset(description);
        subject.graphics = graphics;
        subject.distance = distance;
        subject.localScale = Vector3.one * scale;
        // The offset grows with size: scale 1 (Earth) gives (0, 2, -4) × 2 = (0, 4, -8), and scale
        // 3 (Jupiter) gives (0, 8, -16).
        subject.overviewOffset = new Vector3(0, 2, -4) * (scale + 1);
        subject.isRotation = true;
        subject.isOrbiting = true;
        // With no moons passed, params gives an empty array, never null.
        subject.moons = moons;
        return subject;
    }

    private static T Element<T>() where T : UserInterfaceElement
    {
        // Each element's object is named after its type, such as UIE_Info.
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    private static Transform Child(GameObject parent, string name)
    {
        Transform child = new GameObject(name).transform;
        // SetParent keeps the world position; every parent here is new and sits at the origin,
        // unrotated, so the child's local position stays zero.
        child.SetParent(parent.transform);
        return child;
    }

    private static ButtonColors Colors(Color color)
    {
        ButtonColors colors = new ButtonColors();
        // Only the normal colour is set; the rest keeps whatever ButtonColors starts with.
        colors.colors.normalColor = color;
        return colors;
    }
}
