/*
 * Only holds two public page numbers and has no behaviour of its own.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour
{
	public int nowPage;
	public int maxPage;
}
