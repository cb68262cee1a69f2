using System;
using UnityEngine;

/// <summary>
/// Counts the goods inside its trigger and posts "GoodChange" whenever one leaves or comes back.
/// </summary>
public class GoodTriger : MonoBehaviour
{
	public GameObject[] goods;
	public int totleGoods;

	void Start ()
	{
		totleGoods = goods.Length;
	}

	void OnTriggerEnter (Collider other)
	{
		Count (other, 1);
	}

	void OnTriggerExit (Collider other)
	{
		Count (other, -1);
	}

	void Count (Collider other, int change)
	{
		if (Array.IndexOf (goods, other.gameObject) < 0)
			return;
		totleGoods += change;
		NotificationCenter.DefaultCenter.PostNotification (this, "GoodChange");
	}
}
