/*
 * Options screen that builds three volume sliders and a back button under buttonsTransform. It
 * wires each slider directly to the matching apply call on the shared settings object. When the
 * screen is destroyed, it writes the final slider values back to settings and saves them. Settings
 * are fetched in Awake, before Init runs in Start, so the sliders start from the stored values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIE_Options : UserInterfaceElement
{
    //REFERENCES
    public Transform                buttonsTransform;

    //VARIABLES
    private CustomSlider            masterVolumeSlider, musicVolumeSlider, soundsVolumeSlider;
    public CustomButton             backGameButton;

    private GameSettings            settings;

    //METHODS
    //INIT
    private void Awake()
    {
        GetReferences();
    }
    private void GetReferences()
    {
        // LifeCycle.instance must already be assigned when this screen wakes.
        settings = LifeCycle.instance.settings;
    }
    private void Start()
    {
        Init();
    }
    public override void Init()
    {
        base.Init();

        // Holds the navigation prefab entry; BackToPrevious spawns a fresh copy of it by type.
        previousUIE = ui.GetContent(typeof(UIE_Navigation));

        //VOLUMES
        masterVolumeSlider = new CustomSlider();
        masterVolumeSlider.Init("MASTER", buttonsTransform, null);
        // Sliders take index 1 of the style's button colors; the back button below takes index 2.
        masterVolumeSlider.slider.colors = ui.style.buttonColors[1].colors;
        // The range is -80 to 0, with 0 as the top of the slider.
        masterVolumeSlider.slider.minValue = -80;
        masterVolumeSlider.slider.maxValue = 0;
        // The value is set before the listener is added, so loading the stored value does not
        // trigger an apply call.
        masterVolumeSlider.slider.value = settings.masterVolume;
        // Each drag calls the apply method at once with the new value, e.g. -20, so the change is
        // heard live.
        masterVolumeSlider.slider.onValueChanged.AddListener(settings.ApplyMasterVolume);

        musicVolumeSlider = new CustomSlider();
        musicVolumeSlider.Init("MUSIC", buttonsTransform, null);
        musicVolumeSlider.slider.colors = ui.style.buttonColors[1].colors;
        musicVolumeSlider.slider.minValue = -80;
        musicVolumeSlider.slider.maxValue = 0;
        musicVolumeSlider.slider.value = settings.musicVolume;
        musicVolumeSlider.slider.onValueChanged.AddListener(settings.ApplyMusicVolume);

        soundsVolumeSlider = new CustomSlider();
        soundsVolumeSlider.Init("SOUNDS", buttonsTransform, null);
        soundsVolumeSlider.slider.colors = ui.style.buttonColors[1].colors;
        soundsVolumeSlider.slider.minValue = -80;
        soundsVolumeSlider.slider.maxValue = 0;
        soundsVolumeSlider.slider.value = settings.soundsVolume;
        soundsVolumeSlider.slider.onValueChanged.AddListener(settings.ApplySoundsVolume);

        //BACK TO GAME BUTTON
        backGameButton = new CustomButton();
        // The same BackToPrevious also runs from the Cancel input in the base class Update.
        backGameButton.Init("BACK", buttonsTransform, delegate { BackToPrevious(); });
        backGameButton.button.colors = ui.style.buttonColors[2].colors;
    }

    //OUTPUT
    private void OnDestroy()
    {
        // Runs when LetUIE clears the canvas or Off is called. The live callbacks only received
        // values; here they are copied into the settings fields, applied together and then saved.
        settings.masterVolume = masterVolumeSlider.slider.value;
        settings.musicVolume = musicVolumeSlider.slider.value;
        settings.soundsVolume = soundsVolumeSlider.slider.value;
        settings.ApplyVolumes();

        LifeCycle.instance.SaveSettings();
    }
}
