/*
 * A yes/no confirmation panel. Awake builds the headline and the "YEAH" and "NAH" buttons. Init
 * styles the headline and, in SetNavigation, adds positiveAction and negativeAction to the
 * buttons' onClick, links navigation between the two buttons and focuses "YEAH". Callers set the
 * headline text and both actions, then call Init, as UIE_Navigation.LetURL does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIE_Branch : UserInterfaceElement
{
    public Transform textTransform;
    public Transform buttonsTransform;

    public UnityAction positiveAction;
    public UnityAction negativeAction;

    public CustomButton positiveButton;
    public CustomButton negativeButton;

    public Text headline;

    private void Awake()
    {
        // renderer
        headline = CustomCanvasRendererObjects.LetText(string.Empty, textTransform);

        // button
        positiveButton = new CustomButton();
        // positiveAction is still unassigned during Awake, so the click trigger receives no
        // action; the caller's action reaches this button later through onClick in SetNavigation.
        positiveButton.Init("YEAH", buttonsTransform, positiveAction);
        positiveButton.button.onClick.AddListener(Off);

        negativeButton = new CustomButton();
        // Nah reads negativeAction when clicked, so it sees whatever the caller has assigned by
        // then.
        negativeButton.Init("NAH", buttonsTransform, Nah);
        negativeButton.button.onClick.AddListener(Off);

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
        headline.alignment = TextAnchor.LowerCenter;
        headline.resizeTextMaxSize = 16;
        headline.color = Color.white;
    }

    private void SetNavigation()
    {
        // button
        positiveButton.button.onClick.AddListener(positiveAction);
        negativeButton.button.onClick.AddListener(negativeAction);

        // Each button names the other twice and null twice, so directional input moves focus only
        // between the pair.
        positiveButton.button.navigation = ui.SetInputNavigation(null, negativeButton.button, negativeButton.button, null);
        negativeButton.button.navigation = ui.SetInputNavigation(null, positiveButton.button, positiveButton.button, null);

        // YEAH takes buttonColors[1] and NAH buttonColors[2].
        positiveButton.button.colors = ui.style.buttonColors[1].colors;
        negativeButton.button.colors = ui.style.buttonColors[2].colors;

        // event system
        EventSystem.current.SetSelectedGameObject(positiveButton.gameObject);
    }

    private void Nah()
    {
        if (negativeAction != null)
        {
            negativeAction();
        }
        // Returns to the previous element's type only when previousUIE is set and not destroyed.
        if (previousUIE)
        {
            ui.LetUIE(previousUIE.GetType());
        }
    }
}
