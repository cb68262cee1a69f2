// Stand-in for the car physics asset's controller (not rebuilt here; there is no physics engine):
// it only holds whether the player may drive.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
}
