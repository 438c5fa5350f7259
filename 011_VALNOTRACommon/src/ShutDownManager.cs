using System;
using System.Diagnostics;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Powers the machine off (the timed power-off of the settings).
    /// </summary>
    public static class ShutDownManager
    {
        /// <summary>
        /// Asks the operating system to power off now, forcing programs to close.
        /// </summary>
        public static void PowerOff()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start(new ProcessStartInfo("shutdown", "/s /f /t 0") { CreateNoWindow = true, UseShellExecute = false });
            }
            else
            {
                Process.Start(new ProcessStartInfo("shutdown", "-h now") { UseShellExecute = false });
            }
        }
    }
}
