/*
 * Loads the scene with build index loadLevel on an up or down key press or a left click.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour {

    public int loadLevel;

	void Update () {
        if(Input.GetKeyDown("up") || Input.GetKeyDown("down") || Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(loadLevel);
        }
    }
}
