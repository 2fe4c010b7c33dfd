/*
 * Treats the slider range 0 to 1 as one day and writes it as a 12-hour clock time into the
 * attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class timeSlider : MonoBehaviour
{
    public Slider mainSlider;

    public void time() {
        float hours = Mathf.Floor(mainSlider.value * 24f);
        string dayandnight = " am";
        if (hours >= 12f) {
            dayandnight = " pm";
        }
        string hs = hours.ToString();
        // Hours 0 and 12 are not shifted, so midnight shows 00 and noon shows 12.
        if (hours >= 13f) {
            hours = hours - 12;
            hs = hours.ToString();
        }
        if (hours < 10f) {
            hs = "0" + hours.ToString();
        }
        // Minutes come from the fractional hour: 0.5625 gives 13.5 hours, so 30 minutes and "01:30
        // pm".
        float mins = Mathf.Floor((mainSlider.value * 24 - Mathf.Floor(mainSlider.value * 24)) * 60);
        string ms = mins.ToString();
        if (mins < 10f) {
            ms = "0" + mins.ToString();
        }
        string fintime = string.Format("Time " + hs + ":" + ms + dayandnight);
        GetComponent<Text>().text = fintime;
    }
}
