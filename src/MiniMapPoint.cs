using UnityEngine;

/// <summary>
/// Marks a factory point's entrance on the mini map while enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
}
