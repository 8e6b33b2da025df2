/*
 * Deactivates its pooled object one second after each enable, and drops any pending timer when
 * disabled.
 */
using UnityEngine;

public class BulletDestroyScript : MonoBehaviour {
	void OnEnable() {
        Invoke("Destroy", 1);
    }

    void Destroy() {
        gameObject.SetActive(false);
    }

    void OnDisable() {
        CancelInvoke();
    }
}
