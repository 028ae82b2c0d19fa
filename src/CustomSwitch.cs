/*
 * A toggle built on a CustomButton whose click calls Switch. Switch flips value, and Check
 * restyles the button with buttonColors[0] and onLabel when value is true, or buttonColors[1] and
 * offLabel when it is false. Init does not call Check, so the initial text stays until the first
 * click. The label must be non-empty, because Check writes label.text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomSwitch
{
    public CustomButton customButton;

    public bool value = false;

    public string onLabel = "ON";
    public string offLabel = "OFF";

    public void Init(string label = "New Button", Transform parent = null)
    {
        customButton = new CustomButton();
        customButton.Init(label, parent, Switch);
    }

    public void Switch()
    {
        if (value == false)
        {
            value = true;
        }
        else
        {
            value = false;
        }

        Check();
    }

    public void Check()
    {
        if (value == true)
        {
            customButton.button.colors = customButton.style.buttonColors[0].colors;
            customButton.label.text = onLabel;
        }
        else
        {
            customButton.button.colors = customButton.style.buttonColors[1].colors;
            customButton.label.text = offLabel;
        }

    }
}
