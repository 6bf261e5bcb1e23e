// Stand-in for MoreMountains.NiceVibrations (haptics): prints each haptic instead of playing it.
using System;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        LightImpact
    }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type)
        {
            Console.WriteLine("[Haptic] " + type);
        }
    }
}
