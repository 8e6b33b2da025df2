/*
 * Keeps its game object alive across scene loads from its first Awake.
 */
using UnityEngine;

public class DontDestory : MonoBehaviour {

	void Awake () {
        DontDestroyOnLoad(gameObject);
    }
}
