/*
 * Builds a UI button entirely in code. Init first pulls the style and audio source from the
 * UserInterfaceSystem singleton, because SetButton reads the style and the sound listeners use
 * both. SetButton then creates a transparent, stretched canvas object under the parent through
 * CustomCanvasRendererObjects and adds a Button and an optional label. Last, SetEventTrigger
 * attaches an EventTrigger that plays a sound on select and on pointer click, and the click also
 * runs the given action. Callers then restyle through the public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomButton
{
    public GameObject gameObject;
    public RectTransform rectTransform;
    public Image image;
    public Text label;
    public Button button;

    public UserInterfaceStyle style;
    private AudioSource audioSource;

    public void Init ( string label = "New Button", Transform parent = null, UnityEngine.Events.UnityAction action = null)
    {
        GetReferences();

        SetButton(label, parent);
        SetEventTrigger(action);
    }

    private void GetReferences()
    {
        style = UserInterfaceSystem.Instance.style;
        audioSource = UserInterfaceSystem.Instance.audioSource;
    }

    private void SetButton (string newLabel, Transform parent)
    {
        gameObject = CustomCanvasRendererObjects.CanvasRendererObject(parent);

        rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;

        image = gameObject.GetComponent<Image>();
        image.sprite = style.defaultBackrgound;
        image.color = Color.white;

        button = gameObject.AddComponent<Button>();

        // An empty label skips the Text child and leaves label null, so callers that later write
        // label.text, such as CustomSwitch, must pass a non-empty label.
        if (newLabel != string.Empty)
        {
            label = CustomCanvasRendererObjects.LetText(newLabel, button.transform);
            label.alignment = TextAnchor.MiddleCenter;
            label.resizeTextMaxSize = 12;
        }

        // CanvasRendererObject always adds a LayoutElement, so this lookup finds one; the 24-unit
        // minimum stops layout groups from shrinking the button to nothing.
        gameObject.GetComponent<LayoutElement>().minHeight = 24.0f;
        gameObject.GetComponent<LayoutElement>().minWidth = 24.0f;

    }

    private void SetEventTrigger ( UnityEngine.Events.UnityAction action = null )
    {
        EventTrigger eventTrigger = gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entrySelect = new EventTrigger.Entry();
        entrySelect.eventID = EventTriggerType.Select;
        entrySelect.callback.AddListener
        (
            (BaseEventData)=>
            {
                audioSource.PlayOneShot(style.selectSound, 0.75f);
            }
        );

        EventTrigger.Entry entryClick = new EventTrigger.Entry();
        entryClick.eventID = EventTriggerType.PointerClick;
        // The action runs through this trigger rather than Button.onClick, so any onClick
        // listeners a caller adds fire as well on the same click.
        entryClick.callback.AddListener
        (
            (BaseEventData) =>
            {
                audioSource.PlayOneShot(style.clickSound);

                if (action != null)
                {
                    action();
                }
            }
        );

        eventTrigger.triggers.Add(entrySelect);
        eventTrigger.triggers.Add(entryClick);

    }
   
}
