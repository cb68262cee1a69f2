/*
 * Holds a bus's outside and inside objects, which Scenes.Bus assigns.
 */
using UnityEngine;

public class BusObjects : MonoBehaviour
{
	public GameObject outsideBusObject;
	public GameObject insideBusObject;
}
