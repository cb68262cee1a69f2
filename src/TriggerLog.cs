/*
 * Writes a fixed debug message whenever any collider enters this trigger.
 */
using UnityEngine;

public class TriggerLog : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("hhhhhh");
    }
}
