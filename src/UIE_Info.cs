/*
 * A detail panel for the subject in overview.spotlight. Awake caches Overview.instance, and Start
 * runs Init, which sets previousUIE to the navigation element. Init then builds a headline from
 * the subject's ID, a scrollable description and a CLOSE button bound to BackToPrevious. spotlight
 * must be non-null when the panel opens; UIE_Navigation offers READ MORE only after a subject has
 * been chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIE_Info : UserInterfaceElement
{

    public Transform headlineTransform;
    public Transform navigationTransform;
    public ScrollRect descriptionTransform;

    public Text headlineText;
    public Text descriptionText;

    public CustomButton closeButton;

    private Overview overview;

    private void Awake()
    {     
        GetReferences();
    }

    private void GetReferences ()
    {
        overview = Overview.instance;
    }

    private void Start()
    {
        Init();
    }

    public override void Init()
    {
        base.Init();

        // controllable
        previousUIE = ui.GetContent(typeof(UIE_Navigation));

        // logic
        LetHeadline();
        LetDescription();
        LetNavigation();
    }

    private void LetHeadline()
    {
        headlineText = CustomCanvasRendererObjects.LetText(overview.spotlight.ID, headlineTransform);
        headlineText.alignment = TextAnchor.MiddleCenter;
    }

    private void LetDescription()
    {
        descriptionText = CustomCanvasRendererObjects.LetText(overview.spotlight.description.text, descriptionTransform.transform);
        // The description text becomes the ScrollRect's content, so scrolling moves it.
        descriptionTransform.content = descriptionText.rectTransform;
        descriptionText.resizeTextMaxSize = 12;

        // A top-left pivot makes the text grow downward when the ContentSizeFitter resizes it to
        // its preferred height, which keeps long descriptions scrollable from the top.
        descriptionText.rectTransform.pivot = new Vector2(0f, 1f);
        descriptionText.gameObject.AddComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;        
    }

    private void LetNavigation()
    {
        closeButton = new CustomButton();
        closeButton.Init("CLOSE", navigationTransform, BackToPrevious);
        closeButton.button.colors = ui.style.buttonColors[2].colors;
    }
}
