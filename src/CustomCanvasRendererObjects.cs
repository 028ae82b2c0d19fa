/*
 * Static factories for UI built in code. CanvasRendererObject makes a fully transparent sliced
 * Image with a LayoutElement that stretches to fill its parent. LetText makes a best-fit Text with
 * the style font and a drop shadow, inset from its parent's edges. Both attach to the parent
 * before zeroing local position and scale, so the object sits at the parent's origin whatever the
 * parent's world transform. LetText reads UserInterfaceSystem.Instance, so that singleton must
 * exist first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomCanvasRendererObjects
{
    public static GameObject CanvasRendererObject(Transform parent)
    {
        GameObject canvasRendererObject = new GameObject("New Canvas Object");

        // rect transform component add

        RectTransform rectTransform = canvasRendererObject.AddComponent<RectTransform>();

        // canvas renderer component add
        canvasRendererObject.AddComponent<CanvasRenderer>();

        // image component add
        Image img = canvasRendererObject.AddComponent<Image>();
        img.type = Image.Type.Sliced;

        // Zero alpha keeps the object invisible until a caller sets a color, as the buttons and
        // the fader do.
        canvasRendererObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

        // layout component add
        canvasRendererObject.AddComponent<LayoutElement>();

        // adjustments
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        // The screen-sized position is overridden later by the localPosition reset after parenting;
        // a zero sizeDelta keeps the stretched object the size of its parent.
        rectTransform.anchoredPosition = new Vector2(Screen.width / 2, Screen.height / 2);
        rectTransform.sizeDelta = Vector2.zero;

        // SetParent keeps the world transform by default, which can alter local position and
        // scale, hence the two resets that follow.
        canvasRendererObject.transform.SetParent(parent);
        rectTransform.localPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;

        return canvasRendererObject;
    }
    
    public static Text LetText(string text = "", Transform parent = null)
    {
        GameObject gameObject = new GameObject("Text");

        Text textComponent = gameObject.AddComponent<Text>();

        // default settings
        textComponent.font = UserInterfaceSystem.Instance.style.font;
        textComponent.text = text;
        textComponent.resizeTextForBestFit = true;
        textComponent.resizeTextMinSize = 4;
        textComponent.resizeTextMaxSize = 16;
        textComponent.alignByGeometry  = true;

        // rect transform settings
        RectTransform rectTranform = gameObject.GetComponent<RectTransform>();
        rectTranform.SetParent(parent);
        rectTranform.anchorMin = Vector3.zero;
        rectTranform.anchorMax = Vector2.one;
        rectTranform.sizeDelta = Vector3.zero;
        // Insets of 8 left and right and 4 top and bottom; inside a 200 by 40 parent the text rect
        // is 184 by 32.
        rectTranform.offsetMin = new Vector2(8.0f, 4.0f);
        rectTranform.offsetMax = new Vector2(-8.0f, -4.0f);
        rectTranform.localScale = Vector3.one;
        rectTranform.localPosition = Vector3.zero;
        rectTranform.anchoredPosition = Vector2.zero;

        // components
        Shadow shadow = gameObject.AddComponent<Shadow>();
        // The shadow is offset one unit right and one unit down.
        shadow.effectDistance = new Vector2(1, -1);

        return textComponent;
    }
}
