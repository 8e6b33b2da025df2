/*
 * Reads the saved day and kill counts in Awake and shows each one, zero-padded to three digits, in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolController : MonoBehaviour {

    public Text day;
    private int _day;

    public Text kill;
    private int _kill;

    void Awake() {
        _day = PlayerPrefs.GetInt("brickdays");
        _kill = PlayerPrefs.GetInt("brickkills");
    }

    void Start () {
        // With _day 7 the text becomes {007}}.
        day.text = "{" + _day.ToString("000") + "}}";
        kill.text = "{" + _kill.ToString("000") + "}}";
    }
}
