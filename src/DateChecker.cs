/*
 * Compares the month and day stored by DateSave with today's date. On an up/down key or a left
 * click it loads scene 1 when either value differs and scene 3 when both match.
 */
using UnityEngine;

public class DateChecker : MonoBehaviour {

    private System.DateTime now;

    private int oldMonth;
    private int oldDay;
    private int oldMin;

    private int nowMonth;
    private int nowDay;
    private int nowMin;

    void Start () {
        // Missing keys read as 0, which no real month matches, so a first run loads scene 1.
        oldMonth = PlayerPrefs.GetInt("Month");
        oldDay = PlayerPrefs.GetInt("Day");
        oldMin = PlayerPrefs.GetInt("Min");

        Debug.Log("Now time: " + oldMonth + "Mounth" + oldDay + "Day" + oldMin + "Min");
        now = System.DateTime.Now;
        nowMonth = now.Month;
        nowDay = now.Day;
        nowMin = now.Minute;
    }
    void Update () {
	    if(Input.GetKeyDown("up") || Input.GetKeyDown("down") || Input.GetMouseButtonDown(0))
        {
            // The current date is sampled once in Start, and only month and day are compared, so
            // the same date in another year counts as the same day.
            if (oldMonth != nowMonth || oldDay != nowDay)
            {
                Application.LoadLevel(1);
                Debug.Log("You can play.");
            }
            else
            {
                Application.LoadLevel(3);
                Debug.Log("Wait a cool time.");
            }
        }
    }
}
