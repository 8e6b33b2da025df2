/*
 * Fills a list with instances of randomly chosen prefabs under this object and hands out the first
 * inactive one, adding a new instance when all are in use if willGrow is set. current points at
 * the last pool to run Awake, and callers reach the pool through it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewObjectPoolScript : MonoBehaviour {

	public static NewObjectPoolScript current;

	public GameObject[] pooledObject;

	public List<GameObject> pooledObjects;
	public int pooledAmount = 20;
	public bool willGrow = true;

	private int[] rnd; // 랜덤 저장소

	void Awake() {
		current = this;
	}

	void OnEnable() {
		// The list is rebuilt on each enable, so earlier instances stay as children but are no
		// longer handed out.
		pooledObjects = new List<GameObject>();

		for(int i = 0; i < pooledAmount; i++) {
            int rnd = UnityEngine.Random.Range(0, pooledObject.Length);
            GameObject obj = (GameObject)Instantiate(pooledObject[rnd]);
            obj.transform.parent = transform;
            obj.SetActive(false);
            pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject() {
		for(int i = 0; i < pooledObjects.Count; i++) {
			if(!pooledObjects[i].activeInHierarchy) {
				// The object is returned still inactive; the caller must activate it, or the next
				// call returns the same one.
				return pooledObjects[i];
			}
		}

		if(willGrow) {
            int rnd = UnityEngine.Random.Range(0, pooledObject.Length);

            GameObject obj = (GameObject)Instantiate(pooledObject[rnd]);
            obj.transform.parent = transform;
            // A grown instance is not deactivated here, unlike the prefilled ones.
            pooledObjects.Add(obj);
			return obj;
		}

		return null;
	}
}
