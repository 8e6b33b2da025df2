/*
 * Takes an inactive object from the shared pool, places it at this object's position and rotation,
 * then activates it.
 */
using UnityEngine;

public class BulletFireScript : MonoBehaviour {

	void Fire() {
        GameObject bullet = NewObjectPoolScript.current.GetPooledObject();
        if (bullet == null) return;

        bullet.transform.position = transform.position;
        bullet.transform.rotation = transform.rotation;
        bullet.SetActive(true);
    }
}
