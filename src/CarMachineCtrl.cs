/*
 * Holds a bus's control root and radio, which Scenes.Bus assigns.
 */
using UnityEngine;

public class CarMachineCtrl : MonoBehaviour
{
	public GameObject ControlObject;
	public RadioUI radioui;
}
