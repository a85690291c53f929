// Stand-in for Standard Assets' CrossPlatformInputManager: the on-screen joystick's axes, which the
// host sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>What the joystick last set for this axis, else 0.</summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
