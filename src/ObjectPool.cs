using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {

	public static ObjectPool current;

	// A copy is in use while it is active; setting it inactive hands it back.
	Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();

	void Awake()
	{
		current = this;
	}

	public GameObject GetObject(GameObject prefab)
	{
		if(!pooledObjects.ContainsKey(prefab))
		{
			pooledObjects[prefab] = new List<GameObject>();
		}
		foreach(GameObject obj in pooledObjects[prefab])
		{
			if(!obj.activeSelf)
			{
				return obj;
			}
		}
		GameObject newObj = Instantiate(prefab);
		newObj.SetActive(false);
		pooledObjects[prefab].Add(newObj);
		return newObj;
	}
}
