/*
 * Decides from each pointer position whether the pointer sits on an edge strip or corner zone of
 * the local display layout. When an active sub PC is configured in that direction, it tells the
 * window titled "Dual Controller" to hand control over; it also builds drag-and-drop edge
 * rectangles. The constructor reads the layout through GetDesktopResolution into shared static
 * fields. UpdateMouseXCordinate runs eight Check*Switching tests in a fixed order; each re-reads
 * the displays through GetPrimaryMonitorRect, classifies the second monitor with
 * FindExtendedMonitorPosition and tests the point. CheckForSubPCPresence confirms the first hit
 * against m_DictionaryOfPCConfig before messages are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DualController;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Dual_Controller.Win32APIPorting;
using npsLogger;
using DualDual_Controller.Common;
using Dual_Controller;
using Dual_Controller.DCModeInfoManager;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.WindowsMsg;
using Dual_Controller.ConnecManager;
using Dual_Controller.Display.EdgeHandler;
using Dual_Controller_2._0.UIConstants;
using System.Windows.Media;
using System.Threading;
using Dual_Controller.Win32APIPorting;


namespace Dual_Controller.EdgeHandler
{
    /// <summary>
    /// Most layout results are public static fields, so every instance reads and overwrites the
    /// same values. Only the primary and secondary rectangles, the display counts, the display
    /// records and the dictionary mutex belong to a single instance.
    /// </summary>
    public class AutoEdgeHandler
    {
       
        /// <summary>
        /// Looked up with FindWindow on every edge hit and kept afterwards. UpdateSubPCPosition
        /// posts to whatever value is stored, which is IntPtr.Zero until a hit has found the
        /// window. The constructor also resets it to zero.
        /// </summary>
        private static IntPtr  m_hWndDualControlWndHandle = IntPtr.Zero;
        /// <summary>
        /// Matches the literal length 6 of both record arrays below. The clearing loops and
        /// IsMonitorEnumerated walk exactly this many slots, so changing one without the others
        /// leaves slots unvisited or indexes past the end of an array.
        /// </summary>
        public const Int32 Max_Connected_Monitor = 6;
        /// <summary>
        /// Set from a saved location number by UpdatePCLocationForAutoEdge and directly by
        /// SetSubDevicePosition; GetSubDevicePosition returns it. Because it is static, the last
        /// writer from any instance wins.
        /// </summary>
        private static DualControllerCommon.T_E_SUBPC_POSITION g_eSubPCPosition = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;//default position of sub PC

        /// <summary>
        /// Width and height of m_monRectPrimary, written by GetDesktopResolution. The AutoEdge
        /// copies on the next two lines receive the same numbers there, e.g. 1920 and 1040 for a
        /// rectangle of (0,0,1920,1040).
        /// </summary>
        public static Int32 m_totalwidth = 0;
        public static Int32 m_totalheight = 0;
        public static Int32 m_totalwidthAutoEdge = 0;
        public static Int32 m_totalheightAutoEdge = 0;

        /// <summary>
        /// Top-left corner of the primary rectangle as stored by GetDesktopResolution; both are 0
        /// when the primary starts at the desktop origin.
        /// </summary>
        public static Int32 m_finaloriginx = 0;
        public static Int32 m_finaloriginy = 0;

        /// <summary>
        /// Set equal to m_totalwidth in GetDesktopResolution.
        /// </summary>
        public static Int32 m_totalwidthOpacity = 0;
        /// <summary>
        /// GetDesktopResolution sets this to the primary rectangle's Left, so it is 0 for a primary
        /// at the desktop origin.
        /// </summary>
        public static Int32 m_iDualMonitorXPos = 0;    // in dual monitor mode, we need to start painting opacity window in specific monitor.
        /// <summary>
        /// Starts as right and is replaced by FindExtendedMonitorPosition only when
        /// GetDesktopResolution counts more than one display, so with a single display the previous
        /// value stays. The Check*Switching methods compute the placement afresh and don't read
        /// this field.
        /// </summary>
        public static T_E_MULTI_MONITOR_POSITION eSecondryMonitorPlacement = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight;
        /// <summary>
        /// The left and right variants both receive the primary's Bottom here, and its Top in the
        /// next pair, during GetDesktopResolution.
        /// </summary>
        public static Int32 m_leftAutoEdgeBottom = 0;
        public static Int32 m_rightAutoEdgeBottom = 0;
        public static Int32 m_leftAutoEdgeTop = 0;
        public static Int32 m_rightAutoEdgeTop = 0;
        public static Int32 m_nVerticalCornerPadding = 0;
        public static Int32 m_nHorizontalCornerPadding = 0;

        /// <summary>
        /// Primary screen height minus work-area height, computed at the end of
        /// GetDesktopResolution in WPF device-independent units, e.g. 1080 − 1040 = 40.
        /// </summary>
        public static Int32 m_nTaskbarHeight = 0;

        /// <summary>
        /// Last position handed to UpdateMouseXCordinate. It stays unchanged while
        /// m_bMouseSwitchingInProgress is true, because that method returns before storing
        /// anything.
        /// </summary>
        private int m_curMouseXCordinate;
        private int m_oldMouseXCordinate;
        private int m_curMouseYCordinate;
        private int m_threasholdAutoEdgePoint;
        private int m_horizontalDesktopResolution;
        private int m_verticalDesktopResolution;
        private int m_threasholdAutoEdgePointLeft;
        private uint m_autoEdgeTimer;
        /// <summary>
        /// Primary and secondary rectangles rebuilt by both refresh methods: first zeroed, then
        /// copied from the display records. With several non-primary displays, m_monRectSecondry
        /// ends up holding the last one enumerated. When no primary is reported, m_monRectPrimary
        /// stays (0,0,0,0).
        /// </summary>
        private Win32API.RECT m_monRectPrimary;
        private Win32API.RECT m_monRectSecondry;
        private Win32API.RECT m_monRectForAuroEdge;
        /// <summary>
        /// Bounding box of all display rectangles, written by GetDualMonitorRectangle: the smallest
        /// Left and Top and the largest Right and Bottom. For (0,0,1920,1040) and
        /// (1920,0,3200,1024) it is Left 0, Top 0, Right 3200, Bottom 1040.
        /// </summary>
        public static Int32 m_iDualMonitorLeftPos = 0;
        public static Int32 m_iDualMonitorTopPos = 0;
        public static Int32 m_iDualMonitorRightPos = 0;
        public static Int32 m_iDualMonitorBottomPos = 0;
        private Boolean m_IsSecondryMonitorAvailable;
        /// <summary>
        /// Number of valid leading entries in m_stConnectedDisplayInfo. Every loop over the records
        /// stops at this count, and IsSecondaryMonitorConnected compares it with 1.
        /// </summary>
        private Int32 m_iDisplayCount;
        /// <summary>
        /// Copy of m_iDisplayCount taken just before each refresh resets it, so after a refresh it
        /// holds the count from the previous refresh.
        /// </summary>
        private Int32 m_iPreviousDisplayCount;
        /// <summary>
        /// Rebuilt in GetDualMonitorRectangle from the display records, in record order, with one
        /// ID per valid entry.
        /// </summary>
        public static List< Int32> m_listAvilableDisplayIDs = new List<int>();

        /// <summary>
        /// Supplies the saved mode number and the main-PC location numbers that the constructor
        /// reads.
        /// </summary>
        private DCModeInfoManager.DCModeInfoManager m_objPCModeInfo = new DCModeInfoManager.DCModeInfoManager();

        /// <summary>
        /// Managed staging copy of the hit position; it is marshalled into g_ptrMainPoint before
        /// each post.
        /// </summary>
        static Win32API.POINT g_stMainPoint = new Win32API.POINT();
        /// <summary>
        /// One process-wide unmanaged buffer with the size of a POINT, allocated at type
        /// initialisation. UpdateMouseXCordinate copies each hit position into it and posts its
        /// address as lParam. The receiver therefore reads whatever the most recent hit stored
        /// there.
        /// </summary>
        static IntPtr g_ptrMainPoint = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(g_stMainPoint));

        /// <summary>
        /// Per-display records filled by GetConnectedDisplayInfo or GetConnectedDisplayInfoNew;
        /// slots from m_iDisplayCount upward hold cleared values. More than six accepted displays
        /// would index past the end and throw IndexOutOfRangeException.
        /// </summary>
        T_S_CONNECTED_DISPLAY_INFO[] m_stConnectedDisplayInfo = new T_S_CONNECTED_DISPLAY_INFO[6];
        /// <summary>
        /// Written by the Check*Switching methods, mainly when they report a hit: true when the
        /// point lay inside the padded primary rectangle, false when it was judged against the
        /// secondary. A plain miss leaves the previous value in place.
        /// </summary>
        static public bool bIsSwitchedFromPrimaryScreen = true;
        /// <summary>
        /// Target address stored by CheckForSubPCPresence when a configured, active sub PC is
        /// found. A failed check leaves the previous address in place.
        /// </summary>
        static public System.String m_IPToSwitch = "";
        /// <summary>
        /// While true, UpdateMouseXCordinate returns before storing or testing the position.
        /// Nothing in this file assigns it.
        /// </summary>
        public static bool m_bMouseSwitchingInProgress = false;
        /// <summary>
        /// Monitors reported by the MonitorEnum callback, written at index m_unConnectedMonitor.
        /// GetConnectedDisplayInfo resets that index but doesn't clear the array, so names from an
        /// earlier enumeration remain in higher slots and IsMonitorEnumerated can still match them.
        /// </summary>
        private static T_S_CONNECTED_MONITORS_INFO[] m_stConnectedMonitorInfo = new T_S_CONNECTED_MONITORS_INFO[6];

        /// <summary>
        /// Copies of the display rectangles sorted by Left, so index 0 is the leftmost monitor.
        /// Both drag-drop classifiers scan the list in this order and stop at the first monitor
        /// that contains the point.
        /// </summary>
        public static List<Win32API.RECT> m_lstAllMonitorsRect = new List<Win32API.RECT>();
        /// <summary>
        /// Eight hotspots on the primary, always added in the order left, left-top, left-bottom,
        /// right, right-top, right-bottom, top, bottom. Where two overlap,
        /// IsDragDropAllowedInPrimaryMonitor reports the earlier one.
        /// </summary>
        public static List<T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES> m_lstPrimaryMonitorFileTransferEdges = new List<T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES>();

        /// <summary>
        /// Count of monitors the callback has stored during the current enumeration; it is also the
        /// next write index.
        /// </summary>
        private static Int32 m_unConnectedMonitor = 0;
        /// <summary>
        /// Maps keys from GetKeyForGivenDirection (an address plus a direction suffix) to the
        /// address of the sub PC in that direction. Only RemoveGivenKeyFromDictionary takes
        /// m_objDictionaryLock; the lookup and ClearDirectionDictionary don't.
        /// </summary>
        static public Dictionary<String, String> m_DictionaryOfPCConfig = new Dictionary<String, String>();

        /// <summary>
        /// Instance field, so each AutoEdgeHandler owns a separate mutex while the dictionary it
        /// guards is static.
        /// </summary>
        System.Threading.Mutex m_objDictionaryLock = new System.Threading.Mutex();

        /// <summary>
        /// One monitor as reported by EnumDisplayMonitors: its handle, its work area and its device
        /// name. IsMonitorEnumerated matches that device name against display-device names.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_CONNECTED_MONITORS_INFO
        {
            public IntPtr hMonitor;
            public Win32API.RECT Rect;
            public String StrMonitorName;
            
            /// <summary>
            /// Sets the name to an empty string rather than null, so IsMonitorEnumerated still
            /// compares a cleared slot instead of skipping it.
            /// </summary>
            public void Clear()
            {

                this.hMonitor = IntPtr.Zero;
                this.StrMonitorName = "";
                this.Rect.Top = 0;
                this.Rect.Left = 0;
                this.Rect.Bottom = 0;
                this.Rect.Right = 0;

            }

        };

        /// <summary>
        /// Placement of the secondary monitor relative to the primary, as returned by
        /// FindExtendedMonitorPosition. eSecondryMonitorIsNone (0) comes back when no placement
        /// test matches. The Check*Switching methods have no branch for it, so they then report no
        /// hit.
        /// </summary>
        public enum T_E_MULTI_MONITOR_POSITION
        {
            eSecondryMonitorIsNone = 0,
            eSecondryMonitorIsLeft,
            eSecondryMonitorIsRight, 
            eSecondryMonitorIsTop,
            eSecondryMonitorIsBottom,
            eSecondryMonitorIsRightTop,
            eSecondryMonitorIsRightBottom,
            eSecondryMonitorIsLeftBottom,
            eSecondryMonitorIsLeftTop,
        }

        /// <summary>
        /// One drag-drop hotspot on the primary monitor: the direction it stands for and its
        /// rectangle in desktop coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES
        {
            public DualControllerCommon.T_E_FRAME_DIRECTION m_eFileTransferEdge;
            public Win32API.RECT Rect;
            /// <summary>
            /// Resets to the left direction with an empty rectangle.
            /// PrimaryMonitorFileTransferEdgeDetectionRect sets every field itself instead of
            /// calling this.
            /// </summary>
            public void Initialize()
            {

                this.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
                this.Rect.Left = 0;
                this.Rect.Top = 0;
                this.Rect.Right = 0;
                this.Rect.Bottom = 0;

            }
        };

        /// <summary>
        /// Record of one desktop display. GetConnectedDisplayInfo fills the primary flag,
        /// description, device name, numeric ID, monitor handle, rectangle and current resolution.
        /// GetConnectedDisplayInfoNew fills only the primary flag, numeric ID, name and rectangle,
        /// leaving the rest as Clear() set them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_CONNECTED_DISPLAY_INFO
        {
            
            public IntPtr hMonitor;
            public Win32API.RECT Rect;
            
            /// <summary>
            /// ByValTStr with SizeConst 260 marshals each string as a fixed inline buffer of 260
            /// characters, so a longer value is cut to fit whenever the struct is marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String StrDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String StrDisplayID;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String strFormatedMonitorModelId;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String StrMonitorModelName;
            
            /// <summary>
            /// Numeric ID parsed from the device name in GetConnectedDisplayInfo, or copied from
            /// DisplayEdgeHandler's list in the other refresh method. GetDualMonitorRectangle
            /// collects these IDs into m_listAvilableDisplayIDs.
            /// </summary>
            public Int32 iDisplayID;
            public Boolean bIsPrimary;
            public Boolean bIsDDCCICommunicationEstablished;
            public Boolean bIsActive;
            public UInt32 unWidth;
            public UInt32 unHeight;
            public Boolean bEDIDExtraction;
            public Boolean m_bIsNonDDCCIMonitor;
            
            /// <summary>
            /// Returns every field to an empty string, false or zero, so a reused slot carries
            /// nothing from a display that has since disappeared.
            /// </summary>
            public void Clear()
            {

                this.hMonitor = IntPtr.Zero;
                this.StrDisplayName = "";
                this.StrDisplayID = "";
                this.StrMonitorModelName = "";
                this.strFormatedMonitorModelId = "";
                this.bIsPrimary = false;
                this.bIsDDCCICommunicationEstablished = false;
                this.bIsActive = false;
                this.bEDIDExtraction = false;
                this.m_bIsNonDDCCIMonitor = false;
                this.unWidth = 0;
                this.unHeight = 0;
                this.iDisplayID = 0;
                this.Rect.Top= 0;
                this.Rect.Left = 0;
                this.Rect.Bottom= 0;
                this.Rect.Right=0;
            }

        };
        /// <summary>
        /// Reads the display layout first, because GetDesktopResolution fills the static size and
        /// placement fields. It then restores the sub-PC side from saved settings, chosen by the
        /// saved mode.
        /// </summary>
        public AutoEdgeHandler()
        {
            m_curMouseXCordinate = 0;
            m_oldMouseXCordinate = 0;
            m_curMouseYCordinate = 0;
            m_threasholdAutoEdgePoint = 0;
            m_horizontalDesktopResolution = 0;
            m_verticalDesktopResolution = 0;
            m_autoEdgeTimer = 0;
            
            // Runs GetConnectedDisplayInfo and stores the primary's sizes and the secondary
            // placement in the static fields.
            GetDesktopResolution();
            // The handle field is static, so this also clears a handle that another instance had
            // found; the next edge hit looks the window up again.
            m_hWndDualControlWndHandle = IntPtr.Zero;
            // The saved number is cast straight to T_E_DCModeInfo with no range check. A number
            // matching neither mode tested below falls through to the location already held in
            // memory.
            UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode = (DualControllerCommon.T_E_DCModeInfo) m_objPCModeInfo.GetModeSelectionSettingsParameterValue();
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                // In PC-to-PC mode the saved main-PC location is used: 0 puts the sub PC on the
                // right, 1 on the left, and any other number on no side.
                UpdatePCLocationForAutoEdge(m_objPCModeInfo.GetMainPCLocationSettingsParameterValueInPCToPCMode());
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                // Mobile mode reads the location saved for PC-to-mobile instead.
                UpdatePCLocationForAutoEdge(m_objPCModeInfo.GetMainPCLocationSettingsParameterValueInPCToMobileMode());
            }
            else
            {
                // Any other mode uses the location already held in UIStatusManager's current mode
                // information.
                UpdatePCLocationForAutoEdge((Int32)UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation);
            }
            
            m_threasholdAutoEdgePointLeft = 10;
            m_IsSecondryMonitorAvailable = false;
            
        }
        
        
        /// <summary>
        /// To get the dual monitor rectangle
        /// </summary>
        private void GetDualMonitorRectangle()
        {
            // Rebuilding the sorted monitor list first keeps that list, the file-transfer hotspots
            // and the bounding box below all derived from the same display records.
            GetAllConnectedMonitorsRect();
            // Cleared and refilled on every call, so IDs of displays that are no longer present
            // don't remain.
            m_listAvilableDisplayIDs.Clear();
            List<Int32> leftPosList = new List<Int32>();
            List<Int32> topPosList = new List<Int32>();
            List<Int32> rightPosList = new List<Int32>();
            List<Int32> bottomPosList = new List<Int32>();
            // Each edge coordinate goes into its own list. Sorting the lists separately yields the
            // bounding box of all displays rather than any single display's rectangle.
            for (Int32 i=0;i<m_iDisplayCount;i++)
            {
                T_S_CONNECTED_DISPLAY_INFO disInfo = m_stConnectedDisplayInfo[i];
                
                    Int32 lPos = disInfo.Rect.Left;
                    Int32 tPos = disInfo.Rect.Top;
                    Int32 rPos = disInfo.Rect.Right;
                    Int32 bPos = disInfo.Rect.Bottom;
                    leftPosList.Add(lPos);
                    topPosList.Add(tPos);
                    rightPosList.Add(rPos);
                    bottomPosList.Add(bPos);
                    Int32 iDisID = 0;
                    iDisID = disInfo.iDisplayID;
                    m_listAvilableDisplayIDs.Add(iDisID);
            }
            leftPosList.Sort();
            topPosList.Sort();
            rightPosList.Sort();
            bottomPosList.Sort();
            // After the ascending sort, index 0 holds the smallest Left and Top. With a display
            // count of 0 the lists are empty and this indexing throws ArgumentOutOfRangeException,
            // so a refresh must have found at least one display.
            m_iDualMonitorLeftPos = leftPosList[0];
            m_iDualMonitorTopPos = topPosList[0];
            // Index count−1 holds the largest Right and Bottom. Example: Rights 1920 and 3200 sort
            // to [1920, 3200], giving 3200.
            m_iDualMonitorRightPos = rightPosList[m_iDisplayCount-1];
            m_iDualMonitorBottomPos = bottomPosList[m_iDisplayCount-1];
        }

        /// <summary>
        /// Copies the first m_iDisplayCount display rectangles into the shared list, orders them
        /// left to right and rebuilds the primary's drag-drop hotspots. It returns true in every
        /// case.
        /// </summary>
        public bool GetAllConnectedMonitorsRect()
        {
            m_lstAllMonitorsRect.Clear();
            m_lstPrimaryMonitorFileTransferEdges.Clear();
            for (int i = 0; i < m_iDisplayCount; i++)
            {
                T_S_CONNECTED_DISPLAY_INFO disInfo = m_stConnectedDisplayInfo[i];
                
                Win32API.RECT singleRect = new Win32API.RECT();

                singleRect.Left = disInfo.Rect.Left;
                singleRect.Top = disInfo.Rect.Top;
                singleRect.Right = disInfo.Rect.Right;
                singleRect.Bottom = disInfo.Rect.Bottom;

                m_lstAllMonitorsRect.Add(singleRect);
            }

            // Ordered by Left only. List.Sort isn't stable, so two monitors with equal Left may
            // come out in either order.
            m_lstAllMonitorsRect.Sort(delegate(Win32API.RECT x, Win32API.RECT y)
            {
                return x.Left.CompareTo(y.Left);
            });

            // The hotspots are rebuilt here so they follow the display records just copied.
            PrimaryMonitorFileTransferEdgeDetectionRect();
            return true;

        }
        /// <summary>
        /// Decides whether a drag pointer is at an outer edge of the whole layout. The point is
        /// pushed outward by 100 px when within 50 px of a monitor corner, or by 40 px when within
        /// 20 px of one side; if the pushed point lands on no monitor, drawing is allowed. With
        /// monitors (0,0,1920,1080) and (1920,0,3840,1080): (1910,500) becomes (1950,500), inside
        /// the right monitor, so not allowed; (3830,500) becomes (3870,500), outside both, so
        /// allowed.
        /// </summary>
        public static bool IsDrawAllowedForDragDropWindow(Win32API.Win32Point point,ref Int32 nDragDirection,ref Win32API.RECT rectMonitor)
        {
            Boolean bIsDrawAllowed = false;
            Win32API.Win32Point modPoint;
            modPoint.X = point.X;
            modPoint.Y = point.Y;
            // Only the first monitor containing the point is used. The break in each branch stops
            // at the first matching test, and corner tests come before side tests.
            for (int j = 0; j < m_lstAllMonitorsRect.Count; j++)
            {
                if (PtInRect(m_lstAllMonitorsRect[j],point))
                {
                    // Near a corner only X is shifted: left corners move the point 100 px further
                    // left and right corners 100 px further right. Corner hits are therefore
                    // decided by whether a monitor sits beside the corner, not above or below it.
                    if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 50))
                    {
                        modPoint.X = modPoint.X - 100;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 50))
                    {
                        modPoint.X = modPoint.X - 100;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 50))
                    {
                        modPoint.X = modPoint.X + 100;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 50))
                    {
                        modPoint.X = modPoint.X + 100;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 20))
                    {
                        modPoint.X = modPoint.X - 40;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 20))
                    {
                        modPoint.X = modPoint.X + 40;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 20))
                    {
                        modPoint.Y = modPoint.Y - 40;
                        break;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 20))
                    {
                        modPoint.Y = modPoint.Y + 40;
                        break;
                    }
                }
            }
            // A point that lay on no monitor was never pushed, so it also lies on no monitor here
            // and counts as allowed.
            bool bIsMouseInside = false;
            for (int j = 0; j < m_lstAllMonitorsRect.Count; j++)
            {
                if (PtInRect(m_lstAllMonitorsRect[j], modPoint))
                {
                    bIsMouseInside = true;
                    break;
                }
            }

            // Allowed exactly when the pushed point lies off every monitor.
            bIsDrawAllowed = (bIsMouseInside) ? false : true;

            DualControllerCommon.T_E_SUBPC_POSITION eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;

            // Only an allowed point gets a direction and a monitor rectangle. Otherwise the
            // direction is eSubPCIsNoSide and rectMonitor keeps the caller's value.
            if (bIsDrawAllowed)
            {
                eEdgeAreaPrefix = GetEdgeAreaPrefixForFileTextTransfer(point, ref rectMonitor);
            }
            // The direction is returned as the integer value of T_E_SUBPC_POSITION, whereas
            // IsDragDropAllowedInPrimaryMonitor returns T_E_FRAME_DIRECTION values, so callers
            // must know which method produced the number.
            nDragDirection = (Int32)eEdgeAreaPrefix;
            return bIsDrawAllowed;
        }

        /// <summary>
        /// Rebuilds the eight drag-drop hotspots on the primary from the display record flagged as
        /// primary: 3 % deep bands centred on each side and 5 % squares in each corner. It returns
        /// false on every path; the rectangles are read from m_lstPrimaryMonitorFileTransferEdges.
        /// </summary>
        public bool PrimaryMonitorFileTransferEdgeDetectionRect()
        {
            Boolean bResult = false;
            m_lstPrimaryMonitorFileTransferEdges.Clear();
            Win32API.RECT primaryRect = new Win32API.RECT();
            // Takes the first display flagged as primary. If none is, the rectangle stays
            // (0,0,0,0) and every hotspot collapses onto the origin.
            for (int i = 0; i < m_iDisplayCount; i++)
            {
                if (m_stConnectedDisplayInfo[i].bIsPrimary == true)
                {
                    primaryRect.Left = m_stConnectedDisplayInfo[i].Rect.Left;
                    primaryRect.Top = m_stConnectedDisplayInfo[i].Rect.Top;
                    primaryRect.Right = m_stConnectedDisplayInfo[i].Rect.Right;
                    primaryRect.Bottom = m_stConnectedDisplayInfo[i].Rect.Bottom;
                    break;
                }
            }
            // RectangleWidth and RectangleHeight return absolute sizes, so these values are never
            // negative.
            int width = RectangleWidth(primaryRect);
            int height = RectangleHeight(primaryRect);
            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stLeftEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stLeftEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
            stLeftEdge.Rect.Left = primaryRect.Left;
            // Side bands are centred on Bottom/2 and span ±20 % of the height, which is the
            // vertical middle when Top is 0. For (0,0,1920,1040): Top 520 − 208 = 312, Bottom 728,
            // and Right 0 + 57.6 truncated to 57.
            stLeftEdge.Rect.Top = (Int32)(primaryRect.Bottom / 2 - height * 0.2);
            stLeftEdge.Rect.Right =(Int32) (primaryRect.Left + width * 0.03);
            stLeftEdge.Rect.Bottom = (Int32)(primaryRect.Bottom / 2 + height * 0.2);
            m_lstPrimaryMonitorFileTransferEdges.Add(stLeftEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stLeftTopEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stLeftTopEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP;
            stLeftTopEdge.Rect.Left = primaryRect.Left;
            stLeftTopEdge.Rect.Top = primaryRect.Top;
            // Corner squares are 5 % of each dimension: for 1920×1040 this gives (0,0,96,52).
            stLeftTopEdge.Rect.Right = (Int32)(primaryRect.Left + width * 0.05);
            stLeftTopEdge.Rect.Bottom = (Int32)(primaryRect.Top + height * 0.05);
            m_lstPrimaryMonitorFileTransferEdges.Add(stLeftTopEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stLeftBottomEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stLeftBottomEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM;
            stLeftBottomEdge.Rect.Left = primaryRect.Left;
            // The bottom corners start 5 % above Bottom: 1040 − 52 = 988.
            stLeftBottomEdge.Rect.Top = (Int32)(primaryRect.Bottom - height * 0.05);
            stLeftBottomEdge.Rect.Right =(Int32) (primaryRect.Left + width * 0.05);
            stLeftBottomEdge.Rect.Bottom = primaryRect.Bottom;
            m_lstPrimaryMonitorFileTransferEdges.Add(stLeftBottomEdge);
      

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stRightEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stRightEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT;
            // The right-hand bands mirror the left ones from Right inward: 1920 − 57.6 truncates
            // to 1862.
            stRightEdge.Rect.Left = (Int32)(primaryRect.Right - width * 0.03);
            stRightEdge.Rect.Top = (Int32)(primaryRect.Bottom / 2 - height * 0.2);
            stRightEdge.Rect.Right = primaryRect.Right;
            stRightEdge.Rect.Bottom = (Int32)(primaryRect.Bottom / 2 + height * 0.2);
            m_lstPrimaryMonitorFileTransferEdges.Add(stRightEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stRightTopEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stRightTopEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP;
            stRightTopEdge.Rect.Left = (Int32) (primaryRect.Right - width * 0.05);
            stRightTopEdge.Rect.Top = primaryRect.Top;
            stRightTopEdge.Rect.Right = primaryRect.Right;
            stRightTopEdge.Rect.Bottom = (Int32)(primaryRect.Top + height * 0.05);
            m_lstPrimaryMonitorFileTransferEdges.Add(stRightTopEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stRightBottomEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stRightBottomEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM;
            stRightBottomEdge.Rect.Left = (Int32)(primaryRect.Right - width * 0.05);
            stRightBottomEdge.Rect.Top = (Int32)(primaryRect.Bottom - height * 0.05);
            stRightBottomEdge.Rect.Right = primaryRect.Right;
            stRightBottomEdge.Rect.Bottom = primaryRect.Bottom;
            m_lstPrimaryMonitorFileTransferEdges.Add(stRightBottomEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stTopEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stTopEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP;
            // Top and bottom bands are centred on Right/2, span ±20 % of the width and are 3 %
            // deep: for 1920×1040 that is X 576 to 1344 and Y 0 to 31.
            stTopEdge.Rect.Left = (Int32)(primaryRect.Right / 2 - width * 0.2);
            stTopEdge.Rect.Top = primaryRect.Top;
            stTopEdge.Rect.Right = (Int32)( primaryRect.Right / 2 + width * 0.2);
            stTopEdge.Rect.Bottom =(Int32) (primaryRect.Top + height * 0.03);
            m_lstPrimaryMonitorFileTransferEdges.Add(stTopEdge);

            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES stBottomEdge = new T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES();
            stBottomEdge.m_eFileTransferEdge = DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM;
            stBottomEdge.Rect.Left = (Int32)(primaryRect.Right / 2 - width * 0.2);
            // Starts 3 % above Bottom: 1040 − 31.2 truncates to 1008.
            stBottomEdge.Rect.Top = (Int32)(primaryRect.Bottom - height * 0.03);
            stBottomEdge.Rect.Right =(Int32) (primaryRect.Right / 2 + width * 0.2);
            stBottomEdge.Rect.Bottom = primaryRect.Bottom;
            m_lstPrimaryMonitorFileTransferEdges.Add(stBottomEdge);

            return bResult;
        }
        /// <summary>
        /// Reports whether a point lies in one of the primary's hotspots. On the first match, in
        /// list order, nDragDirection receives the T_E_FRAME_DIRECTION value and rectMonitor the
        /// hotspot rectangle itself, not the monitor's rectangle. On no match both ref arguments
        /// keep the caller's values and the method returns false.
        /// </summary>
        public static bool IsDragDropAllowedInPrimaryMonitor(Win32API.Win32Point point, ref Int32 nDragDirection, ref Win32API.RECT rectMonitor)
        {
            Boolean bIsDropAllowed = false;
            T_S_PRIMARY_MONITOR_FILETRANSFER_EDGES pmfte;
            for (int i = 0; i < m_lstPrimaryMonitorFileTransferEdges.Count; i++)
            {
                if (PtInRect(m_lstPrimaryMonitorFileTransferEdges[i].Rect, point))
                {
                    pmfte = m_lstPrimaryMonitorFileTransferEdges[i];
                    bIsDropAllowed = true;
                    nDragDirection = (Int32)pmfte.m_eFileTransferEdge;
                    rectMonitor = pmfte.Rect;
                    break;
                }
            }
            return bIsDropAllowed;
        }

        /// <summary>
        /// Classifies a point by the first sorted monitor that contains it. Within 50 px of a
        /// corner in both axes gives that corner; otherwise within 20 px of a side gives that side;
        /// otherwise the result is eSubPCIsNoSide. rectMonitor receives that monitor's rectangle
        /// even when no edge matched.
        /// </summary>
        public static DualControllerCommon.T_E_SUBPC_POSITION GetEdgeAreaPrefixForFileTextTransfer(Win32API.Win32Point point,ref Win32API.RECT rectMonitor)
        {
            DualControllerCommon.T_E_SUBPC_POSITION eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;
            // Zeroed first, so a point outside every monitor returns an empty rectangle instead of
            // the caller's value.
            rectMonitor.Left = 0;
            rectMonitor.Top = 0;
            rectMonitor.Right = 0;
            rectMonitor.Bottom = 0;
            // Containment is inclusive and the list is ordered by Left. A point on the seam X =
            // 1920 between (0,0,1920,1080) and (1920,0,3840,1080) therefore belongs to the left
            // monitor and is classed as that monitor's right side.
            for (int j = 0; j < m_lstAllMonitorsRect.Count; j++)
            {
                if (AutoEdgeHandler.PtInRect(m_lstAllMonitorsRect[j], point))
                {
                    // On (0,0,1920,1080): (30,40) is within 50 of both Left and Top, giving
                    // left-top; (10,500) misses the corners and is within 20 of Left, giving left
                    // side; (100,500) matches nothing, giving no side.
                    if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 50))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftTopSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 50))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftBottomSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 50))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightTopSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 50) && (Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 50))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightBottomSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Left - point.X) < 20))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Right - point.X) < 20))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Top - point.Y) < 20))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInTopSide;
                    }
                    else if ((Math.Abs(m_lstAllMonitorsRect[j].Bottom - point.Y) < 20))
                    {
                        eEdgeAreaPrefix = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInBottomSide;
                    }
                    // Copied whether or not an edge matched, and the loop ends at the first
                    // monitor that contains the point.
                    rectMonitor.Left = m_lstAllMonitorsRect[j].Left;
                    rectMonitor.Top = m_lstAllMonitorsRect[j].Top;
                    rectMonitor.Right = m_lstAllMonitorsRect[j].Right;
                    rectMonitor.Bottom = m_lstAllMonitorsRect[j].Bottom;
                    break;
                }
            }
            return eEdgeAreaPrefix;
        }

        /// <summary>
        /// To update sub pc position for auto edge
        /// </summary>
        /// <param name="nLocation"></param>
        public static void UpdatePCLocationForAutoEdge(Int32 nLocation)
        {
            // Only the numbers 0 and 1 map to a side, right and left respectively; every other
            // number clears the side to eSubPCIsNoSide.
            if(nLocation == 0)
            {
               g_eSubPCPosition = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide;
            }
            else if(nLocation == 1)
            {
                g_eSubPCPosition =DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
            }
            else
            {
                g_eSubPCPosition = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;
            }
        }

        /// <summary>
        /// EnumDisplayMonitors callback. It stores the monitor's handle, its work area (the area
        /// without taskbars, not the full bounds) and its device name in the next slot, then
        /// returns true so enumeration continues. A seventh monitor would index past the six slots
        /// and throw.
        /// </summary>
        static bool MonitorEnum(IntPtr hMonitor, IntPtr hdcMonitor, ref System.Windows.Rect lprcMonitor, IntPtr dwData)
        {
            Win32API.MONITORINFOEX Info = new Win32API.MONITORINFOEX();
            // GetMonitorInfo needs the struct size set first; the size of MONITORINFOEX tells it
            // to fill in the device name as well.
            Info.Size = System.Runtime.InteropServices.Marshal.SizeOf(Info);
            Win32API.GetMonitorInfo(hMonitor, ref Info);
            m_stConnectedMonitorInfo[m_unConnectedMonitor].hMonitor = hMonitor;
            // WorkArea, not the monitor bounds, is what later becomes each display's rectangle, so
            // edges are measured at the inner side of any taskbar.
            m_stConnectedMonitorInfo[m_unConnectedMonitor].Rect = Info.WorkArea;
            m_stConnectedMonitorInfo[m_unConnectedMonitor].StrMonitorName = String.Copy(Info.DeviceName);
           
            // Advances the shared write index; GetConnectedDisplayInfo resets it to 0 before each
            // enumeration.
            m_unConnectedMonitor ++;
            return true;
        }
        /// <summary>
        /// Enumerates every monitor of the virtual desktop (no DC and no clip rectangle), calling
        /// MonitorEnum once per monitor. The call is synchronous, so the delegate held in MyDel
        /// stays alive for all callbacks. The write index isn't reset here, so callers reset it
        /// first.
        /// </summary>
        public void EnumerateConnectedMonitors()
        {
            
            IntPtr nHDC = Win32API.GetDC(IntPtr.Zero);
            Win32API.MonitorEnumDelegate MyDel = new Win32API.MonitorEnumDelegate(MonitorEnum);
            Win32API.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, MyDel, IntPtr.Zero);
            Win32API.ReleaseDC(IntPtr.Zero, nHDC);
        }
        /// <summary>
        /// To check whether the mouse point lies in the given screen
        /// </summary>
        /// <param name="i_prScreen"></param>
        /// <param name="i_MousePT"></param>
        /// <returns></returns>
        public bool GetMouseCordinateOnPrimaryOrExtended(Win32API.RECT i_prScreen, Win32API.Win32Point i_MousePT)
        {
            // Inclusive test on all four sides: (1920,1080) counts as inside (0,0,1920,1080).
            bool l_bResult = PtInRect(i_prScreen, i_MousePT);
            return l_bResult;
        }
        /// <summary>
        /// Finds the slot whose monitor name equals a display-device name exactly (ordinal,
        /// case-sensitive). All six slots are scanned, including ones not written by the latest
        /// enumeration, and null names are skipped. Returns the first matching index, or false with
        /// io_iMonitorIndex left at -1.
        /// </summary>
        private Boolean IsMonitorEnumerated(String i_strDisplayDeviceName, ref Int32 io_iMonitorIndex)
        {
            io_iMonitorIndex = -1;
            Boolean bResult = false;
            Boolean bRes = false;
            for (int iIndex = 0; iIndex < Max_Connected_Monitor; iIndex++)
            {
                if (null != m_stConnectedMonitorInfo[iIndex].StrMonitorName)
                {
                    bRes = m_stConnectedMonitorInfo[iIndex].StrMonitorName.Equals(i_strDisplayDeviceName, StringComparison.Ordinal);
                    if (bRes==true)
                    {
                        io_iMonitorIndex = iIndex;
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }
        /// <summary>
        /// Refreshes the display records through DisplayEdgeHandler instead of the Win32
        /// enumeration. Only the primary flag, numeric ID, name and rectangle are filled, so
        /// handle, description and resolution remain cleared. GetPrimaryMonitorRect calls this, so
        /// every edge test triggers a full refresh, including the monitor list, hotspots and
        /// bounding box.
        /// </summary>
        public bool GetConnectedDisplayInfoNew()
        {
            // All six slots are cleared first, so a display that disappeared leaves no stale
            // record.
            for (int i = 0; i < Max_Connected_Monitor; i++)
            {
                m_stConnectedDisplayInfo[i].Clear();
            }

            m_monRectPrimary.Left = 0;
            m_monRectPrimary.Top = 0;
            m_monRectPrimary.Bottom = 0;
            m_monRectPrimary.Right = 0;

            m_monRectSecondry.Left = 0;
            m_monRectSecondry.Top = 0;
            m_monRectSecondry.Bottom = 0;
            m_monRectSecondry.Right = 0;
            // Keeps the old count before it is replaced by the newly reported one.
            m_iPreviousDisplayCount  = m_iDisplayCount;
            m_iDisplayCount =0 ;
            DisplayEdgeHandler display = new DisplayEdgeHandler();
            List<Win32API.DISPLAYINFO> listDisplayInfo = new List<Win32API.DISPLAYINFO>();
            Int32 connectedDisplayCount =0;
            // The loop below reads listDisplayInfo[i] for each counted display, so the list must
            // hold at least connectedDisplayCount entries, and that count may not exceed six.
            display.GetAllConnectedMonitorInfo(ref listDisplayInfo, ref connectedDisplayCount);
            m_iDisplayCount = connectedDisplayCount;
            for (int i = 0; i < m_iDisplayCount; i++)
            {
                m_stConnectedDisplayInfo[i].bIsPrimary = listDisplayInfo[i].m_bIsPrimary;
                m_stConnectedDisplayInfo[i].iDisplayID = listDisplayInfo[i].m_nDisplayID;
                m_stConnectedDisplayInfo[i].StrDisplayName = listDisplayInfo[i].m_strDisplayName;
                m_stConnectedDisplayInfo[i].Rect.Left = listDisplayInfo[i].m_rectWorkArea.Left;
                m_stConnectedDisplayInfo[i].Rect.Top = listDisplayInfo[i].m_rectWorkArea.Top;
                m_stConnectedDisplayInfo[i].Rect.Right = listDisplayInfo[i].m_rectWorkArea.Right;
                m_stConnectedDisplayInfo[i].Rect.Bottom = listDisplayInfo[i].m_rectWorkArea.Bottom;
                // The primary's rectangle is also mirrored into m_monRectPrimary. Every
                // non-primary display overwrites m_monRectSecondry, so the last one wins.
                if (m_stConnectedDisplayInfo[i].bIsPrimary == true)
                {
                    m_monRectPrimary.Left = listDisplayInfo[i].m_rectWorkArea.Left;
                    m_monRectPrimary.Top = listDisplayInfo[i].m_rectWorkArea.Top;
                    m_monRectPrimary.Right = listDisplayInfo[i].m_rectWorkArea.Right;
                    m_monRectPrimary.Bottom = listDisplayInfo[i].m_rectWorkArea.Bottom;
                }
                else
                {
                    m_monRectSecondry.Left = listDisplayInfo[i].m_rectWorkArea.Left;
                    m_monRectSecondry.Top = listDisplayInfo[i].m_rectWorkArea.Top;
                    m_monRectSecondry.Right = listDisplayInfo[i].m_rectWorkArea.Right;
                    m_monRectSecondry.Bottom = listDisplayInfo[i].m_rectWorkArea.Bottom;
                }
            }
            // Rebuilds the bounding box, the sorted monitor list and the hotspots from the records
            // just written.
            GetDualMonitorRectangle();
            return true;
        }
        /// <summary>
        /// Refreshes the display records in two passes. EnumerateConnectedMonitors first collects
        /// monitor handles and work areas by device name. EnumDisplayDevices then lists display
        /// devices, skipping any not attached to the desktop and any mirroring driver; each
        /// accepted device takes the next record and is matched to its monitor by name. A final
        /// pass reads each device's current resolution. Returns true on every path.
        /// </summary>
        public bool GetConnectedDisplayInfo()
        {
            UInt32 iDeviceNum = 0;
            Win32API.DISPLAY_DEVICE dd = new Win32API.DISPLAY_DEVICE();
            dd.cb = Marshal.SizeOf(dd);
            Int32 nIndex = 0;
            // The callback's write index must start at 0 so this enumeration fills slots from the
            // beginning.
            m_unConnectedMonitor = 0;
            string outputString;
            for (int i = 0; i < Max_Connected_Monitor; i++)
            {
                m_stConnectedDisplayInfo[i].Clear();
            }

            m_monRectPrimary.Left = 0;
            m_monRectPrimary.Top = 0;
            m_monRectPrimary.Bottom = 0;
            m_monRectPrimary.Right = 0;

            m_monRectSecondry.Left = 0;
            m_monRectSecondry.Top = 0;
            m_monRectSecondry.Bottom = 0;
            m_monRectSecondry.Right = 0;
           
            // Must run before the device loop, because IsMonitorEnumerated matches devices against
            // the names this call fills in.
            EnumerateConnectedMonitors();
            m_iPreviousDisplayCount = m_iDisplayCount;
            m_iDisplayCount = 0;
            // Device indices are tried from 0 upward until EnumDisplayDevices returns false.
            // iDeviceNum grows on every path, including for skipped devices.
            while (Win32API.EnumDisplayDevices(null, iDeviceNum, ref dd, 0))
            {
                Int32 lIndex = -1;
                // Devices not attached to the desktop have no screen area, so they are skipped.
                if ((dd.StateFlags & Win32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) == 0)
                {
                    iDeviceNum++;
                    continue;
                }
                // Mirroring drivers duplicate another display, so they are skipped as well.
                if ((dd.StateFlags & Win32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_MIRRORING_DRIVER) != 0)
                {
                    iDeviceNum++;
                    continue;
                }
                // The primary and non-primary branches fill the same fields. They differ only in
                // the primary flag and in whether m_monRectPrimary or m_monRectSecondry receives
                // the rectangle.
                Win32API.DisplayDeviceStateFlags eResult = dd.StateFlags & Win32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_PRIMARY_DEVICE;
                if (eResult == Win32API.DisplayDeviceStateFlags.DISPLAY_DEVICE_PRIMARY_DEVICE)
                {
                    m_stConnectedDisplayInfo[nIndex].Clear();
                    m_stConnectedDisplayInfo[nIndex].bIsPrimary = true;
                    m_stConnectedDisplayInfo[nIndex].StrDisplayID = String.Copy(dd.DeviceString);
                    m_stConnectedDisplayInfo[nIndex].StrDisplayName = String.Copy(dd.DeviceName);
                    // The characters after the first 11 of the device name are parsed as the
                    // numeric display ID. Substring throws if the name is shorter than 11
                    // characters, and Int32.Parse throws if the rest isn't an integer.
                    outputString = dd.DeviceName.Substring(11);
                    m_stConnectedDisplayInfo[nIndex].iDisplayID = Int32.Parse(outputString);
                    // If no enumerated monitor has this device name, the handle and rectangle stay
                    // zero and m_monRectPrimary is not updated.
                    if (IsMonitorEnumerated(dd.DeviceName, ref lIndex))
                    {
                        m_stConnectedDisplayInfo[nIndex].hMonitor = m_stConnectedMonitorInfo[lIndex].hMonitor;
                        m_stConnectedDisplayInfo[nIndex].Rect = m_stConnectedMonitorInfo[lIndex].Rect;
                        m_monRectPrimary = m_stConnectedDisplayInfo[nIndex].Rect;
                    }
                    nIndex++;
                }
                else
                {
                    // Every non-primary device overwrites m_monRectSecondry below, so with three
                    // or more displays it holds the last one.
                    m_stConnectedDisplayInfo[nIndex].bIsPrimary = false;
                    m_stConnectedDisplayInfo[nIndex].StrDisplayID = String.Copy(dd.DeviceString);
                    m_stConnectedDisplayInfo[nIndex].StrDisplayName = String.Copy(dd.DeviceName);
                    outputString = dd.DeviceName.Substring(11);
                    m_stConnectedDisplayInfo[nIndex].iDisplayID = Int32.Parse(outputString);
                    if (IsMonitorEnumerated(dd.DeviceName, ref lIndex))
                    {
                        m_stConnectedDisplayInfo[nIndex].hMonitor = m_stConnectedMonitorInfo[lIndex].hMonitor;
                        m_stConnectedDisplayInfo[nIndex].Rect = m_stConnectedMonitorInfo[lIndex].Rect;
                        m_monRectSecondry = m_stConnectedDisplayInfo[nIndex].Rect;
                    }
                    nIndex++;
                }

                iDeviceNum++;
                // Updated only for accepted devices, so it stays 0 when no device is attached to
                // the desktop.
                m_iDisplayCount = nIndex;
            }

            for (int i = 0; i < nIndex; i++)
            {
                Win32API.DEVMODE vDevMode = new Win32API.DEVMODE();
                // dmSize must be set before the call so EnumDisplaySettings knows which structure
                // layout it received.
                vDevMode.dmSize = (Int16)Marshal.SizeOf(vDevMode);
                // ENUM_CURRENT_SETTINGS (-1) makes EnumDisplaySettings report the mode currently
                // in use. When the call fails, width and height keep the 0 set by Clear().
                if (Win32API.EnumDisplaySettings(m_stConnectedDisplayInfo[i].StrDisplayName, (int)-1, ref vDevMode))
                {
                    m_stConnectedDisplayInfo[i].unWidth = (UInt32)vDevMode.dmPelsWidth;
                    m_stConnectedDisplayInfo[i].unHeight = (UInt32)vDevMode.dmPelsHeight;
                }
            }
            // With all records filled, this rebuilds the bounding box, sorted list and hotspots.
            // If no device was accepted, its indexing of empty lists throws.
            GetDualMonitorRectangle();
            return true;
        }
        /// <summary>
        /// To check whether point lies inside the rectangle
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        static bool PtInRect(Win32API.RECT rect, Win32API.Win32Point point)
        {
            // Inclusive on all four sides, unlike Win32's PtInRect, which excludes Right and
            // Bottom.
            if ((rect.Left <= point.X) && (rect.Top <= point.Y) && (rect.Right >= point.X) && (rect.Bottom >= point.Y))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns |Right − Left|, so a rectangle with swapped edges still gives a positive width,
        /// and an empty rectangle gives 0.
        /// </summary>
        public int RectangleWidth(Win32API.RECT rect)
        {
            int width = rect.Right - rect.Left;
            if (width > 0)
                return width;
            return -1 * width;
        }
        /// <summary>
        /// Same as RectangleWidth, applied to Bottom − Top.
        /// </summary>
        public int RectangleHeight(Win32API.RECT rect)
        {
            int height = rect.Bottom - rect.Top;
            if (height > 0)
                return height;
            return -1 * height;
        }
        /// <summary>
        /// To get absolute value
        /// </summary>
        /// <param name="nValue"></param>
        /// <returns></returns>
        static int abs(int nValue)
        {
            // For Int32.MinValue the negation overflows in unchecked arithmetic, and the result
            // stays negative.
            if (nValue >= 0)
                return nValue;
            else
                return -1 * nValue;
        }
        /// <summary>
        /// To update mouse co ordinate in primry monitor
        /// </summary>
        /// <param name="i_iXPos"></param>
        /// <param name="i_iYPos"></param>
        public void UpdateMouseXCordinate(Int32 i_iXPos, Int32 i_iYPos)
        {
            // While a switch is in progress the call returns at once, leaving the stored position
            // and all other state untouched.
            if (m_bMouseSwitchingInProgress == true)
            {
                return;
            }
            string l_strData = string.Format("[UpdateMouseXCordinate] i_iXPos = {0}, i_iYPos = {1}", i_iXPos, i_iYPos);

            Boolean IsUpdated = false;
            // Stored before branching; both branches test these fields rather than the arguments.
            m_curMouseXCordinate = i_iXPos;
            m_curMouseYCordinate = i_iYPos;

            Boolean bPreviousHotKeyControlState = false;
            // The previous hot-key control state selects the path. False runs the eight
            // directional switching tests and the sub-PC presence check. True runs the
            // padded-rectangle edge test further down, which posts a different message and
            // performs no presence check.
            bPreviousHotKeyControlState = ConnectionManager.GetPreviousHotKeyControlState();
            if (bPreviousHotKeyControlState == false)
            {

                // Default only; every path that leaves IsUpdated true also assigns eLoc.
                DualControllerCommon.T_E_SUBPC_POSITION eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
                // Directions are tried in the fixed order left, right, bottom, top, left-top,
                // left-bottom, right-top, right-bottom, and each later test runs only if the
                // earlier geometric test missed. If a test hits but no active sub PC is configured
                // in that direction, IsUpdated becomes false and the chain stops without trying
                // the remaining directions. Each test call re-reads the displays.
                IsUpdated = CheckLeftSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
              
                l_strData = string.Format("CheckLeftSwitching == {0}", IsUpdated);
                if (IsUpdated)
                {
                    // Confirms the hit only if m_DictionaryOfPCConfig maps this machine's address
                    // plus the left suffix to an active sub PC. On success, m_IPToSwitch holds
                    // that sub PC's address.
                    IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                    if (IsUpdated == true)
                    {
                        eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
                    }
                }
                else
                {
                    // Reached only when the left strip missed; the same confirm-or-stop pattern
                    // repeats for each remaining direction.
                    IsUpdated = CheckRightSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                    
                    l_strData = string.Format("CheckRightSwitching == {0}", IsUpdated);
                    if (IsUpdated)
                    {
                        IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                        if (IsUpdated == true)
                        {
                            eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide;
                        }
                    }
                    else
                    {
                        IsUpdated = CheckBottomSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                        
                        l_strData = string.Format("CheckBottomSwitching == {0}", IsUpdated);
                        if (IsUpdated)
                        {
                            IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                            if (IsUpdated == true)
                            {
                                eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInBottomSide;
                            }
                        }
                        else
                        {
                            IsUpdated = CheckTopSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                            
                            l_strData = string.Format("CheckTopSwitching == {0}", IsUpdated);
                            if (IsUpdated)
                            {
                                IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                                if (IsUpdated == true)
                                {
                                    eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInTopSide;
                                }
                            }
                            else
                            {
                                IsUpdated = CheckLeftTopSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                                
                                l_strData = string.Format("CheckLeftTopSwitching == {0}", IsUpdated);
                                if (IsUpdated)
                                {
                                    IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                                    if (IsUpdated == true)
                                    {
                                        eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftTopSide;
                                    }
                                }
                                else
                                {
                                    IsUpdated = CheckLeftBottomSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                                    
                                    l_strData = string.Format("CheckLeftBottomSwitching == {0}", IsUpdated);
                                    if (IsUpdated)
                                    {
                                        IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                                        if (IsUpdated == true)
                                        {
                                            eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftBottomSide;
                                        }
                                    }
                                    else
                                    {
                                        IsUpdated = CheckRightTopSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                                        
                                        l_strData = string.Format("CheckRightTopSwitching == {0}", IsUpdated);
                                        if (IsUpdated)
                                        {
                                            IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                                            if (IsUpdated == true)
                                            {
                                                eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightTopSide;
                                            }
                                        }
                                        else
                                        {
                                            IsUpdated = CheckRightBottomSwitching(m_curMouseXCordinate, m_curMouseYCordinate);
                                            
                                            l_strData = string.Format("CheckRightBottomSwitching == {0}", IsUpdated);
                                            if (IsUpdated)
                                            {
                                                IsUpdated = CheckForSubPCPresence(DualDual_Controller.Common.DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                                                if (IsUpdated == true)
                                                {
                                                    eLoc = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightBottomSide;
                                                }
                                            }
                                            else
                                            {
                                                // No strip matched in any direction, so nothing is
                                                // sent.
                                                IsUpdated = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Reached only after both a geometric hit and a confirmed sub PC.
                if (IsUpdated == true)
                {
                    // The window is looked up by its exact title on each hit; if it isn't found,
                    // no message is sent.
                    AutoEdgeHandler.m_hWndDualControlWndHandle = Win32API.FindWindow(null, "Dual Controller");
                    if (IntPtr.Zero != m_hWndDualControlWndHandle)
                    {
                        // The hit position is copied into the shared unmanaged buffer before
                        // posting, because the posted message carries only the buffer's address.
                        g_stMainPoint.x = m_curMouseXCordinate;
                        g_stMainPoint.y = m_curMouseYCordinate;
                        Marshal.StructureToPtr(g_stMainPoint, g_ptrMainPoint, false);
                        l_strData = string.Format("[UpdateMouseXCordinate] touched Edge in Main PC {0}", eLoc.ToString());
                        // SendMessage waits until the window has handled the draw-opacity request.
                        // After a 10 ms pause the auto-edge message is posted, carrying the
                        // direction in wParam and the point buffer in lParam. The opacity window
                        // is therefore requested before the handover is processed.
                        Win32API.SendMessage(m_hWndDualControlWndHandle, (Int32)DCWinMsg.WM_DUALCONTROL_DRAW_OPACITY_WINDOW, IntPtr.Zero, IntPtr.Zero);
                        System.Threading.Thread.Sleep(10);
                        Win32API.PostMessage(m_hWndDualControlWndHandle, (Int32)DCWinMsg.WM_DUALCONTROL_AUTO_EDGE_HANDLER, (IntPtr)(Int32)eLoc, g_ptrMainPoint);
                    }
                }
            }
            else
            {

                // Sub-PC path: tests the pointer against the primary rectangle grown by its
                // insets, using fixed 2 px strips and 10 % corner margins.
                int nBottomPadding = 0;
                int nTopPadding = 0;
                int nleftPadding = 0;
                int nrightPadding = 0;
                // Arguments bind by position to (left, top, right, bottom), so nBottomPadding
                // receives the top inset and nTopPadding the bottom inset. The lines below add
                // them to Top and Bottom respectively, so each side still gets its own inset.
                GetPrimaryScreenTaskBarHeight(ref nleftPadding, ref nBottomPadding, ref nrightPadding, ref nTopPadding);
                // Adding Bounds − WorkingArea on each side turns a work-area rectangle back into
                // screen bounds. With a 40 px taskbar at the bottom of 1920×1080, the bottom inset
                // is 40, so a Bottom of 1040 becomes 1080. A left taskbar's negative left inset
                // moves Left back outward.
                Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();
                rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftPadding;
                rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + nBottomPadding;
                rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightPadding;
                rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nTopPadding;

                DualControllerCommon.T_E_SUBPC_POSITION eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;

                // Corner margins are 10 % of each dimension: 192 and 108 for a 1920×1080
                // rectangle.
                int nLeftRightEdgeWidth = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);
                int nTopBottomEdgeHeight = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);

                bool bhit = false;

                // Left edge: X below 2 and Y strictly between the two 10 % margins. The Y bounds
                // are offset by Left rather than Top; the two coincide when the rectangle starts
                // at (0,0), where the hit range is Y 109 to 971.
                if ((m_curMouseXCordinate < 2) && (m_curMouseYCordinate > rectPrimaryMonitor.Left + nTopBottomEdgeHeight) && 
                    m_curMouseYCordinate < (rectPrimaryMonitor.Left + RectangleHeight(rectPrimaryMonitor)- nTopBottomEdgeHeight))
                {
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched LEFT EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
                }
                else if ((m_curMouseXCordinate > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2)) && 
                    (m_curMouseYCordinate > (rectPrimaryMonitor.Left + nTopBottomEdgeHeight)) && 
                    (m_curMouseYCordinate < (rectPrimaryMonitor.Left + RectangleHeight(rectPrimaryMonitor) - nTopBottomEdgeHeight)))
                {
                    // Right edge: X above Left + width − 2, so 1919 or more for a 1920-wide
                    // rectangle at 0, with the same Y margins as the left test.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched RIGHT EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide;
                }
                else if ((m_curMouseXCordinate > (rectPrimaryMonitor.Left + nLeftRightEdgeWidth)) &&
                    (m_curMouseXCordinate < (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - nLeftRightEdgeWidth )) &&
                    (m_curMouseYCordinate < (rectPrimaryMonitor.Top + 2)))
                {

                    // Top edge: X strictly inside the 10 % side margins (193 to 1727 for width
                    // 1920) and Y below Top + 2.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched TOP EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInTopSide;
                }
                else if ((m_curMouseXCordinate > (rectPrimaryMonitor.Left + nLeftRightEdgeWidth)) && 
                    (m_curMouseXCordinate < (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - nLeftRightEdgeWidth)) &&
                    (m_curMouseYCordinate > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)))
                {
                    // Bottom edge: the same X range, with Y above Top + height − 2.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched BOTTOM EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInBottomSide;
                }
                else if (((m_curMouseXCordinate < (rectPrimaryMonitor.Left + nLeftRightEdgeWidth)) && (m_curMouseYCordinate < (rectPrimaryMonitor.Top + 2))) ||
                    ((m_curMouseXCordinate < (rectPrimaryMonitor.Left + 2)) && (m_curMouseYCordinate < (rectPrimaryMonitor.Top + nTopBottomEdgeHeight))))
                {
                    // Left-top corner: an L-shaped zone made of the top strip within 10 % of Left
                    // and the left strip within 10 % of Top. The earlier side tests exclude
                    // exactly these margins, so corner points arrive here.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched LEFT TOP EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftTopSide;
                }
                else if (((m_curMouseXCordinate < (rectPrimaryMonitor.Left + 2)) && 
                        (m_curMouseYCordinate > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - nTopBottomEdgeHeight))) ||
                    ((m_curMouseXCordinate < (rectPrimaryMonitor.Left + nLeftRightEdgeWidth)) && 
                        (m_curMouseYCordinate > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2))))
                {
                    // Left-bottom corner: the mirrored L-shape at the bottom-left.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched LEFT BOTTOM EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftBottomSide;
                }
                else if (((m_curMouseXCordinate > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - nLeftRightEdgeWidth)) && 
                          (m_curMouseYCordinate < 2)) ||
                         ((m_curMouseXCordinate > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2)) && 
                          (m_curMouseYCordinate < nTopBottomEdgeHeight)))
                {
                    // Right-top corner: compares Y with the raw values 2 and the height margin
                    // instead of offsets from Top, so it matches the top-right L-shape when Top is
                    // 0.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched RIGHT TOP EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightTopSide;
                }
                else if (((m_curMouseXCordinate > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - nLeftRightEdgeWidth)) && 
                          (m_curMouseYCordinate > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2))) ||
                         ((m_curMouseXCordinate > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2)) && 
                          (m_curMouseYCordinate > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - nTopBottomEdgeHeight))))
                {

                    // Right-bottom corner: the L-shape where Right meets Bottom.
                    npsLogger.Logger.Tracer_Log("Mouse in Sub PC touched RIGHT BOTTOM EDGE");

                    bhit = true;

                    eWinEdge = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightBottomSide;
                }
                else
                {
                    bhit = false;
                }
                // The edge goes to the window as wParam with lParam 0. Unlike the main-PC path,
                // there is no opacity message and no sub-PC presence check.
                if (bhit == true)
                {

                    AutoEdgeHandler.m_hWndDualControlWndHandle = Win32API.FindWindow(null, "Dual Controller");
                    if (IntPtr.Zero != m_hWndDualControlWndHandle)
                    {
                        l_strData = string.Format("[UpdateMouseXCordinate] touched Edge in Sub PC {0}", eWinEdge.ToString());
                        Win32API.PostMessage(m_hWndDualControlWndHandle, (Int32)DCWinMsg.WM_DUALCONTROL_AUTO_EDGE_HANDLER_FOR_SUBPC_MOUSE_MOVE, (IntPtr)(Int32)eWinEdge, IntPtr.Zero);
                    }
                }
            }
        }
        /// <summary>
        /// To update sub pc position
        /// </summary>
        /// <param name="ePosition"></param>
        public void UpdateSubPCPosition(DualControllerCommon.T_E_SUBPC_POSITION ePosition)
        {
            // Posts a fixed notification with zero wParam and lParam to the last found window
            // handle; the position argument isn't included in the message.
            Win32API.PostMessage(m_hWndDualControlWndHandle, (int)DCWinMsg.WM_DUALCONTROL_DRAG_DROP_EVENT_SEND_MASTERPC_LOCATION_WND_MSG, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// To set sub device position
        /// </summary>
        /// <param name="ePosition"></param>
        public void SetSubDevicePosition(DualControllerCommon.T_E_SUBPC_POSITION ePosition)
        {
            // Overrides the side derived from saved settings; the field is shared by all
            // instances.
            g_eSubPCPosition = ePosition;
        }
        /// <summary>
        /// To get sub device position
        /// </summary>
        /// <returns></returns>
        public DualControllerCommon.T_E_SUBPC_POSITION GetSubDevicePosition()
        {
            // Returns the side last set by UpdatePCLocationForAutoEdge or SetSubDevicePosition.
            return g_eSubPCPosition;
        }
        /// <summary>
        /// To get desktop resolution
        /// </summary>
        public void GetDesktopResolution()
        {
            double dPrimaryScreenHeight = SystemParameters.PrimaryScreenHeight;
            double dPrimaryScreenWidth = SystemParameters.PrimaryScreenWidth;
            // Refreshes the display records, m_monRectPrimary and m_monRectSecondry; the fields
            // below are derived from the primary rectangle this leaves.
            bool isSuccess = GetConnectedDisplayInfo();
            


            // Every size and origin field is taken from the primary rectangle, so with no primary
            // found they all become 0.
            m_totalwidth = RectangleWidth(m_monRectPrimary);
            m_totalheight = RectangleHeight(m_monRectPrimary);
            m_finaloriginx = m_monRectPrimary.Left;
            m_iDualMonitorXPos = m_monRectPrimary.Left;
            m_finaloriginy = m_monRectPrimary.Top;
            m_leftAutoEdgeBottom = m_monRectPrimary.Bottom;
            m_rightAutoEdgeBottom = m_monRectPrimary.Bottom;
            m_leftAutoEdgeTop = m_monRectPrimary.Top;
            m_rightAutoEdgeTop = m_monRectPrimary.Top;
            m_totalwidthOpacity = m_totalwidth;
            m_totalwidthAutoEdge = m_totalwidth;
            m_totalheightAutoEdge = m_totalheight;

            // GetConnectedDisplayInfo returns true on every path, so execution continues to the
            // placement step.
            if (isSuccess == false)
            {
                return;
            }

            // Placement is recomputed only when more than one display was counted.
            Boolean bIsSecondaryMonitorConnected = IsSecondaryMonitorConnected();

            if (bIsSecondaryMonitorConnected == true)
            {
                eSecondryMonitorPlacement = FindExtendedMonitorPosition();
            }

            // Uses WPF SystemParameters, so the result is in device-independent units: at 150 %
            // scaling, a 60 px taskbar gives 40.
            m_nTaskbarHeight = (Int32)(SystemParameters.PrimaryScreenHeight - SystemParameters.WorkArea.Height);
        }

        /// <summary>
        /// To get screen taskbar height
        /// </summary>
        /// <param name="o_nBottom"></param>
        /// <param name="o_nTop"></param>
        /// <param name="o_nRight"></param>
        /// <param name="o_nLeft"></param>
        public static void GetPrimaryScreenTaskBarHeight(ref int o_nLeft, ref int o_nTop, ref int o_nRight, ref int o_nBottom)
        {
            // Each inset is the primary screen's Bounds minus its WorkingArea on that side, from
            // WinForms and in pixels. Left and top come out zero or negative; right and bottom
            // come out zero or positive. A 40 px taskbar at the bottom of 1920×1080 gives (0, 0,
            // 0, 40); the same taskbar at the top gives (0, −40, 0, 0).
            o_nLeft = 0;
            o_nTop = 0;
            o_nRight = 0;
            o_nBottom = 0;
            o_nLeft = Screen.PrimaryScreen.Bounds.Left - Screen.PrimaryScreen.WorkingArea.Left;
            o_nTop = Screen.PrimaryScreen.Bounds.Top - Screen.PrimaryScreen.WorkingArea.Top;
            o_nRight = Screen.PrimaryScreen.Bounds.Right - Screen.PrimaryScreen.WorkingArea.Right;
            o_nBottom = Screen.PrimaryScreen.Bounds.Bottom - Screen.PrimaryScreen.WorkingArea.Bottom;
        }

        /// <summary>
        /// To get screen taskbar height
        /// </summary>
        /// <param name="o_nBottom"></param>
        /// <param name="o_nTop"></param>
        /// <param name="o_nRight"></param>
        /// <param name="o_nLeft"></param>
        public static void GetExtendedScreenTaskBarHeight(ref int o_nLeft, ref int o_nTop, ref int o_nRight, ref int o_nBottom)
        {

            // Computes the same insets as GetPrimaryScreenTaskBarHeight, for a non-primary screen.
            // Each non-primary screen overwrites the outputs, so with several screens the last one
            // in Screen.AllScreens wins; with only the primary, all four stay 0.
            int nscreens = Screen.AllScreens.Count();
            o_nLeft = 0;
            o_nTop = 0;
            o_nRight = 0;
            o_nBottom = 0;
            for (int i = 0; i < nscreens; i++)
            {
                bool bPrimary = Screen.AllScreens[i].Primary;


                if (bPrimary == false)
                {
                    o_nLeft = Screen.AllScreens[i].Bounds.Left - Screen.AllScreens[i].WorkingArea.Left;
                    o_nTop = Screen.AllScreens[i].Bounds.Top - Screen.AllScreens[i].WorkingArea.Top;
                    o_nRight = Screen.AllScreens[i].Bounds.Right - Screen.AllScreens[i].WorkingArea.Right;
                    o_nBottom = Screen.AllScreens[i].Bounds.Bottom - Screen.AllScreens[i].WorkingArea.Bottom;
                }

            }

        }
        
        /// <summary>
        /// To get auto edge scale factor
        /// </summary>
        /// <returns></returns>
        public static double AutoEdgeScaleFactor()
        {
            // Estimates the primary display's scale. The physical width from DESKTOPHORZRES
            // divided by WPF's logical width gives an effective DPI (nLpiX), which is mapped to a
            // factor where 96 gives 1.0.
            double dScaleFactor = 0.0;
            int nLogicalResa = 0;
            int nphyresa = 0;
            int nLpiX = 0;
            using (var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                // GetHdc locks the Graphics until ReleaseHdc, so the DC is released before the
                // using block disposes the Graphics.
                IntPtr desktop = g.GetHdc();
                nLogicalResa = (int)SystemParameters.PrimaryScreenWidth;
                nphyresa = Win32API.GetDeviceCaps(desktop, Win32API.DeviceCaps.DESKTOPHORZRES);
                g.ReleaseHdc();
                // Integer DPI from the width ratio: a 2880-pixel desktop with a logical width of
                // 1920 gives 96 × 2880 / 1920 = 144.
                nLpiX = (int)(96f * nphyresa / nLogicalResa);
            }
            // Maps DPI to a scale factor: 144 gives ((144 − 96) × 25/24 + 100) / 100 = (50 + 100)
            // / 100 = 1.5, and 96 gives exactly 1.0.
            dScaleFactor = (((nLpiX - 96) * 25.0 / 24.0 + 100) / 100.0);
            
            return dScaleFactor;
        }

        /// <summary>
        /// To check whether secondary monitor is connected as extended monitor
        /// </summary>
        /// <returns></returns>
        private bool IsSecondaryMonitorConnected()
        {
            // True when the latest refresh counted more than one display; it doesn't check how the
            // displays are arranged.
            bool bIsSecondaryMonitorConnected = false;

            if (m_iDisplayCount > 1)
            {
                bIsSecondaryMonitorConnected = true;
            }
            else
            {
                bIsSecondaryMonitorConnected = false;
            }

            return bIsSecondaryMonitorConnected;
        }

        /// <summary>
        /// To find the extended monitor position
        /// </summary>
        /// <returns></returns>
        private T_E_MULTI_MONITOR_POSITION FindExtendedMonitorPosition()
        {
            // Classifies the secondary monitor relative to the primary after growing each by its
            // own screen insets. Tests run in the order left, left-bottom, left-top, bottom,
            // right-bottom, right, right-top, top, and the first match wins; if none matches, the
            // result is eSecondryMonitorIsNone. Many tests compare against the primary's width or
            // height rather than its Right or Bottom, and these coincide only when the primary
            // starts at (0,0).
            T_E_MULTI_MONITOR_POSITION eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsNone;

            Win32API.RECT rectPrimary       = m_monRectPrimary;
            Win32API.RECT rectSecondary     = m_monRectSecondry;

            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            // The primary insets are added to the primary rectangle and the extended screen's
            // insets to the secondary rectangle.
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);

            int nleft = 0;
            int ntop = 0;
            int nright = 0;
            int nbottom = 0;
            // The secondary is grown by the insets GetExtendedScreenTaskBarHeight reports, which
            // come from the last non-primary screen when there are several.
            GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

            rectPrimary.Left = rectPrimary.Left + nleftpadding;
            rectPrimary.Top = rectPrimary.Top + ntoppadding;
            rectPrimary.Right = rectPrimary.Right + nrightpadding;
            rectPrimary.Bottom = rectPrimary.Bottom + nbottompadding;

            rectSecondary.Left= rectSecondary.Left + nleft;
            rectSecondary.Top = rectSecondary.Top + ntop;
            rectSecondary.Right = rectSecondary.Right + nright;
            rectSecondary.Bottom = rectSecondary.Bottom + nbottom;

            // Left: the secondary ends at or before the primary's Left, plus one of several
            // vertical relations. The last alternative compares heights only, so a 1024-tall
            // secondary beside a 1080-tall primary at the origin satisfies it wherever it sits
            // vertically. The left-bottom and left-top tests are reached only when that
            // alternative fails.
            if ((rectSecondary.Left + RectangleWidth(rectSecondary) <= rectPrimary.Left)
                && ((rectSecondary.Top == rectPrimary.Top)
                    || ((rectSecondary.Top  < rectPrimary.Top) 
                        && (rectSecondary.Top + RectangleHeight(rectSecondary) < rectPrimary.Top + RectangleHeight(rectPrimary))
                        && (rectSecondary.Top + RectangleHeight(rectSecondary) > rectPrimary.Top))
                    || (rectSecondary.Top + RectangleHeight(rectSecondary) == RectangleHeight(rectPrimary))
                    || ((rectSecondary.Top > rectPrimary.Top) && (rectSecondary.Top < RectangleHeight(rectPrimary)))
                    || (RectangleHeight(rectSecondary) > rectPrimary.Top && RectangleHeight(rectSecondary) < RectangleHeight(rectPrimary))))
            {
                // Example: primary (0,0,1920,1080) and secondary (−1280,0,0,1024) give −1280 +
                // 1280 = 0 ≤ 0 with equal tops, so the result is Left.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft;
            }
            else if ((rectSecondary.Left + RectangleWidth(rectSecondary) <= rectPrimary.Left)
                && (rectSecondary.Top == rectPrimary.Top + RectangleHeight(rectPrimary)))
            {
                // Left-bottom: the secondary lies left of the primary, and its Top equals exactly
                // the primary's Top + height.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom;
            }
            else if ((rectSecondary.Left + RectangleWidth(rectSecondary) == rectPrimary.Left)
                && (rectSecondary.Top + RectangleHeight(rectSecondary) == rectPrimary.Top))
            {
                // Left-top: the secondary's right edge lies exactly at the primary's Left, and its
                // bottom exactly at the primary's Top.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop;
            }
            else if (((rectSecondary.Left > rectPrimary.Left) && (rectSecondary.Left < RectangleWidth(rectPrimary))
                || ((rectSecondary.Left < rectPrimary.Left)) && (rectSecondary.Left + RectangleWidth(rectSecondary) < RectangleWidth(rectPrimary))
                || ((rectSecondary.Left < rectPrimary.Left)) && (rectSecondary.Left + RectangleWidth(rectSecondary) > RectangleWidth(rectPrimary))
                || (rectSecondary.Left == rectPrimary.Left && rectSecondary.Left + RectangleWidth(rectSecondary) == rectPrimary.Left + RectangleWidth(rectPrimary)))
                && (rectSecondary.Top == RectangleHeight(rectPrimary)))
            {
                // Bottom: one of several horizontal overlaps, with the secondary's Top exactly
                // equal to the primary's height, e.g. (0,1080,1920,2160) below (0,0,1920,1080).
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom;
            }
            else if (rectSecondary.Left == RectangleWidth(rectPrimary) && rectSecondary.Top == RectangleHeight(rectPrimary))
            {
                // Right-bottom: the secondary's Left equals the primary's width and its Top equals
                // the primary's height, so the two touch only at the corner.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom;
            }
            else if ((rectSecondary.Left == RectangleWidth(rectPrimary))
                && ((rectSecondary.Top == rectPrimary.Top)
                    || (rectSecondary.Top + RectangleHeight(rectSecondary) == RectangleHeight(rectPrimary))
                    || ((rectSecondary.Top > rectPrimary.Top) && (rectSecondary.Top < RectangleHeight(rectPrimary)))
                    || ((rectSecondary.Top + RectangleHeight(rectSecondary) > rectPrimary.Top) && (rectSecondary.Top + RectangleHeight(rectSecondary) < RectangleHeight(rectPrimary)))
                    || ((rectSecondary.Top < rectPrimary.Top) && (rectSecondary.Top + RectangleHeight(rectSecondary) > RectangleHeight(rectPrimary)))))
            {
                // Right: the secondary's Left exactly equals the primary's width, plus a vertical
                // overlap; (1920,0,3200,1024) next to (0,0,1920,1080) matches through equal tops.
                // A one-pixel gap or overlap misses this test and every later one.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight;
            }
            else if ((rectSecondary.Left == RectangleWidth(rectPrimary))
                && (rectSecondary.Top + RectangleHeight(rectSecondary) == rectPrimary.Top))
            {
                // Right-top: the secondary's Left equals the primary's width, and its bottom
                // equals the primary's Top.
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop;
            }
            else if (((rectSecondary.Left > rectPrimary.Left) && (rectSecondary.Left < RectangleWidth(rectPrimary))
                || ((rectSecondary.Left < rectPrimary.Left)) && (rectSecondary.Left + RectangleWidth(rectSecondary) < RectangleWidth(rectPrimary))
                || ((rectSecondary.Left < rectPrimary.Left)) && (rectSecondary.Left + RectangleWidth(rectSecondary) > RectangleWidth(rectPrimary))
                || (rectSecondary.Left == rectPrimary.Left || rectSecondary.Left + RectangleWidth(rectSecondary) == RectangleWidth(rectPrimary)))
                && (rectSecondary.Top + RectangleHeight(rectSecondary) == rectPrimary.Top))
            {
                // Top: a horizontal overlap with the secondary's bottom exactly at the primary's
                // Top, e.g. (0,−1080,1920,0) above (0,0,1920,1080).
                eSecMonitorPosition = T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop;
            }

            return eSecMonitorPosition;
        }

        /// <summary>
        /// To get primary monitor
        /// </summary>
        /// <returns></returns>
        public Win32API.RECT GetPrimaryMonitorRect()
        {
            // Refreshes everything through GetConnectedDisplayInfoNew before returning the primary
            // rectangle. The display count, m_monRectSecondry and the sorted monitor list are
            // therefore current when callers go on to IsSecondaryMonitorConnected and
            // GetSecondaryMonitorRect.
            GetConnectedDisplayInfoNew();
            return m_monRectPrimary;
        }

        /// <summary>
        /// To get secondry monitor rect
        /// </summary>
        /// <returns></returns>
        public Win32API.RECT GetSecondaryMonitorRect()
        {
            // Returns the rectangle from the last refresh without refreshing; call
            // GetPrimaryMonitorRect first to get current values.
            return m_monRectSecondry;
        }

        /// <summary>
        /// To provide unique key for primary and secondry monitor
        /// </summary>
        /// <param name="i_strKeyIP"></param>
        /// <param name="i_ePos"></param>
        /// <returns></returns>
        public static string GetKeyForGivenDirection(string i_strKeyIP, DualControllerCommon.T_E_FRAME_DIRECTION i_ePos)
        {
            // The key is the address followed by a suffix for the direction, e.g. address A with
            // e_LEFT_TOP gives "A_LT". A direction outside the eight listed returns an empty
            // string and drops the address.
            string l_strKey = "";
            if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT)
            {
                l_strKey = i_strKeyIP + "_R";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM)
            {
                l_strKey = i_strKeyIP + "_RB";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM)
            {
                l_strKey = i_strKeyIP + "_B";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM)
            {
                l_strKey = i_strKeyIP + "_LB";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT)
            {
                l_strKey = i_strKeyIP + "_L";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP)
            {
                l_strKey = i_strKeyIP + "_LT";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP)
            {
                l_strKey = i_strKeyIP + "_T";
            }
            else if (i_ePos == DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP)
            {
                l_strKey = i_strKeyIP + "_RT";
            }
            return l_strKey;
        }

        public bool GetValueForGivenKeyFromDictionary(String i_KeyToSearch, ref String o_strIPAddress)
        {
            // On a miss, TryGetValue sets the out argument to null and replaces the empty string
            // assigned here, so callers receive null rather than an empty string when the key is
            // absent.
            bool l_bResult = false;
            o_strIPAddress = "";

            // The lookup takes no lock, unlike RemoveGivenKeyFromDictionary.
            if (m_DictionaryOfPCConfig.TryGetValue(i_KeyToSearch, out o_strIPAddress) == true)
            {
                string l_strData = string.Format("[GetValueForGivenKeyFromDictionary] Found ----> Key = {0}, Value {1}", i_KeyToSearch, o_strIPAddress);
                l_bResult = true;
            }
            else
            {
                l_bResult = false;
            }
            return l_bResult;
        }

        /// <summary>
        /// Removes one direction key while holding m_objDictionaryLock and logs whether it was
        /// found; removing an absent key only logs.
        /// </summary>
        public void RemoveGivenKeyFromDictionary(String i_Key)
        {
            string l_strIPAddress = "";
          
            m_objDictionaryLock.WaitOne();//aquires a lock until below functionality of removing key is completed

            // The TryGetValue check and the Remove both run inside the lock, so other code that
            // takes this mutex sees them as a single step.
            if (m_DictionaryOfPCConfig.TryGetValue(i_Key, out l_strIPAddress) == true)
            {
                string l_strData = string.Format("[RemoveGivenKeyFromDictionary] Found ----> Key = {0}", i_Key);
                npsLogger.Logger.Tracer_Log(l_strData);
                m_DictionaryOfPCConfig.Remove(i_Key);
            }
            else
            {
                npsLogger.Logger.Tracer_Log("[RemoveGivenKeyFromDictionary] Key not found...");
            }

            m_objDictionaryLock.ReleaseMutex();//release lock so that other threads can acces dictionary
            
        }

        public void ClearDirectionDictionary()
        {
            // Clears the dictionary without taking m_objDictionaryLock.
            m_DictionaryOfPCConfig.Clear();
        }
        public  bool  CheckForSubPCPresence(DualControllerCommon.T_E_FRAME_DIRECTION i_eSubPCPos, System.String i_strIP)
        {
            // Builds the direction key from i_strIP and looks up the target address. It then
            // checks that MainWindow's sub-PC list has an entry for that address with bIsState
            // equal to 1. The dictionary result alone doesn't decide, because the list check
            // overwrites it. On success the address is kept in m_IPToSwitch.
            Boolean bRes = false;
            
            System.String l_strKey = "";
            System.String l_strIPForMouseToSwitch = "";
            //if successful, IP address of subPC for given direction of mouse movement is returned
            l_strKey = GetKeyForGivenDirection(i_strIP, i_eSubPCPos);
            bRes = GetValueForGivenKeyFromDictionary(l_strKey, ref l_strIPForMouseToSwitch);
            List<SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION>  subPCInfoList = DualController.MainWindow.GetSubPCPCConfigurationList();
            SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION subPCInfo = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
            subPCInfo.Clear();
            subPCInfo = subPCInfoList.Find(x => x.strSubPCIPAddr.Equals(l_strIPForMouseToSwitch));
            // Both conditions are needed: an entry with that address, and a state of 1.
            if ((subPCInfo.strSubPCIPAddr != null) && subPCInfo.bIsState==1)
            {
                bRes = true;
            }
            else
            {
                bRes = false;
            }
            
            // m_IPToSwitch changes only on success.
            if(bRes == true)
            {
                m_IPToSwitch = l_strIPForMouseToSwitch;
            }
            return bRes;
        }
        /// <summary>
        /// Decides whether the pointer is on a left-edge strip from which control should leave. The
        /// strip is 2 px wide at a monitor's left edge, trimmed by 10 % at each end, and counts
        /// only where no other local monitor borders that edge. With one display only the primary's
        /// left strip counts; with two, the placement decides which parts of each monitor's left
        /// edge qualify. A hit also records in bIsSwitchedFromPrimaryScreen which monitor the point
        /// was judged on.
        /// </summary>
        private Boolean CheckLeftSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding=0;
            int ntoppadding=0;
            int nrightpadding=0;
            int nbottompadding=0;
            // The insets come from WinForms Screen and the rectangle from a fresh refresh. Each
            // side is shifted by its Bounds − WorkingArea inset, as in the sub-PC branch of
            // UpdateMouseXCordinate. The same preamble opens every Check*Switching method.
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();
            
            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;

            // Uses the display count that GetPrimaryMonitorRect just refreshed.
            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                // The placement is computed afresh here rather than read from
                // eSecondryMonitorPlacement.
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                // The secondary is grown by a non-primary screen's insets in the same way.
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;


                // Secondary on the left: the primary's left edge borders it over their shared
                // height, so only the stretch of that edge above or below the secondary can hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point)== true)//mouse moves within primary monitor boundary
                    {
                        // Aligned tops or aligned bottoms give no hit on the primary, whatever the
                        // secondary's height.
                        if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)//if both are aligned at top
                        {
                            bResult = false;
                        }
                        else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))//if both are aligned at bottom
                        {
                            bResult = false;
                        }
                        else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))//if second monitor top lies in b/w of primary monitor top and bottom
                        {
                            // Secondary starting lower: only points above its Top qualify, further
                            // limited to the primary's 10 % margins. A primary (0,0,1920,1080)
                            // with a secondary Top of 300 hits at X 0 or 1 and Y 109 to 299.
                            if (i_YPos < rectSecondryMonitor.Top)
                            {
                                Int32 l_nYPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                                //if mouse moved on primary screen left side boundary and  near primary screen top or secondary screen top, switch to extended monitor
                                if (i_XPos < 2 && i_YPos > l_nYPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_nYPos)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                }
                            }
                        }
                        else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))//if second monitor bottom lies in b/w of primary monitor top and bottom
                        {
                            if (i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor))
                            {
                                // Secondary ending higher: only points below its bottom qualify,
                                // again within the primary's 10 % margins.
                                Int32 l_nYPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                                //if mouse moved on primary screen left side boundary and bottom screen bottom or secondary screen bottom side. switch to extended monitor
                                if (i_XPos < 2 && i_YPos > l_nYPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_nYPos)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                }
                            }
                        }
                    }
                    else //if mouse  not in primmonitor boundary but in secndry bondary
                    {
                        // Any point outside the padded primary is judged against the secondary's
                        // left strip, with no separate containment test. The end margin here is 10
                        // % of the primary's height, not the secondary's.
                        Int32 l_nYPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        //check secondry monitor top
                       if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)//if both are aligned at top
                        {
                            // Tops aligned: Y is measured from 0, so for a secondary
                            // (−1280,0,0,1024) and a 1080-tall primary, a hit needs X below −1278
                            // and Y from 109 to 915.
                            if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > l_nYPos && i_YPos < RectangleHeight(rectSecondryMonitor) - l_nYPos)       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))//if both are aligned at bottom
                        {
                            Int32 l_YPos = 0;
                            // Both branches of the ternary reduce to i_YPos − Top, the point's
                            // distance below the secondary's top: Top −200 and Y −50 give 150
                            // either way.
                            l_YPos = i_YPos < 0 ? ((rectSecondryMonitor.Top * -1) - (i_YPos * -1)) : (i_YPos + (rectSecondryMonitor.Top * -1));
                            if (i_XPos < rectSecondryMonitor.Left + 2 && l_YPos > l_nYPos && l_YPos < RectangleHeight(rectSecondryMonitor) - l_nYPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))//if second monitor top lies in b/w of primary monitor top and bottom
                        { 
                            // Secondary starting lower than the primary: Y is converted to an
                            // offset from its Top before the margins are applied.
                            if (i_XPos < rectSecondryMonitor.Left + 2 && (i_YPos - rectSecondryMonitor.Top) > l_nYPos && (i_YPos - rectSecondryMonitor.Top) < RectangleHeight(rectSecondryMonitor) - l_nYPos)       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                         }
                        else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))//if second monitor bottom lies in b/w of primary monitor top and bottom
                        {
                             if (i_XPos < rectSecondryMonitor.Left + 2 && (i_YPos - rectSecondryMonitor.Top) > l_nYPos && (i_YPos - rectSecondryMonitor.Top) < RectangleHeight(rectSecondryMonitor) - l_nYPos)       //check secnd monitor
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = false;
                             }
                         }
                        else if ((rectSecondryMonitor.Top < rectPrimaryMonitor.Top) && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > RectangleHeight(rectPrimaryMonitor)))
                        {
                            // A secondary taller than the primary at both ends uses the same
                            // offset conversion.
                            Int32 l_YPos = 0;
                            l_YPos = i_YPos < 0 ? ((rectSecondryMonitor.Top * -1) - (i_YPos * -1)) : (i_YPos + (rectSecondryMonitor.Top * -1));
                            if (i_XPos < rectSecondryMonitor.Left + 2 && l_YPos > l_nYPos && l_YPos < RectangleHeight(rectSecondryMonitor) - l_nYPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                else  if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    // Secondary on the right: the primary's left edge is an outer edge, so its
                    // whole 2 px strip within the 10 % margins qualifies.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_nYPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                        if (i_XPos < 2 && i_YPos > l_nYPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_nYPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // On the secondary, only the part of its left edge that extends above or
                        // below the primary can hit, since the rest borders the primary. The X
                        // test accepts points at most Left + 2.
                        Int32 l_nYPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                        //check secondry monitor top
                        if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)//if both are aligned at top
                        {
                            // Tops aligned: only points below the primary's height qualify, and
                            // these exist only when the secondary is taller.
                            if (i_XPos <= rectSecondryMonitor.Left + 2 && i_YPos > RectangleHeight(rectPrimaryMonitor))       //check secnd monitor
                            {
                                 bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))//if both are aligned at bottom
                        {
                            // Bottoms aligned: only points above the primary's Top qualify.
                            if (i_XPos <= rectSecondryMonitor.Left + 2 && i_YPos < (rectPrimaryMonitor.Top) )
                            {
                                 bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))//if second monitor top lies in b/w of primary monitor top and bottom
                        {
                         
                                // Secondary starting lower: points from below the primary's bottom
                                // down to 10 % of the primary's height above the secondary's
                                // bottom.
                                if (i_XPos <= rectSecondryMonitor.Left + 2 && i_YPos > RectangleHeight(rectPrimaryMonitor) && i_YPos < (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_nYPos))       //check secnd monitor
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                         }
                        else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))//if second monitor bottom lies in b/w of primary monitor top and bottom
                        {
                           
                                // Secondary ending higher: points above the primary's Top that lie
                                // more than 10 % of the secondary's height below the secondary's
                                // Top.
                                Int32 nBottompadding = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);     
                                if (i_XPos <= rectSecondryMonitor.Left + 2 && i_YPos < (rectPrimaryMonitor.Top) && i_YPos > (rectSecondryMonitor.Top + nBottompadding))       //check secnd monitor
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                          }
                       else  if ((rectSecondryMonitor.Top < rectPrimaryMonitor.Top) && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > RectangleHeight(rectPrimaryMonitor)))
                        {
                            // Secondary taller at both ends: points between its top margin and its
                            // bottom margin; the top margin uses the primary's height and the
                            // bottom margin the secondary's.
                            Int32 nBottompadding = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);     
                            if (i_XPos <= rectSecondryMonitor.Left + 2 && i_YPos > (rectSecondryMonitor.Top + l_nYPos) && i_YPos < (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - nBottompadding))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                else  if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    // Secondary above: the primary's left edge qualifies. A top margin is kept
                    // only when the secondary starts right of the primary's Left; otherwise the
                    // strip reaches up to the primary's Top itself.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left)
                        {
                            if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > rectPrimaryMonitor.Top + l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > rectPrimaryMonitor.Top  && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                    }
                    else
                    {
                        // On the secondary the margin is 10 % of its own height. When it starts
                        // left of the primary, only points between Top + margin and −margin
                        // qualify; otherwise Y has no lower limit.
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left)
                        {
                            if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos <  ( -1 *l_YPos ))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else
                        {
                            if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > rectSecondryMonitor.Top + l_YPos )
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    // Secondary below: the primary's left strip from its top margin down to its
                    // full height, with no bottom margin.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // On the secondary its left strip counts from 10 % above its Top to 10 %
                        // above its bottom, using its own height.
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        
                        if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > rectSecondryMonitor.Top-l_YPos && i_YPos < rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }

                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    // Corner placements: the primary's left strip within 10 % margins, or the
                    // secondary's left strip within margins of its own height.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                        if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        
                        if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                {
                    // For a secondary at the left-top, its strip is limited to points between its
                    // top margin and −margin, as in the top placement.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos < (-l_YPos) && i_YPos > rectSecondryMonitor.Top + l_YPos) 
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                {
                    // A right-top secondary uses the same limits as the left-top one.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        
                        if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos < (-l_YPos) && i_YPos > rectSecondryMonitor.Top + l_YPos) 
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    // A right-bottom secondary's strip lies inside its own top and bottom margins.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos < rectPrimaryMonitor.Left + 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        
                        if (i_XPos < rectSecondryMonitor.Left + 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < rectSecondryMonitor.Top+(RectangleHeight(rectSecondryMonitor) - l_YPos)) 
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
            }
            else
            {
                // Single display: the primary's left strip with 10 % margins; for 1920×1080 at the
                // origin, X 0 or 1 and Y 109 to 971.
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                if (i_XPos < 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }
            
            return bResult;
        }

        /// <summary>
        /// Mirror of CheckLeftSwitching for right edges: a 2 px strip at a monitor's right edge,
        /// trimmed by 10 % at each end. Placement limits it to the parts of the primary's and
        /// secondary's right edges that don't border the other monitor. Several primary tests use
        /// RectangleWidth instead of Right; the two coincide when the primary starts at X 0.
        /// </summary>
        private Boolean CheckRightSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            // Same padding preamble as CheckLeftSwitching.
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;

        
            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)//if secondary monitor position os left, control from right side of the primary monitor to the extended monitor
                {


                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        // The primary's right edge is an outer edge here: X of 1919 or more for
                        // width 1920, with Y inside the 10 % margins.
                        if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // On the secondary, only its right edge (which meets the primary's Left)
                        // can qualify, and only where it extends above or below the primary. X >
                        // primary.Left − 2 accepts the secondary's last column and anything
                        // further right.
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);    
                        //if secondry  monitor top aligns prim monitor top
                        if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)
                        {
                            //if mouse moves in second  monitorl
                            if (i_XPos > rectPrimaryMonitor.Left -2 && i_YPos > RectangleHeight(rectPrimaryMonitor) && i_YPos <  (RectangleHeight(rectSecondryMonitor) - l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))
                        {
                            //if mouse moves in second  monitor
                            if (i_XPos > rectPrimaryMonitor.Left - 2 && i_YPos < (rectPrimaryMonitor.Top) && i_YPos > (rectSecondryMonitor.Top + l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))
                        {
                            //if mouse moves in second  monitor
                            if (i_XPos > rectPrimaryMonitor.Left - 2 && i_YPos > RectangleHeight(rectPrimaryMonitor) && i_YPos < (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))
                        {
                            if (i_XPos > rectPrimaryMonitor.Left - 2 && i_YPos < (rectPrimaryMonitor.Top) && i_YPos > (rectSecondryMonitor.Top + l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if ((rectSecondryMonitor.Top < rectPrimaryMonitor.Top)&& (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > RectangleHeight(rectPrimaryMonitor)))
                        {
                            // Secondary taller at both ends: either the stretch below the primary
                            // or the stretch above it qualifies.
                            if (i_XPos > rectPrimaryMonitor.Left - 2 && i_YPos > RectangleHeight(rectPrimaryMonitor) && i_YPos < (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                            else if (i_XPos > rectPrimaryMonitor.Left - 2 && i_YPos < rectPrimaryMonitor.Top && i_YPos > (rectSecondryMonitor.Top + l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                       
                        
                    }

                }
                    // This starts a new if rather than an else-if. Because the placement holds one
                    // value, at most one of these blocks does anything either way.
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                        // Secondary on the right: on the primary, only the stretch of its right
                        // edge beyond the secondary's vertical extent can hit.
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        //if secondry  monitor top aligns prim monitor top
                        if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)
                        {
                            // Aligned tops or bottoms give no hit from the primary.
                            bResult = false;
                        }
                        else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))
                        {
                            bResult = false;
                        }
                        else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))
                        {
                            // Secondary starting lower: Y runs from the primary's top margin to
                            // the secondary's Top plus that margin; with Top 300 on a 1080-tall
                            // primary, that is Y 109 to 407.
                            if (i_XPos > rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < (rectSecondryMonitor.Top + l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))
                        {
                            // Secondary ending higher: Y runs from 10 % below the secondary's
                            // bottom to the primary's lower margin.
                            if (i_XPos > rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) + l_YPos) && i_YPos < (RectangleHeight(rectPrimaryMonitor) - l_YPos))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }

                        }
                    }
                    else
                        {
                         // The secondary's right edge is an outer edge, so its strip qualifies
                         // inside margins of 10 % of its height, offset by its Top.
                         Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);    
                            //if secondry  monitor top aligns prim monitor top
                            if (rectSecondryMonitor.Top == rectPrimaryMonitor.Top)
                            {
                                //if mouse moves in second  monitorl
                                if (i_XPos > rectSecondryMonitor.Left+ RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < (rectSecondryMonitor.Top+(RectangleHeight(rectSecondryMonitor) - l_YPos)))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) == RectangleHeight(rectPrimaryMonitor))
                            {
                                //if mouse moves in second  monitor
                                if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top && rectSecondryMonitor.Top < RectangleHeight(rectPrimaryMonitor))
                            {
                                //if mouse moves in second  monitor
                                if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < (rectSecondryMonitor.Top + (RectangleHeight(rectSecondryMonitor) - l_YPos)) )
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) > rectPrimaryMonitor.Top && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)) < RectangleHeight(rectPrimaryMonitor))
                            {
                                if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < (rectSecondryMonitor.Top + (RectangleHeight(rectSecondryMonitor) - l_YPos)))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if ((rectSecondryMonitor.Top < rectPrimaryMonitor.Top) && (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > RectangleHeight(rectPrimaryMonitor)))
                            {
                                if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < rectSecondryMonitor.Top + (RectangleHeight(rectSecondryMonitor) - l_YPos))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }

                            }

                        }
                    }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    // Secondary above: the primary's right strip, with a top margin only when the
                    // secondary ends left of the primary's width.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                        {
                            if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > rectPrimaryMonitor.Top + l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > rectPrimaryMonitor.Top && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                    }
                    else
                    {
                        // On the secondary: its right strip below its top margin. When the
                        // secondary reaches past the primary's width, Y must also stay above
                        // −margin.
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);       
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                        {
                            if (i_XPos >(rectSecondryMonitor.Left +RectangleWidth(rectSecondryMonitor)) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos)       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else
                        {
                            if (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor)) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < -l_YPos )   
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                     }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    // Secondary below: the primary's right strip, without a bottom margin when the
                    // secondary reaches at least to the primary's width.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                        {
                            if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > rectPrimaryMonitor.Top + l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > rectPrimaryMonitor.Top + l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                    }
                    else
                    {
                        // On the secondary: its right strip, with a top margin only when it
                        // reaches past the primary's width.
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);    
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > RectangleWidth(rectPrimaryMonitor))
                        {
                            if (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor)) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)      
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else
                        {
                            if (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor)) - 2 && i_YPos > rectSecondryMonitor.Top && i_YPos < rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)      
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                      }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                {
                    // Corner placements: the primary's right strip within 10 % margins, or a strip
                    // on the secondary.
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                        if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);  
                        // Secondary at the left-top: X above −2 picks out its last column when its
                        // right edge lies at X 0, for Y more than 10 % below its Top.
                        if (i_XPos > -2 && i_YPos > rectSecondryMonitor.Top + l_YPos)      
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        } 
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);    
                        // Secondary at the left-bottom: the same column, limited to points above
                        // its bottom margin.
                        if (i_XPos > -2 && i_YPos < rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)       
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);    
                        // Secondary at the right-top: its right strip between its top margin and
                        // −margin.
                        if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos < -l_YPos && i_YPos > rectSecondryMonitor.Top + l_YPos)      
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);   
                        if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);   
                        
                        // Secondary at the right-bottom: its right strip inside its own margins.
                        if (i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2 && i_YPos > rectSecondryMonitor.Top + l_YPos && i_YPos < rectSecondryMonitor.Top + (RectangleHeight(rectSecondryMonitor) - l_YPos))      
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
            }
            else
            {
                // Single display: the primary's right strip; for 1920×1080, X of 1919 or more and
                // Y from 109 to 971.
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                if (i_XPos > RectangleWidth(rectPrimaryMonitor) - 2 && i_YPos > l_YPos && i_YPos < RectangleHeight(rectPrimaryMonitor) - l_YPos)
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            return bResult;

        }

        /// <summary>
        /// Same scheme for bottom edges: a 2 px strip above a monitor's bottom, trimmed by 10 % of
        /// its width at each end. Placement limits it to stretches that no other local monitor
        /// borders. Here the margin variable l_XPos is a horizontal distance.
        /// </summary>
        private Boolean CheckBottomSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft=0;
                int ntop=0;
                int nright=0;
                int nbottom=0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;

                // The default margin is 10 % of the secondary's width; each primary branch
                // replaces it with 10 % of the primary's width before testing.
                Int32 l_XPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);         
                            // Secondary on the left reaching at least to the primary's bottom:
                            // only the right-hand end is trimmed, so X runs from the primary's
                            // left edge up to width − margin.
                            if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) >= RectangleHeight(rectPrimaryMonitor))
                            {
                                if (i_XPos < (RectangleWidth(rectPrimaryMonitor) - l_XPos)  && i_YPos > (RectangleHeight(rectPrimaryMonitor) - 2))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                }
                            }
                            else
                            {
                                // Secondary ending higher: both ends are trimmed.
                                if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                    string tmpmessage = string.Format("[CheckBottomSwitching] --> 2");
                                    npsLogger.Logger.Tracer_Log(tmpmessage);
                                }
                            }
                        }
                        else
                        {
                            // On the secondary, when its bottom is at or above the primary's: its
                            // bottom strip from its left margin, with no right-hand limit.
                            // Otherwise the strip must also stop at −margin.
                            if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) <= RectangleHeight(rectPrimaryMonitor))
                            {
                                if (i_XPos > rectSecondryMonitor.Left + l_XPos && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else
                            {
                                if (i_XPos < -l_XPos && i_XPos > rectSecondryMonitor.Left + l_XPos && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2))
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                        }
                    }
                    // A new if rather than an else-if; only the block matching the single
                    // placement value acts.
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);         
                            // Secondary on the right ending above the primary's bottom: both ends
                            // are trimmed; otherwise only the left end is.
                            if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) < RectangleHeight(rectPrimaryMonitor))
                            {
                                if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                }
                            }
                            else
                            {
                                if (i_XPos > l_XPos  && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = true;
                                }
                            }
                        }
                        else
                        {
                            // On the secondary: both ends are trimmed when it reaches below the
                            // primary; otherwise only its right end is.
                            if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor)> RectangleHeight(rectPrimaryMonitor))
                            {
                                if (i_XPos > rectSecondryMonitor.Left + l_XPos && i_XPos< rectSecondryMonitor.Left+RectangleWidth(rectSecondryMonitor)-l_XPos &&i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else
                            {
                                if (i_XPos < rectSecondryMonitor.Left +RectangleWidth(rectSecondryMonitor)-l_XPos && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                        }

                    }
                    // Secondary above: the primary's bottom edge is an outer edge, so its strip
                    // with both ends trimmed qualifies.
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);    
                            if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else 
                        {
                            // On a secondary above, only the stretches of its bottom edge not over
                            // the primary qualify: left of the primary's Left, right of its width,
                            // or both when it overhangs on both sides. Y must exceed the primary's
                            // Top − 2.
                            if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) <= RectangleWidth(rectPrimaryMonitor))
                            {
                                if (i_XPos > rectSecondryMonitor.Left + l_XPos && i_XPos < rectPrimaryMonitor.Left && i_YPos > rectPrimaryMonitor.Top -2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if (rectSecondryMonitor.Left >= rectPrimaryMonitor.Left )
                            {
                                if (i_XPos > (RectangleWidth(rectPrimaryMonitor)) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos && i_YPos > rectPrimaryMonitor.Top - 2)
                                {
                                    bResult = true;
                                    bIsSwitchedFromPrimaryScreen = false;
                                }
                            }
                            else if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > RectangleWidth(rectPrimaryMonitor))
                            {
                                if ((i_XPos > rectSecondryMonitor.Left + l_XPos && i_XPos < (rectPrimaryMonitor.Left)) ||
                                    (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor)) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos))
                                {
                                    if (i_YPos > rectPrimaryMonitor.Top - 2)
                                    {
                                        bResult = true;
                                        bIsSwitchedFromPrimaryScreen = false;
                                    }
                                }
                            }
                        }
                        
                    }
                     // Secondary below: only the stretch of the primary's bottom edge not above
                     // the secondary can hit, on whichever side the secondary leaves uncovered. If
                     // the secondary spans the full width, neither test applies.
                     if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                    {
                         if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                         {
                             // left border in primary screen
                             l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                             if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                             {
                                 //right border of secondary screen
                                 if (i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_XPos > rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                                 {
                                     bResult = true;
                                     bIsSwitchedFromPrimaryScreen = true;
                                 }
                             }
                             else if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left)
                             {
                                 if (i_XPos > l_XPos && i_XPos < rectSecondryMonitor.Left && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                                 {
                                     bResult = true;
                                     bIsSwitchedFromPrimaryScreen = true;
                                 }
                             }
                         }
                         else
                         {
                             // The secondary's bottom edge is an outer edge: its strip, trimmed at
                             // each end by 10 % of its own width.
                             if (i_XPos > rectSecondryMonitor.Left + l_XPos && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = false;
                             }
                         }
                    }
                     // Left-top and left-bottom: the primary's bottom strip trimmed at both ends,
                     // or part of the secondary's bottom strip.
                     if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                     {
                         if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                         {
                             l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                             if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = true;
                             }
                         }
                         else
                         {
                             // On a left-top secondary, the strip runs from its left margin to one
                             // margin short of the primary's Left.
                             if (i_XPos > rectSecondryMonitor.Left + l_XPos && i_XPos < rectPrimaryMonitor.Left - l_XPos && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = false;
                             }
                         }
                     }
                     else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                     {
                         if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                         {
                             l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                             if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = true;
                             }
                         }
                         else
                         {
                             // A left-bottom secondary uses the same stretch, from its left margin
                             // to one margin short of the primary's Left.
                             if (i_XPos > (rectSecondryMonitor.Left + l_XPos) && i_XPos < (rectPrimaryMonitor.Left - l_XPos) && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = false;
                             }
                         }
                    }
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_XPos = (int)(RectangleWidth(rectPrimaryMonitor)*0.1);       
                            if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            // On a right-top secondary: its own bottom strip, trimmed at both
                            // ends.
                            if (i_XPos >(rectSecondryMonitor.Left + l_XPos) && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                    if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_XPos = (int)(RectangleWidth(rectPrimaryMonitor)*0.1);       
                            if (i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos && i_YPos > RectangleHeight(rectPrimaryMonitor) - 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos >(rectSecondryMonitor.Left + l_XPos) && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }

            }
            else
            {
                // Single display: the bottom strip trimmed by 10 % of the width; for 1920×1080, Y
                // of 1079 or more and X from 193 to 1727.
                Int32 l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                if (i_YPos > RectangleHeight(rectPrimaryMonitor) - 2 && i_XPos > l_XPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_XPos)
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Same scheme for top edges: a 2 px strip below a monitor's Top, trimmed at each end and
        /// limited by placement. The margin variable is named l_YPos but holds 10 % of a width.
        /// </summary>
        private Boolean CheckTopSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;
                // The default margin comes from the secondary's width; each primary branch
                // replaces it with 10 % of the primary's width.
                Int32 l_YPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);

                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);        
                        // Secondary on the left starting lower: the primary's top strip trimmed at
                        // both ends; otherwise only the right end is trimmed.
                        if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top)
                        {
                            if (i_XPos > (l_YPos) && i_XPos <(RectangleWidth(rectPrimaryMonitor) - l_YPos)
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else if (i_XPos < (RectangleWidth(rectPrimaryMonitor) - l_YPos) && i_YPos < rectPrimaryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // On the secondary: from its left margin rightward when it starts at or
                        // below the primary's Top; trimmed at both ends when it starts higher.
                        if (rectSecondryMonitor.Top >= rectPrimaryMonitor.Top)
                        {
                            if (i_XPos > (rectSecondryMonitor.Left + l_YPos) && i_YPos < rectSecondryMonitor.Top + 2)       
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (i_XPos > (rectSecondryMonitor.Left + l_YPos) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor)- l_YPos && i_YPos < rectSecondryMonitor.Top + 2)       
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // A new if rather than an else-if; only one placement block acts.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);   
                        // Mirror for a secondary on the right: trimmed at both ends when it starts
                        // lower, otherwise only on the left.
                        if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top)
                        {
                            if (i_XPos > l_YPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_YPos
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else if (i_XPos > l_YPos && i_YPos < rectPrimaryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // On the secondary: only its right end is trimmed when it starts at or
                        // below the primary's Top; both ends otherwise.
                        if (rectSecondryMonitor.Top >= rectPrimaryMonitor.Top)
                        {
                            if (i_XPos <(rectSecondryMonitor.Left+ RectangleWidth(rectSecondryMonitor)) - l_YPos && i_YPos < rectSecondryMonitor.Top + 2)      
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (i_XPos > (rectSecondryMonitor.Left + l_YPos) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos && i_YPos < rectSecondryMonitor.Top + 2)      
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                else if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        // Secondary above covering the primary's whole width (same Left and
                        // reaching its width, or starting further left and reaching it): no top
                        // hit on the primary.
                        if ((rectSecondryMonitor.Left == rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) >= RectangleWidth(rectPrimaryMonitor)) ||
                            (rectSecondryMonitor.Left <= rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) == RectangleWidth(rectPrimaryMonitor))
                            || (rectSecondryMonitor.Left <= rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) >= RectangleWidth(rectPrimaryMonitor)))
                        {
                            bResult = false;
                        }
                        else if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left)
                        {
                            // Secondary starting right of the primary's Left: the uncovered
                            // stretch from the left margin to the secondary's Left.
                            if (i_XPos > l_YPos && i_XPos < (rectSecondryMonitor.Left)
                                                && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                       
                        else if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                        {
                            // Secondary ending short of the primary's width: the uncovered stretch
                            // from its right edge to the right margin.
                            if (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor)) && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_YPos
                                                && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                    }
                    else
                    {
                        // The secondary's top edge is an outer edge: its strip, trimmed at both
                        // ends.
                        if (i_XPos > (rectSecondryMonitor.Left + l_YPos) && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                            && i_YPos < rectSecondryMonitor.Top + 2)       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary below: the primary's top edge is an outer edge and qualifies with both
                // ends trimmed. On the secondary, only the stretches of its top edge not under the
                // primary qualify, chosen by how it overhangs.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        if (i_XPos > l_YPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_YPos
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else if(rectSecondryMonitor.Left < rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                    {
                        // Overhang on the left only: from the secondary's left margin to the
                        // primary's Left.
                        if (i_XPos > rectSecondryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left
                            && i_YPos < rectSecondryMonitor.Top + 2)       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                    else if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > RectangleWidth(rectPrimaryMonitor))
                    {
                        // Overhang on the right: from the primary's right edge to the secondary's
                        // right margin.
                        if (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor)) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos
                            && i_YPos < rectSecondryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                        
                    }
                    else if (rectSecondryMonitor.Left == rectPrimaryMonitor.Left)
                    {
                        // Same Left: only a right overhang remains.
                        if (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor)) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos
                            && i_YPos < rectSecondryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                       
                    }
                    else if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) == rectPrimaryMonitor.Left)
                    {
                        // Secondary ending exactly at the primary's Left: its whole top edge after
                        // the left margin, up to that point.
                        if (i_XPos > rectSecondryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left
                          && i_YPos < rectSecondryMonitor.Top + 2)
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                    else if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > RectangleWidth(rectPrimaryMonitor))
                    {
                        // Overhang on both sides: either stretch qualifies.
                        if (i_XPos > rectSecondryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left )
                        {
                            if (i_YPos < rectSecondryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                        else if (i_XPos > (rectPrimaryMonitor.Left+ RectangleWidth(rectPrimaryMonitor)) && i_XPos < rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                        {
                            if (i_YPos < rectSecondryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }

                    }
                }
                  // Corner placements: the primary's and the secondary's top strips, each trimmed
                  // at both ends by 10 % of the relevant width; these primary tests are offset by
                  // Left.
                  if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                    {
                         if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                         {
                             l_YPos =(int)(RectangleWidth(rectPrimaryMonitor)*0.1);       
                             if (i_XPos > l_YPos + rectPrimaryMonitor.Left && i_XPos < rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_YPos
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = true;
                             }
                         }
                         else
                         {
                             if (i_XPos > (rectSecondryMonitor.Left + l_YPos)  && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                             && i_YPos < rectSecondryMonitor.Top + 2)       
                             {
                                 bResult = true;
                                 bIsSwitchedFromPrimaryScreen = false;
                             }
                         }
                    }
                   if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                   {
                       if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                       {
                           l_YPos = (int)(RectangleWidth(rectPrimaryMonitor)*0.1);      
                           if (i_XPos > rectPrimaryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left +RectangleWidth(rectPrimaryMonitor) - l_YPos
                          && i_YPos < rectPrimaryMonitor.Top + 2)
                           {
                               bResult = true;
                               bIsSwitchedFromPrimaryScreen = true;
                           }
                       }
                       else
                       {
                           if (i_XPos > (rectSecondryMonitor.Left + l_YPos)  && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                           && i_YPos < rectSecondryMonitor.Top + 2)       //check secnd monitor
                           {
                               bResult = true;
                               bIsSwitchedFromPrimaryScreen = false;
                           }
                       }
                   }
                   if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                            if (i_XPos > rectPrimaryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_YPos
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos>(rectSecondryMonitor.Left + l_YPos) && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                            && i_YPos < rectSecondryMonitor.Top + 2)       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                   if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                    {
                        if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                        {
                            l_YPos = (int)(RectangleWidth(rectPrimaryMonitor)*0.1);       
                            if (i_XPos > rectPrimaryMonitor.Left + l_YPos && i_XPos < rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_YPos
                            && i_YPos < rectPrimaryMonitor.Top + 2)
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else
                        {
                            if (i_XPos >(rectSecondryMonitor.Left + l_YPos) && i_XPos < (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_YPos)
                            && i_YPos < rectSecondryMonitor.Top + 2)       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }

            }
            else
            {
                // Single display: X from 193 to 1727 and Y below 2 for 1920×1080.
                Int32 l_YPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                if (i_XPos > l_YPos && i_XPos < RectangleWidth(rectPrimaryMonitor) - l_YPos && i_YPos < 2)
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            return bResult;

        }
        /// <summary>
        /// Tests the left-top corner zone, an L-shape made of the top strip within 10 % of the
        /// width from Left and the left strip within 10 % of the height from Top. Placement decides
        /// whether the primary's corner, the secondary's corner or both can hit, excluding a corner
        /// the other monitor touches.
        /// </summary>
        private Boolean CheckLeftTopSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;

                // The default margins come from the secondary; primary branches replace both with
                // 10 % of the primary's width and height.
                Int32 l_XPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);        
                Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);       
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);   
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                        // Secondary on the left: the primary's corner counts only if the secondary
                        // starts lower. For 1920×1080 at the origin the zone is X below 192 with Y
                        // 0 or 1, or X 0 or 1 with Y below 108.
                        if (rectSecondryMonitor.Top > rectPrimaryMonitor.Top &&
                            (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                            ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // The secondary's own left-top corner, with its own margins.
                        if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary on the right: the primary's corner always counts; the secondary's
                // counts only when it starts higher than the primary.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);   
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                        if (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                            ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (rectSecondryMonitor.Top < rectPrimaryMonitor.Top &&
                        (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                        ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }

                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        // Secondary above covering the primary's width: no hit, although the flag
                        // is still set to true.
                        if ( (rectSecondryMonitor.Left == rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) >= RectangleWidth(rectPrimaryMonitor)) ||
                            (rectSecondryMonitor.Left <= rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) == RectangleWidth(rectPrimaryMonitor))
                            || (rectSecondryMonitor.Left <= rectPrimaryMonitor.Left && rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) >= RectangleWidth(rectPrimaryMonitor)))
                        {
                            bResult = false;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                        else if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left)
                        {
                            // Secondary starting right of the primary's Left: the primary's corner
                            // is uncovered and counts.
                            if ((((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                            ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos)))
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = true;
                            }
                        }
                        else if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < RectangleWidth(rectPrimaryMonitor))
                        {
                        }

                    }
                    else
                    {
                        // For a secondary above, its own corner counts.
                        if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary below: the primary's corner always counts; the secondary's counts only
                // when it starts left of the primary.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                           ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else //mouse in second monitor
                    {
                        if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left)
                        {
                            if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                        }
                    }
                }
                // Left-top secondary: the primary branch only sets margins and tests nothing, so
                // only the secondary's corner can hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    }
                    else
                    {
                        if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                                ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }

                    }
                }
                // Left-bottom, and right-top in the next block: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor)*0.1);       
                       l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                                ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                                ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }

                    }
                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                                ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (((i_XPos < (rectSecondryMonitor.Left + l_XPos)) && i_YPos < rectSecondryMonitor.Top + 2) ||
                                ((i_XPos < rectSecondryMonitor.Left + 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Right-bottom: only the primary's corner is tested; points elsewhere give no hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                        if (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos < rectPrimaryMonitor.Top + 2) ||
                                ((i_XPos < rectPrimaryMonitor.Left + 2) && i_YPos < rectPrimaryMonitor.Top + l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                }

            }
            else
            {
                // Single display: the L-shaped corner zone of the primary at the origin.
                Int32 l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);        
                if ((i_XPos < l_XPos && i_YPos < 2)
                    || ((i_XPos < 2 && i_YPos < l_YPos)))
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            return bResult;
        }
        /// <summary>
        /// Tests the left-bottom corner L-shape: the bottom strip within 10 % of the width from
        /// Left, plus the left strip within 10 % of the height from the bottom. Placement decides
        /// which monitor's corner may count.
        /// </summary>
        private Boolean CheckLeftBottomSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;

                // The defaults come from the secondary and are replaced in each primary branch.
                Int32 l_XPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);       
                Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);       
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);   
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);  
                        // Secondary on the left: the primary's corner counts only when the
                        // secondary ends above the primary's bottom. For 1920×1080 the zone is X
                        // below 192 with Y of 1079 or more, or X 0 or 1 with Y of 973 or more.
                        if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) < RectangleHeight(rectPrimaryMonitor) &&
                            (((i_XPos < (rectPrimaryMonitor.Left + l_XPos)) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            ((i_XPos < (rectPrimaryMonitor.Left + 2)) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos))))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // The secondary's own left-bottom corner.
                        if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary on the right: the primary's corner always counts. The secondary's
                // counts only when its bottom lies below the primary's Left + height, which is the
                // primary's bottom when Left and Top are equal.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                        if ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > rectPrimaryMonitor.Left + RectangleHeight(rectPrimaryMonitor))
                        {
                            if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                               (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }

                    }
                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                        // && binds tighter than ||, so this reads (X near Left and Y at the
                        // bottom) or (X at Left and Y near the bottom), the same L-shape as the
                        // other branches.
                        if (i_XPos < l_XPos + rectPrimaryMonitor.Left && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2) ||
                            (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }

                    }
                    else
                    {
                        // Secondary above: its corner counts only when it starts left of the
                        // primary.
                        if (rectSecondryMonitor.Left < rectPrimaryMonitor.Left)
                        {
                            if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                                (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        // Secondary below: the primary's corner counts only when the secondary
                        // starts to its right; the secondary's corner always counts.
                        if (rectSecondryMonitor.Left > rectPrimaryMonitor.Left &&
                            ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos))))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                                (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }

                // Left-top: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Left-bottom: the primary branch sets margins without a test, so only the
                // secondary's corner can hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    }
                    else
                    {
                        if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }

                // Right-top: only the primary's corner, with the placement test and the
                // containment test joined in one condition.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop && PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                {
                    l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                    l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    if ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                        (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                    {
                        bResult = true;
                        bIsSwitchedFromPrimaryScreen = true;
                    }
                }
                // Right-bottom: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos < (rectSecondryMonitor.Left + l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos < (rectSecondryMonitor.Left + 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }

            }
            else
            {
                // Single display: the primary's left-bottom L-shape.
                Int32 l_XPos =(int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                if ((i_XPos < (rectPrimaryMonitor.Left + l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2) ||
                    (i_XPos < (rectPrimaryMonitor.Left + 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos))))
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Tests the right-top corner L-shape: the top strip within 10 % of the width from Right,
        /// plus the right strip within 10 % of the height from Top. The primary's zone compares Y
        /// with the raw values 2 and the margin, not with offsets from Top.
        /// </summary>
        private Boolean CheckRightTopSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;

                // The defaults come from the secondary and are replaced in each primary branch.
                Int32 l_XPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);        
                Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);       
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1); 
                        // Secondary on the left: the primary's corner always counts. For 1920×1080
                        // the zone is X above 1728 with Y below 2, or X above 1918 with Y below
                        // 108.
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos ) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        // The secondary's corner counts only when it starts higher than the
                        // primary.
                        if (rectSecondryMonitor.Top < rectPrimaryMonitor.Top)
                        {
                            if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                                (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }

                    }
                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1); 
                        // Secondary on the right: the primary's corner counts only when the
                        // secondary starts lower; the secondary's corner always counts.
                        if (rectSecondryMonitor.Top >rectPrimaryMonitor.Top &&
                            ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }

                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);  
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1); 
                        // Secondary above: the primary's corner counts only when the secondary
                        // ends left of the primary's right edge; the secondary's corner always
                        // counts.
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor)) &&
                            ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary below: the primary's corner always counts; the secondary's counts only
                // when it reaches past the primary's right edge.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor))
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                    else
                    {
                        // Otherwise an explicit miss that also clears the flag.
                        bResult = false;
                        bIsSwitchedFromPrimaryScreen = false;
                    }
                }
                // Left-top: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1); 
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1); 
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Left-bottom: the primary's corner; points outside the primary are an explicit
                // miss that clears the flag.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);    
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        bResult = false;
                        bIsSwitchedFromPrimaryScreen = false;
                    }
                }
                // Right-top: the primary branch sets margins without a test, so only the
                // secondary's corner can hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Right-bottom: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos < rectSecondryMonitor.Top + 2) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos < rectSecondryMonitor.Top + l_YPos))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }

            }
            else
            {
                // Single display: the primary's right-top L-shape.
                Int32 l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);        
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);       
                if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos < 2) ||
                    (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos < l_YPos))
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }

            }

            return bResult;
        }
        /// <summary>
        /// Tests the right-bottom corner L-shape: the bottom strip within 10 % of the width from
        /// Right, plus the right strip within 10 % of the height from the bottom, for whichever
        /// monitor's corner the placement leaves free.
        /// </summary>
        private Boolean CheckRightBottomSwitching(Int32 i_XPos, Int32 i_YPos)
        {
            Boolean bResult = false;
            Win32API.Win32Point point;
            point.X = i_XPos;
            point.Y = i_YPos;
            int nleftpadding = 0;
            int ntoppadding = 0;
            int nrightpadding = 0;
            int nbottompadding = 0;
            GetPrimaryScreenTaskBarHeight(ref nleftpadding, ref ntoppadding, ref nrightpadding, ref nbottompadding);
            Win32API.RECT rectPrimaryMonitor = GetPrimaryMonitorRect();

            rectPrimaryMonitor.Left = rectPrimaryMonitor.Left + nleftpadding;
            rectPrimaryMonitor.Top = rectPrimaryMonitor.Top + ntoppadding;
            rectPrimaryMonitor.Right = rectPrimaryMonitor.Right + nrightpadding;
            rectPrimaryMonitor.Bottom = rectPrimaryMonitor.Bottom + nbottompadding;



            var l_bExtendedMonitor = IsSecondaryMonitorConnected();

            if (l_bExtendedMonitor == true)
            {
                T_E_MULTI_MONITOR_POSITION l_eSecondryMonitorPosition = FindExtendedMonitorPosition();

                Win32API.RECT rectSecondryMonitor = GetSecondaryMonitorRect();

                int nleft = 0;
                int ntop = 0;
                int nright = 0;
                int nbottom = 0;
                GetExtendedScreenTaskBarHeight(ref nleft, ref ntop, ref nright, ref nbottom);

                rectSecondryMonitor.Left = rectSecondryMonitor.Left + nleft;
                rectSecondryMonitor.Top = rectSecondryMonitor.Top + ntop;
                rectSecondryMonitor.Right = rectSecondryMonitor.Right + nright;
                rectSecondryMonitor.Bottom = rectSecondryMonitor.Bottom + nbottom;

                // The defaults come from the secondary and are replaced in each primary branch.
                Int32 l_XPos = (int)(RectangleWidth(rectSecondryMonitor) * 0.1);       
                Int32 l_YPos = (int)(RectangleHeight(rectSecondryMonitor) * 0.1);       
                // Secondary on the left: the primary's corner always counts; the secondary's
                // counts when it reaches below the primary's bottom.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeft)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                        // For 1920×1080 the zone is X above 1728 with Y above 1078, or X above
                        // 1918 with Y above 972.
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor)))
                        {
                            if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                                (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                // Secondary on the right: the primary's corner counts only when the secondary ends
                // above the primary's bottom; the secondary's always counts.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRight)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) < (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor))) &&
                            ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos))))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Secondary above: the primary's corner always counts; the secondary's counts when
                // it reaches past the primary's right edge.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) > rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor))
                        {
                            if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                                (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                            {
                                bResult = true;
                                bIsSwitchedFromPrimaryScreen = false;
                            }
                        }
                    }
                }
                // Secondary below: the primary's corner counts when the secondary ends left of the
                // primary's right edge; the secondary's always counts.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) < (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor)) &&
                            ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos))))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Left-top: only the primary's corner.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftTop && PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                {
                    l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);       
                    l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                        (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                    {
                        bResult = true;
                        bIsSwitchedFromPrimaryScreen = true;
                    }
                }
                // Left-bottom, and right-top in the next block: both corners count.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsLeftBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightTop)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);      
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                        if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                            (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = true;
                        }
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }
                // Right-bottom: the primary branch sets margins without a test, so only the
                // secondary's corner can hit.
                if (l_eSecondryMonitorPosition == T_E_MULTI_MONITOR_POSITION.eSecondryMonitorIsRightBottom)
                {
                    if (PtInRect(rectPrimaryMonitor, point) == true)//mouse moves within primary monitor boundary
                    {
                        l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                        l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);      
                    }
                    else
                    {
                        if ((i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - l_XPos) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - 2)) ||
                            (i_XPos > (rectSecondryMonitor.Left + RectangleWidth(rectSecondryMonitor) - 2) && i_YPos > (rectSecondryMonitor.Top + RectangleHeight(rectSecondryMonitor) - l_YPos)))       //check secnd monitor
                        {
                            bResult = true;
                            bIsSwitchedFromPrimaryScreen = false;
                        }
                    }
                }

            }
            else
            {
                // Single display: the primary's right-bottom L-shape.
                Int32 l_XPos = (int)(RectangleWidth(rectPrimaryMonitor) * 0.1);     
                Int32 l_YPos = (int)(RectangleHeight(rectPrimaryMonitor) * 0.1);     
                if ((i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - l_XPos) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - 2)) ||
                    (i_XPos > (rectPrimaryMonitor.Left + RectangleWidth(rectPrimaryMonitor) - 2) && i_YPos > (rectPrimaryMonitor.Top + RectangleHeight(rectPrimaryMonitor) - l_YPos)))
                {
                    bResult = true;
                    bIsSwitchedFromPrimaryScreen = true;
                }
            }

            // True only when a zone matched; on a miss bIsSwitchedFromPrimaryScreen keeps its
            // earlier value.
            return bResult;
        }
    }
}
