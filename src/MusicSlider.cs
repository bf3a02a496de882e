/*
 * Keeps a UI slider and the music settings in step. On Start the slider shows the stored volume
 * and listens to Settings.MusicChanged. Turning music off remembers the slider value and sets the
 * volume to 0, and turning it on restores that value. Dragging the slider to 0, or up from 0,
 * calls the matching Menu button handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour {
    Slider slid;
    /// <summary>
    /// Restored when music is enabled while the slider is at 0, so it defaults to half volume if
    /// nothing was saved earlier.
    /// </summary>
    float prevValue = 0.5f;

    void Start () {
        slid = GetComponent<Slider>();
        slid.value = Settings.MusicVolume;
        Settings.MusicChanged += HandleMusicChanged;
    }

    void OnDestroy () {
        Settings.MusicChanged -= HandleMusicChanged;
    }

    /// <summary>
    /// Runs inside the MusicChanged event, so the volume it sets is saved before Settings stores
    /// the enabled flag.
    /// </summary>
    void HandleMusicChanged() {
        if (Settings.MusicEnabled) {
            if (slid.value == 0) {
                Settings.SetMusicVolume(prevValue);
                slid.value = Settings.MusicVolume;
            }
        } else {
            if (slid.value > 0) {
                prevValue = slid.value;
                Settings.SetMusicVolume(0);
                slid.value = Settings.MusicVolume;
            }
        }
    }

    public void OnValueChange() {
        Settings.SetMusicVolume(slid.value);

        if (Settings.MusicEnabled) {
            if (slid.value == 0) {
                // Menu.Instance must exist whenever the slider value changes across 0.
                Menu.Instance.OnMusicEnabledButton_Click();
            }
        } else {
            if (slid.value > 0) {
                Menu.Instance.OnMusicDisabledButton_Click();
            }
        }
    }
}
