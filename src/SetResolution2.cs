/*
 * On Awake, locks portrait orientation and requests a 451 by 800 windowed resolution at 30 Hz.
 */
using UnityEngine;

public class SetResolution2 : MonoBehaviour {	
	void Awake () {
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.SetResolution(451, 800, false, 30); // Width, Height, isFullscreen, prefferedRefreashRate
    }
}
