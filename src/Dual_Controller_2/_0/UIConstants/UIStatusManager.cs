using System.Collections.Generic;
using System.Windows;
using DualDual_Controller.Common;

namespace Dual_Controller_2._0.UIConstants
{
    /// <summary>
    /// The UI state shared by the main window and the pages: the current mode, the authentication
    /// progress, the last controlled sub PC, the monitor configuration, the maximize state and the
    /// default slots of the PC configuration canvas.
    /// </summary>
    public class UIStatusManager
    {
        /// <summary>
        /// Slots beside the main PC tile where a newly connected sub PC is placed.
        /// </summary>
        public enum SubPCDefaultPosition
        {
            NONE_OF_MAINPC,
            RIGHT_OF_MAINPC,
            LEFT_OF_MAINPC,
            TOP_OF_MAINPC
        }

        public enum TE_SOFTWARE_UPDATE_ERROR
        {
            eNoInternetConnection,
            eNoHigherVersion,
            eHigherVersionAvailbale
        }

        /// <summary>
        /// Place and size of a tile on the PC configuration canvas.
        /// </summary>
        public struct CanvasPosition
        {
            public double nX;
            public double nY;
            public double nWidth;
            public double nHeight;

            public void clear()
            {
                nX = 0;
                nY = 0;
                nWidth = 0;
                nHeight = 0;
            }
        }

        /// <summary>
        /// The four corners of a tile: XY top left, X1Y top right, XY1 bottom left, X1Y1 bottom right.
        /// </summary>
        public struct ControlCoordinates
        {
            public Point XY;
            public Point X1Y;
            public Point XY1;
            public Point X1Y1;
        }

        public static DualControllerCommon.T_S_DCCurrentModeInformation m_stDCCurrentModeInformation;

        public static DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION m_stLastControlledSubPCInfo;

        public static DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stCurrentSelectedPC;

        /// <summary>
        /// The sub PC whose connection request is waiting for the authentication PIN.
        /// </summary>
        public static DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK pSubPCInfo;

        public static int m_AuthenticationPin;

        public static bool m_bIsAuthenticationInProgress;

        public static bool bIsPinTransactionCancelled;

        public static bool bIsControllingPCInProgress;

        public static bool bIsMainPCStackInitialized;

        public static bool g_bDirectConnectionInProgress;

        public static bool m_bIsSubPCResponded;

        public static bool m_bIsUserPressedSameHistoryDevice;

        public static DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG m_ePreviousMonitorConfig;

        public static List<DualControllerCommon.T_S_DDCIMonitorInfo> m_listMonitorDDCCIInfo = new List<DualControllerCommon.T_S_DDCIMonitorInfo>();

        public static DualControllerCommon.T_S_DDCIMonitorInfo m_stCurrentUSBMonitorConfig;

        public CanvasPosition RightDefaultPosition;

        public CanvasPosition LeftDefaultPosition;

        public CanvasPosition TopDefaultPosition;

        private bool m_bIsMaximized;

        public void SetMaximizeState(bool bIsMaximized)
        {
            m_bIsMaximized = bIsMaximized;
        }

        public bool GetMaximizeState()
        {
            return m_bIsMaximized;
        }
    }
}
