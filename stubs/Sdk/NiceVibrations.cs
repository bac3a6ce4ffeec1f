// Stand-in for the NiceVibrations plugin (MoreMountains.NiceVibrations): no haptics device, so every call does nothing.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        LightImpact
    }

    public static class MMVibrationManager
    {
        public static bool HapticsSupported()
        {
            return false;
        }

        public static void Haptic(HapticTypes type)
        {
        }

        public static void TransientHaptic(float intensity, float sharpness, bool alsoRumble, MonoBehaviour coroutineSupport, int controllerID)
        {
        }
    }
}
