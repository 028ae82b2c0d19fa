/*
 * Base for UI screens. When none are set, it falls back to the system's canvas and audio source,
 * and on Cancel it replaces the canvas content with a fresh copy of the previous screen's type.
 * Subclasses overriding Init must call base.Init so that ui is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UserInterfaceElement : MonoBehaviour
{
    //REFERENCES
    public Canvas                  canvas;

    //VARIABLES
    public Sounds                  sounds;

    public UserInterfaceElement    previousUIE;

    //HIDDEN VARIABLES
    [HideInInspector]
    public UserInterfaceSystem     ui;

    //METHODS
    //INIT
    private void Awake()
    {
        GetReferences();
    }
    private void GetReferences()
    {
        if (!canvas) { canvas = UserInterfaceSystem.Instance.canvas; }
    }

    //UPDATE
    private void Update()
    {
        // Pressing Cancel on any screen that has a previous screen navigates back.
        if (Input.GetButtonDown("Cancel")) { BackToPrevious(); }
    }

    //METHODS
    public virtual void Init()
    {
        ui = UserInterfaceSystem.Instance;

        if (!sounds.audioSource) { sounds.audioSource = UserInterfaceSystem.Instance.audioSource; }
    }

    public virtual void BackToPrevious()
    {
        // LetUIE destroys every canvas child, this screen included, before spawning the previous
        // type.
        if (previousUIE) { ui.LetUIE(previousUIE.GetType()); }
    }
    /// <summary>
    /// Destroys the whole screen object, which triggers OnDestroy handlers such as the options
    /// save.
    /// </summary>
    public void Off() { Destroy(gameObject); }
}
