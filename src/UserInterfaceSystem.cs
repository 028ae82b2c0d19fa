/*
 * Central UI manager: a lazily found singleton that owns the canvas, style, screen prefabs in
 * content and an audio source. At start it spawns LifeCycle's startup screen. After that, LetUIE
 * replaces every canvas child with a fresh copy of the prefab whose type name matches. Each frame
 * it puts back the last selected object when the selection is lost, so keyboard or gamepad focus
 * survives a click on empty space.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


[RequireComponent(typeof(AudioSource))]
public class UserInterfaceSystem : MonoBehaviour
{
    //REFERENCES
    public Canvas                   canvas;

    public UserInterfaceStyle       style;
    public UserInterfaceElement[]   content;

    public Sounds                   sounds;

    public AudioSource              audioSource;

    private GameObject              lastselect;

    //HIDDEN VARIABLES
    private static UserInterfaceSystem ui;

    //METHODS
    //GET SINGLETONS
    public static UserInterfaceSystem Instance
    {
        get
        {
            // This can run before this object's Awake, e.g. from an element's Awake. It searches
            // again after the cached object is destroyed, and returns null if there is none.
            if (!ui) { ui = FindObjectOfType<UserInterfaceSystem>(); }

            return ui;
        }
    }

    //METHODS
    //INIT
    private void Awake()
    {
        GetReferences();
    }
    private void Start()
    {
        Init();
    }
    private void GetReferences()
    {
        // With no canvas assigned, the first active Canvas found is used.
        if (!canvas) { canvas = FindObjectOfType<Canvas>(); }
        // RequireComponent guarantees this AudioSource exists.
        audioSource = GetComponent<AudioSource>();
    }
    private void Init()
    {
        // The returned element is not kept; the startup screen is parented under the canvas.
        if (LifeCycle.instance.startupUIE) { Instantiate(LifeCycle.instance.startupUIE.gameObject, canvas.transform).GetComponent<UserInterfaceElement>(); }
    }

    //UPDATE
    void Update()
    {
        // Until something has been selected, lastselect is null and selection simply stays empty.
        if (EventSystem.current.currentSelectedGameObject == null) { EventSystem.current.SetSelectedGameObject(lastselect); }
        else { lastselect = EventSystem.current.currentSelectedGameObject; }
    }

    //METHODS
    public UserInterfaceElement LetUIE(Type content = null)
    {
        Clear();
        // Destroy is deferred to the end of the frame, so the old screens still exist while the
        // new one is spawned.
        return Instantiate(GetContent(content).gameObject, canvas.transform).GetComponent<UserInterfaceElement>();
    }
    public UserInterfaceElement GetContent(Type newContent)
    {
        foreach (UserInterfaceElement element in content)
        {
            // Matches on the simple type name, and the first entry in array order wins.
            if (element.GetType().Name == newContent.Name) { return element; }
        }

        return null;
    }

    private void Clear()
    {
        foreach (Transform child in canvas.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public Navigation SetInputNavigation(Selectable up, Selectable left, Selectable right, Selectable down)
    {
        Navigation temp = new Navigation();

        // Explicit mode uses only these four neighbours; a null entry means focus cannot move that
        // way.
        temp.mode = Navigation.Mode.Explicit;
        temp.selectOnUp = up;
        temp.selectOnLeft = left;
        temp.selectOnRight = right;
        temp.selectOnDown = down;

        return temp;
    }

    public EventTrigger SetEventTrigger(GameObject parent)
    {
        // Each call adds another EventTrigger, so calling it twice on one object plays every sound
        // twice.
        EventTrigger trigger = parent.AddComponent<EventTrigger>();

        EventTrigger.Entry entrySelect = new EventTrigger.Entry();
        entrySelect.eventID = EventTriggerType.Select;
        // PlayOneShot lets rapid select and click sounds overlap on the same source instead of
        // cutting each other off.
        entrySelect.callback.AddListener(delegate (BaseEventData BaseEventData) { audioSource.PlayOneShot(style.selectSound); });

        EventTrigger.Entry entrySubmit = new EventTrigger.Entry();
        entrySubmit.eventID = EventTriggerType.Submit;
        entrySubmit.callback.AddListener(delegate (BaseEventData BaseEventData) { audioSource.PlayOneShot(style.clickSound); });

        trigger.triggers.Add(entrySelect);
        trigger.triggers.Add(entrySubmit);

        return trigger;
    }
}
