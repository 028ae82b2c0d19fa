/*
 * Asset with the shared look and sounds of the UI, created from the editor's Create menu. Screens
 * read it through UserInterfaceSystem.style. The options screen uses buttonColors entries 1 and 2,
 * so that array needs at least three entries. The system plays selectSound and clickSound on
 * select and submit events.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "User Interface Style", menuName = "Example Studio/User Interface Style")]
public class UserInterfaceStyle : ScriptableObject
{
    public Font                         font;
    public Sprite                       defaultBackrgound;
    public int                          globalPadding;
    public int                          globalSpacing;
    public Color                        backgorundColorType00;
    public Color                        backgorundColorType01;
    public Color                        accentColor;
    public Color                        systemColor;
    public Color                        positiveColor;
    public Color                        negativeColor;

    public AudioClip                    clickSound;
    public AudioClip                    selectSound;
    
    public Font[]                       customFonts;
    public Sprite[]                     customSprites;
    public Color[]                      customColors;
    public ButtonColors[]               buttonColors;
    public AudioClip[]                  customSounds;
}

/// <summary>
/// Wraps a ColorBlock so each entry of the buttonColors array serializes and shows up in the
/// inspector.
/// </summary>
[System.Serializable]
public class ButtonColors
{
    public ColorBlock                   colors;
}
