/*
 * Gives each subclass a static Instance that finds an active object of type T on first use and
 * caches it, logging an error and returning null when none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's null test also treats a destroyed object as null, so a destroyed instance is
            // searched for again.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    Debug.LogError("There's no active " + typeof(T) + " object");
                }
            }

            return _instance;
        }
    }
}
