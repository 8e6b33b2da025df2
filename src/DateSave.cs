/*
 * On a SaveDate message, writes the current month, day and minute to PlayerPrefs, where
 * DateChecker reads the month and day back.
 */
using UnityEngine;

public class DateSave : MonoBehaviour {

    private System.DateTime now;
    
    private int nowMonth;
    private int nowDay;
    private int nowMin;

    void SaveDate() {
        now = System.DateTime.Now;
        nowMonth = now.Month;
        nowDay = now.Day;
        nowMin = now.Minute;

        PlayerPrefs.SetInt("Month", nowMonth);
        PlayerPrefs.SetInt("Day", nowDay);
        PlayerPrefs.SetInt("Min", nowMin);
        
        Debug.Log("Now time: " + nowMonth + "Mounth" + nowDay + "Day" + nowMin + "Min");
    }
}
