using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inactive copies of a prefab from Resources, under one parent; one more is made when all are in use.
/// </summary>
public class ResourcePool {

	private GameObject prefab;
	private Transform parent;
	private List<GameObject> objects = new List<GameObject>();


	public ResourcePool (int count, string name, Transform parent) {

		prefab = (GameObject)Resources.Load(name);
		this.parent = parent;

		for (int i = 0; i < count; i++)
			Add();
	}

	public GameObject FirstAvailable {

		get {
			foreach (GameObject obj in objects)
				if (!obj.activeSelf)
					return obj;

			return Add();
		}
	}

	private GameObject Add () {

		GameObject obj = Object.Instantiate(prefab, parent);
		obj.SetActive(false);
		objects.Add(obj);

		return obj;
	}
}
