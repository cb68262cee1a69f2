using System.Collections.Generic;
using UnityEngine;

public class LevelListMaker : MonoBehaviour
{
	public GameObject item;

	/// <summary>
	/// Makes count copies of the item prefab under this object, numbered from 0 in their names.
	/// </summary>
	public List<GameObject> MakeList (int count)
	{
		List<GameObject> list = new List<GameObject> ();
		for (int i = 0; i < count; i++)
		{
			GameObject go = Instantiate (item) as GameObject;
			go.name += i;
			go.transform.parent = transform;
			list.Add (go);
		}
		return list;
	}
}
