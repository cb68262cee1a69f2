/*
 * Uses fuel while the player drives and slows the car once the tank is empty. Start enables this
 * only under IsInFreeMode or IsInXMode in a scene whose name contains ingame, the same case in
 * which OilAdder's timed refill stops. Each frame CheckUse sets OilAdder's decreaseOil from the
 * throttle axis and picks up the player car's Rigidbody once it exists. On an empty tank it damps
 * the car's horizontal velocity.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using CnControls;

public class OilUseCheck : MonoBehaviour {
    AxisTouchButton DpadAxis;
    public string oilAxis = "Vertical";
    public bool useOil = true;
    public float oilEmptyFreezeLerpTime = 0.5f;

    public Rigidbody userCarRigidbody;

    void Start () {
        if (ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode())
        {
            if (Application.loadedLevelName.Contains("ingame") == true)
            {
                useOil = true;
            }else{
                useOil = false;
            }
        }else{
            useOil = false;
        }
	}

	void Update () {
        if (!useOil)
        {
            return;
        }

        CheckUse();
	}
    public void CheckUse(){
        // Any non-zero axis value, forward or reverse, counts as using fuel.
        if (CnInputManager.GetAxis(oilAxis) != 0)
        {
            OilAdder.GetSington().decreaseOil = true;
        }
        else
        {
            OilAdder.GetSington().decreaseOil = false;
        }

        if (userCarRigidbody == null && CarParkGameRule.single != null && CarParkGameRule.single.userCar != null)
        {
            userCarRigidbody = CarParkGameRule.single.userCar.GetComponent<Rigidbody>();
        }

        if (OilAdder.GetSington().OilPesent() > 0)
        {
            if (DpadAxis != null){
                DpadAxis.axisValue = DpadAxis.axisValue * 1;
            }
        }
        else
        {
            if (DpadAxis != null)
            {
                DpadAxis.axisValue = DpadAxis.axisValue * 0;
            }

            if (userCarRigidbody != null)
            {
                // Only horizontal speed is damped over oilEmptyFreezeLerpTime, and y is restored so
                // that gravity still acts.
                Vector3 newVelocity = userCarRigidbody.velocity;
                newVelocity.y = 0;
                // Each frame removes deltaTime / oilEmptyFreezeLerpTime of the horizontal speed,
                // which is 4% per frame at 0.02 s and 0.5.
                newVelocity = Vector3.Lerp(newVelocity, Vector3.zero, Time.deltaTime / oilEmptyFreezeLerpTime);
                newVelocity.y = userCarRigidbody.velocity.y;
                userCarRigidbody.velocity = newVelocity;
            }
        }
    }
}
