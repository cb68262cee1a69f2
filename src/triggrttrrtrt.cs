using UnityEngine;

public class triggrttrrtrt : MonoBehaviour
{
    /// <summary>
    /// Logs every trigger entry regardless of what entered.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("hhhhhh");
    }
}
