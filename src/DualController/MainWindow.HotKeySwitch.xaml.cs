/*
 * Handles the hot key that moves keyboard and mouse control between the main PC and the connected
 * sub PCs. OnRecieveHotKeyPressedRegisteredMessage first works out which screen the cursor is on.
 * With more than one configured entry, it then cycles through the active sub PCs through
 * OnRecieveHotKeyPressedGetNextPC, ordered by a number read from each canvas name. With a single
 * entry it toggles between the main PC and the sub PC. Each switch pairs SetOpacityWindow with a
 * cursor move and tells the connection manager which PC is now active. The fields currentPriority
 * and SwiftedFrom, AutoEdgeHandler.bIsSwitchedFromPrimaryScreen and the connection manager's
 * previous hot-key control state carry state from one key press to the next.
 */
using System;
using System.Windows;
using Dual_Controller.ConnecManager;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Win32APIPorting;
using DualDual_Controller.Common;
using SubPCCanvasPosition = Dual_Controller.SubPCCanvasPosition;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Scans the application's open windows and returns the first NetworkCardSelect window, or
        /// null if there is none.
        /// </summary>
        private Window IsNetworkCardWindowOpen()
        {
            foreach (Window win in Application.Current.Windows)
            {
                if (win is Dual_Controller_2._0.NetworkCardSelectWindow.NetworkCardSelect)
                {
                    npsLogger.Logger.Tracer_Log("Netwrok Card window is open");
                    return win;
                }
            }
            return null;
        }

        private void UpdateMainPCConnOnOffCheckBoxStatus(bool i_OnOffStatus)
        {
            MainPCSubPC_OnOff_ChkBtn.IsChecked = i_OnOffStatus;
        }

        /// <summary>
        /// True as soon as any configured entry is Green. Unlike the counters below, this does not
        /// exclude the "MainPC" canvas.
        /// </summary>
        private bool IsActiveSubPCexist()
        {
            foreach (var item in m_lstPCConfigurationSubPCData)
            {
                if (item.bIsState == (int)T_CONNECTION_STATUS_VALUE.Green)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the next PC to control and switches to it. Active sub PCs are ranked by the number
        /// after the first 'C' in their canvas name, and the choice depends on whether
        /// IsControlwithMainPC reports control with the main PC.
        /// </summary>
        private void OnRecieveHotKeyPressedGetNextPC()
        {
            int nextPriority = 0;
            int subPCIndex = 0;
            bool bIsMainPC = false;
            // The arrays are sized from the list's Capacity rather than Count. Slots beyond the
            // last entry, and entries that are skipped, therefore stay at priority 0.
            int SubPCCount = m_lstPCConfigurationSubPCData.Capacity;

            SubPCCanvasPosition.SubPCCanvasPositionInfo.PriorityTable[] priorityTable = new SubPCCanvasPosition.SubPCCanvasPositionInfo.PriorityTable[SubPCCount];
            bool bIsMainPCConnected = m_objConnectionManager.IsControlwithMainPC();

            int[] sortarray = new int[SubPCCount];
            int[] sortarray2 = new int[SubPCCount];

            // k advances for every entry, matched or not, so slot k always lines up with list
            // index k.
            int k = 0;
            foreach (var subpc in m_lstPCConfigurationSubPCData)
            {
                if (subpc.bIsState == (int)T_CONNECTION_STATUS_VALUE.Green && subpc.strCanvasName != "MainPC")
                {
                    priorityTable[k].strCanvasName = subpc.strCanvasName;
                    priorityTable[k].strSubPCIPAddr = subpc.strSubPCIPAddr;
                    priorityTable[k].eSubPCOSType = (DualControllerCommon.T_E_OS_TYPE)subpc.eSubPCOSType;
                    string[] splited = null;
                    char[] charseperator = new char[] {'C'};
                    // Splitting on 'C' and parsing the second piece gives the priority, e.g. "PC2"
                    // becomes ["P","2"] and priority 2. Int32.Parse throws if that piece is not a
                    // number.
                    splited = priorityTable[k].strCanvasName.Split(charseperator);
                    priorityTable[k].priority = Int32.Parse(splited[1]);
                    // The sub PC whose IP matches the current control address sets the
                    // currentPriority field, which the cycling branch below measures against.
                    if (m_objConnectionManager.GetSubPCControlIPAddress() == priorityTable[k].strSubPCIPAddr)
                    {
                        currentPriority = priorityTable[k].priority;
                    }
                    // sortarray keeps list order so a priority can be mapped back to its index.
                    // sortarray2 is the copy that gets sorted.
                    sortarray[k] = sortarray2[k] = priorityTable[k].priority;
                }
                k++;
            }

            // Ascending sort puts all zero slots first, e.g. [3,0,1,2] becomes [0,1,2,3].
            Array.Sort(sortarray2);

            // When control is not reported as with the main PC, jump to the lowest positive
            // priority. With [0,1,2,3] that is 1.
            if (!bIsMainPCConnected)
            {
                bIsMainPC = false;
                for (int l = 0; l < m_lstPCConfigurationSubPCData.Capacity; l++)
                {
                    if (sortarray2[l] > 0)
                    {
                        currentPriority = sortarray2[l];
                        break;
                    }
                }
                // Maps the chosen priority back to its list slot. With sortarray [3,0,1,2],
                // priority 1 gives index 2.
                for (int l = 0; l < m_lstPCConfigurationSubPCData.Capacity; l++)
                {
                    if (sortarray[l] == currentPriority)
                    {
                        subPCIndex = l;
                        break;
                    }
                }

                // SwiftedFrom was set by the registered hot-key handler just before this method is
                // called.
                AutoEdgeHandler.bIsSwitchedFromPrimaryScreen = SwiftedFrom;
                SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter);

                ConnectionManager.SetPreviousHotKeyControlState(true);

                m_objConnectionManager.SetActivePCIPAddress(priorityTable[subPCIndex].strSubPCIPAddr, priorityTable[subPCIndex].eSubPCOSType, bIsMainPC);
            }
            else
            {
                // Otherwise advance to the first priority greater than currentPriority. From 1 in
                // [0,1,2,3] this gives 2, and from 3 it finds nothing.
                for (int l = 0; l < m_lstPCConfigurationSubPCData.Capacity; l++)
                {
                    if (sortarray2[l] > currentPriority)
                    {
                        nextPriority = sortarray2[l];
                        currentPriority = sortarray2[l];
                        break;
                    }
                }
                // Having no higher priority wraps control back to the main PC and clears the
                // active sub PC address and OS type.
                if (nextPriority == 0)
                {
                    bIsMainPC = true;
                    // The previous hot-key control state is held true while the opacity window is
                    // hidden and the cursor is moved, and is set false only afterwards.
                    ConnectionManager.SetPreviousHotKeyControlState(true);
                    SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                    SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter, false);
                    
                    ConnectionManager.SetPreviousHotKeyControlState(false);
                    
                    m_objConnectionManager.SetActivePCIPAddress("", DualControllerCommon.T_E_OS_TYPE.eNOOS, bIsMainPC);
                }
                else
                {
                    // Unused slots have priority 0 and can never match here, because nextPriority
                    // is positive in this branch.
                    foreach (SubPCCanvasPosition.SubPCCanvasPositionInfo.PriorityTable subpc in priorityTable)
                    {
                        if (subpc.priority == nextPriority)
                        {
                            bIsMainPC = false;
                            AutoEdgeHandler.bIsSwitchedFromPrimaryScreen = SwiftedFrom;
                            // This is the reverse of the main-PC order: the state is false while
                            // the overlay is shown and the cursor is centred, then true before the
                            // active address is set.
                            ConnectionManager.SetPreviousHotKeyControlState(false);
                            SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                            SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter);
                            ConnectionManager.SetPreviousHotKeyControlState(true);
                            m_objConnectionManager.SetActivePCIPAddress(subpc.strSubPCIPAddr, subpc.eSubPCOSType, bIsMainPC);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for the registered hot-key message. wParam and lParam are not read, and
        /// every path returns 0.
        /// </summary>
        public Int64 OnRecieveHotKeyPressedRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            bool bIsMainPC = false;
            Int64 pRet = 0;
            int iSubPCCount = 0;

            // Only Green entries other than the "MainPC" canvas count. With none of them, the hot
            // key is ignored.
            foreach (var subpc in m_lstPCConfigurationSubPCData)
            {
                if (subpc.bIsState == (int)T_CONNECTION_STATUS_VALUE.Green && subpc.strCanvasName != "MainPC")
                {
                    iSubPCCount++;
                }
            }

            if (iSubPCCount == 0)
            {
                return pRet;
            }

            // Nothing is switched until the connection manager reports the application manager as
            // initialized.
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                int subpcCount = m_objConnectionManager.GetConnectedSubPCCount();                
                Win32API.RECT p1;
                // The primary screen's bounds are packed into a RECT, with its width and height
                // stored in Right and Bottom.
                p1.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Left;
                p1.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Top;
                p1.Right = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                p1.Bottom = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                Win32API.Win32Point pt = new Win32API.Win32Point();
                Win32API.GetCursorPos(ref pt);
                // Records, from the current cursor position, which screen the switch starts from.
                SwiftedFrom = m_objConnectionManager.GetMousePointsOnPrimaryOrExtended(p1, pt);
                // While the edge handler's flag is false and a sub PC control address is set, the
                // flag's false value is kept instead of the measured one.
                if (!AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
                {
                    if (m_objConnectionManager.GetSubPCControlIPAddress() != "")
                    {
                        SwiftedFrom = AutoEdgeHandler.bIsSwitchedFromPrimaryScreen;
                    }                   
                }
                AutoEdgeHandler.bIsSwitchedFromPrimaryScreen = SwiftedFrom;
                if (subpcCount > 0)
                {
                    bool bisActiveSubpcExists = IsActiveSubPCexist();
                    if (bisActiveSubpcExists)
                    {
                        // A held mouse button cancels the switch for this key press.
                        if (MouseButtonDown())
                            return 0;
                        // With more than one configured entry, control cycles by priority.
                        // Otherwise it toggles between the single sub PC and the main PC.
                        if (m_lstPCConfigurationSubPCData.Count > 1)
                        {
                            OnRecieveHotKeyPressedGetNextPC();
                        }
                        else
                        {
                            // A true previous state means the last hot key went to the sub PC, so
                            // this press hides the overlay and centres the cursor for the main PC.
                            // A false state shows the overlay and centres it for the sub PC.
                            bool bIsSwitchToSubPC = ConnectionManager.GetPreviousHotKeyControlState();
                            if (bIsSwitchToSubPC)
                            {
                                SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                bIsMainPC = false;
                                SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter, bIsMainPC);
                            }
                            else
                            {
                                SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter);
                            }
                            m_objConnectionManager.SetActiveSubPCIPAddressUsingHotKey();
                        }
                    }                    
                }
            }
            return pRet;
        }

        /// <summary>
        /// Places the real cursor on the primary monitor's work rectangle and, in most cases, sends
        /// the same point to the connection manager as a mouse-move command. It returns true for
        /// every position value.
        /// </summary>
        private bool SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION ePosition, bool bSetMousePos = true)
        {
            // rcDesktop is filled here but not used by any case below.
            IntPtr foundDesktop = Win32API.GetDesktopWindow();
            Win32API.RECT rcDesktop;
            Win32API.GetWindowRect(foundDesktop, out rcDesktop);
            Win32API.POINT oMousePoint;
            int iSubPCLeftAdjustment = 0, iSubPCTopAdjustment = 0;
            int iSubPCRightAdjustment = 0, iSubPCBottomAdjustment = 0;
            Win32API.RECT oSubPCMonitorRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();
            // The four values from the taskbar query are added to the matching edges of the
            // monitor rectangle before any point is computed.
            AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref iSubPCLeftAdjustment, ref iSubPCTopAdjustment, ref iSubPCRightAdjustment, ref iSubPCBottomAdjustment);
            oSubPCMonitorRect.Left += iSubPCLeftAdjustment;
            oSubPCMonitorRect.Top += iSubPCTopAdjustment;
            oSubPCMonitorRect.Right += iSubPCRightAdjustment;
            oSubPCMonitorRect.Bottom += iSubPCBottomAdjustment;
            switch (ePosition)
            {
                // Centre of the adjusted rectangle. For example, Left 0, Top 0 with helper width
                // 1920 and height 1040 gives (960, 520).
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter:
                    oMousePoint.x = oSubPCMonitorRect.Left + (m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect) / 2);
                    oMousePoint.y = oSubPCMonitorRect.Top + (m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) / 2);
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    // bSetMousePos only affects this case. The edge and corner cases always send
                    // the move command.
                    if (bSetMousePos)
                    {
                        m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    }
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC:
                    // Places the cursor 20 pixels inside the left edge. The edge cases use a
                    // 20-pixel inset and the corner cases use 40.
                    oMousePoint.x = oSubPCMonitorRect.Left + 20;
                    oMousePoint.y = m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) / 2;
                    // PeekMessage with the filter 0x0200..0x0200 and flag 0x0001 removes queued
                    // WM_MOUSEMOVE messages for m_Handle. Each call removes at most one, so up to
                    // six pending moves are dropped before the cursor jumps.
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC:
                    // The right edge is measured as Left plus the helper width, minus 20.
                    oMousePoint.x = oSubPCMonitorRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect) - 20;
                    oMousePoint.y = m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) / 2;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC:
                    oMousePoint.x = (oSubPCMonitorRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect)) / 2;
                    oMousePoint.y = oSubPCMonitorRect.Top + 20;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC:
                    oMousePoint.x = (oSubPCMonitorRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect)) / 2;
                    // Bottom edge: Top plus the helper height, minus 20.
                    oMousePoint.y = oSubPCMonitorRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) - 20;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC:
                    // Lower-left corner, 40 pixels in from both the left and bottom edges.
                    oMousePoint.x = oSubPCMonitorRect.Left + 40;
                    oMousePoint.y = oSubPCMonitorRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) - 40;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC:
                    // Upper-right corner, 40 pixels in from the right and top edges.
                    oMousePoint.x = oSubPCMonitorRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect) - 40;
                    oMousePoint.y = oSubPCMonitorRect.Top + 40;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC:
                    // Lower-right corner, 40 pixels in from the right and bottom edges.
                    oMousePoint.x = oSubPCMonitorRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(oSubPCMonitorRect) - 40;
                    oMousePoint.y = oSubPCMonitorRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(oSubPCMonitorRect) - 40;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
                case DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC:
                    // Upper-left corner at (Left + 40, Top + 40).
                    oMousePoint.x = oSubPCMonitorRect.Left + 40;
                    oMousePoint.y = oSubPCMonitorRect.Top + 40;
                    for (int i = 0; i < 6; i++)
                    {
                        Win32API.NativeMessage cpMsg;
                        Win32API.PeekMessage(out cpMsg, m_Handle, 0x0200, 0x0200, 0x0001);
                    }
                    Win32API.SetCursorPos(oMousePoint.x, oMousePoint.y);
                    m_objConnectionManager.SetMouseMoveCommand(oMousePoint.x, oMousePoint.y);
                    break;
            }
            // A position value that matches no case leaves the cursor where it is and still
            // returns true.
            return true;
        }

    }
}
