/*
 * Sets the sorting order of this object's particle renderer to layerNum when it starts.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {

    public int layerNum = 2;

	void Start () {
        gameObject.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = layerNum;
    }
}
