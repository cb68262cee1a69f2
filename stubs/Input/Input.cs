// Stand-in for the touch-input plug-ins (CnControls and the standard assets' cross-platform input;
// not rebuilt here): the axis values are those the host's `axis` command set.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButton : MonoBehaviour
    {
        public float axisValue = 1;
    }
}
