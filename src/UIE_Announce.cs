/*
 * A single-button message panel. Init plays a neutral sound, creates an empty white headline under
 * textTransform for the caller to fill, and adds an "ALL RIGHT" button that gets event-system
 * focus. A click runs Okay through the button's EventTrigger, which reopens the previous element's
 * type if one is set, and also runs Off through onClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIE_Announce : UserInterfaceElement
{
    public Transform textTransform;
    public Transform buttonsTransform;

    CustomButton positiveButton;

    public Text headline;
    
    private void Start()
    {
        
    }

    public override void Init()
    {
        base.Init();

        // controllable
        sounds.Play(sounds.neutralSounds, ui.audioSource);

        // logic

        SetHeadline();
        SetNavigation();

    }

    private void SetHeadline()
    {
        // renderer
        headline = CustomCanvasRendererObjects.LetText(string.Empty, textTransform);
        headline.alignment = TextAnchor.LowerCenter;
        headline.resizeTextMaxSize = 40;
        headline.color = Color.white;
    }

    private void SetNavigation()
    {
        // button
        positiveButton = new CustomButton();
        positiveButton.Init("ALL RIGHT", buttonsTransform, Okay);
        positiveButton.button.onClick.AddListener(Off);
        positiveButton.button.colors = ui.style.buttonColors[2].colors;

        // event system
        EventSystem.current.SetSelectedGameObject(positiveButton.gameObject);

    }

    private void Okay()
    {
        // Unity's object truth test skips this when previousUIE is null or destroyed.
        if (previousUIE)
        {
            ui.LetUIE(previousUIE.GetType());
        }
    }

}
