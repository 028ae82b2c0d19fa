/*
 * Builds a slider in code the same way CustomButton builds a button. Init fetches the style and
 * audio source, then SetSlider creates a stretched container with a Slider. It adds two child
 * canvas objects, a tinted background and a white fill whose rect the Slider resizes, plus an
 * optional centred label. SetEventTrigger adds select and click sounds and an optional click
 * action. Value changes are not wired here; callers add their own onValueChanged listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CustomSlider
{
    public GameObject gameObject;
    public RectTransform rectTransform;
    public Image background;
    public Image fill;
    public Text label;
    public Slider slider;

    public UserInterfaceStyle style;
    private AudioSource audioSource;

    public void Init ( string label = "New Slider", Transform parent = null, UnityAction action = null)
    {
        GetReferences();

        SetSlider(label, parent);
        SetEventTrigger(action);
    }

    private void GetReferences()
    {
        style = UserInterfaceSystem.Instance.style;
        audioSource = UserInterfaceSystem.Instance.audioSource;
    }

    private void SetSlider(string newLabel, Transform parent)
    {
        gameObject = CustomCanvasRendererObjects.CanvasRendererObject(parent);

        // A 16-unit minimum, smaller than a button's 24.
        gameObject.GetComponent<LayoutElement>().minHeight = 16f;
        gameObject.GetComponent<LayoutElement>().minWidth = 16f;

        rectTransform = gameObject.GetComponent<RectTransform>();
        slider = gameObject.AddComponent<Slider>();

        background = CustomCanvasRendererObjects.CanvasRendererObject(gameObject.transform).GetComponent<Image>();
        background.sprite = style.defaultBackrgound;
        background.color = style.backgorundColorType01;

        // Created after the background, so as the later sibling the fill draws on top of it.
        fill = CustomCanvasRendererObjects.CanvasRendererObject(gameObject.transform).GetComponent<Image>();
        fill.sprite = style.defaultBackrgound;
        fill.color = Color.white;

        slider.fillRect = fill.rectTransform;
        // At this point the range is still the default, so the fill starts full; callers that
        // change minValue and maxValue reset the value afterwards.
        slider.value = slider.maxValue;

        // With an empty label, label stays null, and code that updates label.text, such as the
        // zoom slider's handler, would then fail.
        if (newLabel != string.Empty)
        {
            label = CustomCanvasRendererObjects.LetText(newLabel, slider.transform);
            label.alignment = TextAnchor.MiddleCenter;
            label.resizeTextMaxSize = 16;
        }

        // Color transitions tint the fill rather than the background.
        slider.targetGraphic = fill;

        rectTransform.localScale = Vector3.one;

    }

    private void SetEventTrigger(UnityAction action = null)
    {
        EventTrigger eventTrigger = gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entrySelect = new EventTrigger.Entry();
        entrySelect.eventID = EventTriggerType.Select;
        entrySelect.callback.AddListener
        (
            (BaseEventData) =>
            {
                audioSource.PlayOneShot(style.selectSound, 0.75f);
            }
        );

        EventTrigger.Entry entryClick = new EventTrigger.Entry();
        entryClick.eventID = EventTriggerType.PointerClick;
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
