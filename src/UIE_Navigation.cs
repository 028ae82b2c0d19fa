/*
 * The main navigation panel over the solar-system view. Awake caches the Overview and SolarSystem
 * singletons. Init builds one button per online subject, OPTIONS and RESET buttons, the spotlight
 * menu if a subject is already chosen, a vertical zoom slider and a note. Choosing a subject
 * writes overview.spotlight and rebuilds the spotlight menu with READ MORE, WIKI and NASA, while
 * RESET clears both. The zoom slider writes overview.zoomValue and updates its own label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIE_Navigation : UserInterfaceElement
{
    public Transform navigationTransform;
    public Transform leftTopTransform;
    public Transform rightTopTransform;
    public Transform zoomTransform;
    public Transform systemDataTransform;
    public Transform spotlightMenuTransform;

    public Text navigationHintText;
    public Text systemDataText;

    public CustomSlider zoomSlider;
    public CustomButton optionsButton;
    public CustomButton resetViewButton;
    public CustomButton descriptionButton;
    public CustomButton wikiButton;
    public CustomButton nasaButton;

    private SolarSystem solarSystem;
    private Overview overview;

    private void Awake()
    {
        GetReferences();
    }

    private void Start()
    {
        Init();
    }

    private void GetReferences ()
    {
        overview = Overview.instance;
        solarSystem = SolarSystem.instance;
    }

    public override void Init()
    {
        base.Init();

        // logic
        LetNavigation();
        LetSpotlightMenu();
        LetZoomSlider();
        LetSystemData();
    }

    private void LetNavigation ()
    {
        foreach (Subject subject in solarSystem.onlineSubjects)
        {
            CustomButton button = new CustomButton();
            // Since C# 5 each foreach iteration has its own subject variable, so each lambda
            // spotlights the subject of its own button.
            button.Init(subject.ID, navigationTransform, () =>
            {
                NewSpotlight(subject);
            });
            button.button.colors = ui.style.buttonColors[0].colors;
        }

        // options

        optionsButton = new CustomButton();
        optionsButton.Init("OPTIONS", rightTopTransform, () =>
        {
            ui.LetUIE(typeof(UIE_Options));
        });

        optionsButton.button.colors = ui.style.buttonColors[0].colors;

        // reset view

        resetViewButton = new CustomButton();
        resetViewButton.Init("RESET", leftTopTransform, ResetSpotlight);
        resetViewButton.button.colors = ui.style.buttonColors[0].colors;
    }

    private void NewSpotlight (Subject subject)
    {
        overview.spotlight = subject;
        SetSpotlightMenu();
    }

    private void ResetSpotlight ()
    {
        overview.spotlight = null;
        ClearSpotlightMenu();
    }

    private void LetSpotlightMenu ()
    {
        // Rebuilds the menu when the panel is shown again while a subject is still chosen.
        if (overview.spotlight)
        {
            SetSpotlightMenu();
        }

    }

    private void ClearSpotlightMenu()
    {
        foreach (Transform transform in spotlightMenuTransform)
        {
            // Destroy is deferred to the end of the frame, so iterating the children while
            // destroying them is fine, and SetSpotlightMenu can add new children in the same
            // frame.
            Destroy(transform.gameObject);
        }
    }

    private void SetSpotlightMenu ()
    {
        ClearSpotlightMenu();

        // navigation hint

        navigationHintText = CustomCanvasRendererObjects.LetText(overview.spotlight.ID, spotlightMenuTransform);
        navigationHintText.alignment = TextAnchor.MiddleCenter;
        navigationHintText.text = overview.spotlight.ID;

        descriptionButton = new CustomButton();
        descriptionButton.Init("READ MORE", spotlightMenuTransform, () =>
        {
            ui.LetUIE(typeof(UIE_Info));
        });

        descriptionButton.button.colors = ui.style.buttonColors[0].colors;        

        // wikipedia
        wikiButton = new CustomButton();
        wikiButton.Init("WIKI", spotlightMenuTransform, () =>
        {
            // overview.spotlight is read at click time, so the link belongs to the subject chosen
            // when the button is pressed.
            LetURL(overview.spotlight.wiki);
        });

        wikiButton.button.colors = ui.style.buttonColors[0].colors;

        // nasa
        nasaButton = new CustomButton();
        nasaButton.Init("NASA", spotlightMenuTransform, () =>
        {
            LetURL(overview.spotlight.nasa);
        });

        nasaButton.button.colors = ui.style.buttonColors[0].colors;

    }

    private void LetZoomSlider ()
    {
        zoomSlider = new CustomSlider();
        // The label shows the rounded starting focal length; 50.4 gives "ZOOM" and then 50 on the
        // next line.
        zoomSlider.Init("ZOOM\n" + Mathf.RoundToInt(overview.overviewCamera.focalLength), zoomTransform);

        // Min and max are set before the value, so the focal length is not clamped to the slider's
        // previous range; a focal length outside 30 to 100 is still clamped to the nearer end.
        zoomSlider.slider.minValue = 30.0f;
        zoomSlider.slider.maxValue = 100.0f;
        zoomSlider.slider.value = overview.overviewCamera.focalLength;
        zoomSlider.slider.direction = Slider.Direction.BottomToTop;
        // The listener is attached after the value is set, so that assignment fires no callback,
        // and zoomValue is copied directly below.
        zoomSlider.slider.onValueChanged.AddListener(NewZooming);
        zoomSlider.slider.colors = ui.style.buttonColors[0].colors;

        overview.zoomValue = zoomSlider.slider.value;
    }

    private void NewZooming ( float value )
    {
        overview.zoomValue = value;
        // Relies on the label created from the non-empty "ZOOM" text in LetZoomSlider.
        zoomSlider.label.text = "ZOOM\n" + Mathf.RoundToInt(value).ToString();
    }

    private void LetSystemData ()
    {
        systemDataText = CustomCanvasRendererObjects.LetText("NOTE: This visual presentation was simplified.", systemDataTransform);
        systemDataText.alignment = TextAnchor.MiddleCenter;
        systemDataText.resizeTextMaxSize = 8;
    }

    private void LetURL ( string url )
    {
        // The headline text and both actions are set before Init, because SetNavigation adds the
        // actions to onClick when Init runs.
        UIE_Branch uie_Branch = ui.LetUIE(typeof(UIE_Branch)).GetComponent<UIE_Branch>();
        uie_Branch.headline.text = "OPEN IN BROWSER?\n" + url;
        uie_Branch.positiveAction = () => 
        {
            // The lambda captures url, so the link stays fixed even if the spotlight changes while
            // the panel is open.
            Application.OpenURL(url);
        };
        uie_Branch.negativeAction = () =>
        {
            ui.LetUIE(typeof(UIE_Navigation));
        };
        uie_Branch.Init();
    }
}
