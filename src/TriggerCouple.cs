/*
 * Paired triggers each count the objects named "ParkCube" inside them. Entering one trigger while
 * its partner still holds a hit means the object crossed both, so it calls EnterFactory or
 * ExitFactory depending on which trigger was reached second.
 */
using UnityEngine;

public class TriggerCouple : MonoBehaviour
{
    public int hitCount;

    public bool isEnterTrigger;

    public TriggerCouple otherTrigger;

    public FactoryPoint belongPoint;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            //X模式
            if (isEnterTrigger && otherTrigger.hitCount > 0)
            {
                XModeManager.instance.EnterFactory(belongPoint);
            }

            if (!isEnterTrigger && otherTrigger.hitCount > 0 )
            {
                //X模式退出关卡
                XModeManager.instance.ExitFactory();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            // Keeps the count accurate, so that a partner's count above zero means the object is
            // still inside it.
            hitCount--;
        }
    }
}
