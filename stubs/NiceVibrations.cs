// Stand-in for MoreMountains' Nice Vibrations (haptics on a device): it writes the haptic it would play.
using System;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type, bool defaultToRegularVibrate)
        {
            Console.WriteLine("haptic: " + type);
        }
    }
}
