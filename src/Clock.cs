/*
 * Shows the current local date and 12-hour time with an AM/PM marker in two text fields, refreshed
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour {

    public Text date;
    public Text timeText;

    void Update () {
        System.DateTime curTime = System.DateTime.Now;

        date.text = curTime.ToString("yyyy/MM/dd");
        timeText.text = curTime.ToString("hh:mm:ss tt");
    }
}
