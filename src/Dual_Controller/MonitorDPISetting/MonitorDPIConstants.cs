/*
 * Holds window sizes shared across the UI as static fields and turns the system's horizontal DPI
 * into a scale factor.
 */
using System;
using System.Drawing;

namespace Dual_Controller.MonitorDPISetting
{
    class MonitorDPIConstants
    {
        /// <summary>
        /// The default and minimum main window sizes are equal, so the window starts at its
        /// smallest allowed size.
        /// </summary>
        public static int m_nMainWindowHeight = 744;
        public static int m_nMainWindowWidth = 959;

        public static int m_nMainWindowMaxHeight = 1127;
        public static int m_nMainWindowMaxWidth = 1453;

        public static int m_nMainWindowMinHeight = 744;
        public static int m_nMainWindowMinWidth = 959;

        public static int m_unUHD_RESOLUTION = 3840;

        public static int m_nSettingsWindowHeight = 613;
        public static int m_nSettingsWindowWidth = 897;

        public static int m_nPBPWindowHeight = 449;
        public static int m_nPBPWindowWidth = 457;

        public static int m_nPCPCUserGuideWindowHeight = 473;
        public static int m_nPCPCUserGuideWindowWidth = 697;

        public static int m_nPCMobileUserGuideWindowHeight = 473;
        public static int m_nPCMobileUserGuideWindowWidth = 697;

        public static int m_nPopupWindowHeight = 245;
        public static int m_nPopupWindowWidth = 566;

        /// <summary>
        /// Unlike the other sizes, these start at zero; like all the fields here they are static
        /// and not readonly, so they can be set at runtime.
        /// </summary>
        public static int m_nConfigWindowWidth = 0;
        public static int m_nConfigWindowHeight = 0;
        /// <summary>
        /// Computes DpiX / 96 written as a percentage step: 96 gives 1.0, 120 gives (24 * 25 / 24 +
        /// 100) / 100 = 1.25, and 144 gives 1.5. DpiX is read from a Graphics created for the
        /// desktop handle IntPtr.Zero.
        /// </summary>
        public static Double GetScaleFactor()
        {
            Double dnScale = 0.0;

            Graphics g = Graphics.FromHwnd(IntPtr.Zero);

            dnScale = (((g.DpiX - 96) * 25.0 / 24.0) + 100) / 100;

            return dnScale;
        }
    }
}
