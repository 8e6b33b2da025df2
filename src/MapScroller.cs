/*
 * Moves a road segment 1.5 units per turn and wraps it between y 13 and y -14.4, so segments loop
 * in both directions.
 */
using UnityEngine;

public class MapScroller : MonoBehaviour {
	void Scroll() {
		transform.Translate(Vector3.up * -1.5f);
		
		// From y -13.5 a step down gives -15, which is moved to 13.
		if (transform.position.y <= -14.4f) {
			transform.position = new Vector3(transform.position.x, 13.0f, transform.position.z);
		}
	}

    void ScrollUp()
    {
        transform.Translate(Vector3.up * 1.5f);

        if (transform.position.y >= 13.0f)
        {
            transform.position = new Vector3(transform.position.x, -14.4f, transform.position.z);
        }
    }
}
