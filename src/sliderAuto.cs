/*
 * Moves the attached Slider forward by 0.00025 about every 0.0167 seconds while enabled, then
 * wraps it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class sliderAuto : MonoBehaviour
{
    Slider slider;

    void OnEnable() {
        this.slider = this.GetComponent<Slider>();
        InvokeRepeating("slide", 0f, 0.0167f);
    }

    void OnDisable() {
        this.CancelInvoke();
    }

    void slide() {
        slider.value += 0.00025f;
        // Slider clamps its value to the maximum, so with a maximum of 1 this equality catches the
        // end.
        if (slider.value == 1f) {
            slider.value = 0f;
        }
    }
}
