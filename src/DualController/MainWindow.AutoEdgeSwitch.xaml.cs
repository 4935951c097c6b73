/*
 * Handles the registered window message raised when the cursor reaches a screen edge, and hands
 * keyboard and mouse control to the sub PC placed on that side of the main PC. The handler refuses
 * the message in three cases, each returning 0: a display change is flagged, a mouse button is
 * held, or a key is held while the apply-button state is set. Otherwise it raises the static
 * switching flag on AutoEdgeHandler and acts on the reported side. In mobile mode it saves the
 * cursor and starts a timer; in any other mode it parks the cursor at the opposite edge, both
 * before and after making the sub PC at AutoEdgeHandler.m_IPToSwitch active. The flag is lowered
 * once the switch statement ends.
 */
namespace DualController
{
    using Dual_Controller.SubPCCanvasPosition;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using System.Windows.Media.Animation;
    using Dual_Controller;
    using DualDual_Controller;
    using Dual_Controller.Win32APIPorting;
    using Dual_Controller.ConnecManager;
    using Dual_Controller.EdgeHandler;
    using npsLogger;
    using Microsoft.Win32;
    using Dual_Controller_2._0.UIConstants;
    using System.Windows.Interop;
    using System.Management;
    using System.Windows.Media.Effects;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Started by every side branch when the current mode is mobile, right after the cursor
        /// position is saved into m_ptMouseDuringKMSwich. This handler only starts the timer; it
        /// never sets its interval and never stops it.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_objSwitchKMTimerToMobile = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// While true, every edge message is dropped with a return of 0, before any other check
        /// runs. No switch can start during a display change. The flag is public, and this handler
        /// only reads it.
        /// </summary>
        public bool m_bIsDisplayChangeIsInProgress = false;

        /// <summary>
        /// Screen position of the cursor, read with GetCursorPos just before the mobile-mode timer
        /// is started. It is overwritten on each mobile-mode edge hit that has a connected sub PC.
        /// </summary>
        Win32API.Win32Point m_ptMouseDuringKMSwich;
        /// <summary>
        /// Takes the side that was hit in wParam and a pointer to a Win32API.POINT in lParam.
        /// Returns 0 when one of the guards refuses the message, and 1 otherwise. The 1 is returned
        /// even when the app manager is not initialized, no sub PC is connected, the mode is
        /// mobile, m_IPToSwitch is empty, or the side matches no case. Example: a left-edge hit
        /// with one connected sub PC, in a non-mobile mode and with no keys held, activates the sub
        /// PC and returns 1.
        /// </summary>
        public long OnRecievedAutoEdgeHandlerRegisteredMessageNew(IntPtr wParam, IntPtr lParam)
        {
            // Checked first, so a display change suppresses the mouse-button, key and app-manager
            // checks that follow. On this path only the trace entry is written.
            if (m_bIsDisplayChangeIsInProgress)
            {
                Logger.Tracer_Log("A_1");
                return 0;
            }

            // This check runs before the app manager check. A held button therefore blocks the
            // switch even when a sub PC is ready, and the cursor stays where it is.
            if (MouseButtonDown())
            {
                return 0; // Dont process message if mouse button is pressed
            }

			// Default answer for any message that gets past the first two guards. Only the
			// key-press guard below replaces it before returning.
			long result = 1;
            // When the app manager is not initialized, the whole switch is skipped but the method
            // still returns 1, not 0.
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                {
                    // wParam carries the side as a plain integer. The cast does not validate it,
                    // so a value outside the enum matches no case, and the method only toggles the
                    // switching flag and returns 1.
                    DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION eSubPCPosition = (DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION)(int)wParam;

                    // lParam must point to a readable Win32API.POINT. PtrToStructure copies its
                    // fields into a new managed value.
                    Win32API.POINT mousePoint = (Win32API.POINT)Marshal.PtrToStructure(lParam, typeof(Win32API.POINT));

                    // Read once and reused by the key guard and by every case. A sub PC connecting
                    // or dropping later in this call therefore does not change the decision.
                    int ConnectedSubPCCount = m_objConnectionManager.GetConnectedSubPCCount();

                    string sLog = string.Format("Position: {0}", eSubPCPosition);

                    // The key guard applies only when at least one sub PC is connected. With a
                    // count of zero the handler goes on to the switch, where every case also does
                    // nothing but log.
                    if (ConnectedSubPCCount > 0)
                    {
                        bool bApplyButtonState = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                        // Both conditions must hold: when the apply-button state is false, held
                        // keys do not block the switch. This return happens before
                        // m_bMouseSwitchingInProgress is raised, so the flag is not left set on
                        // this path.
                        if (bApplyButtonState && CheckfAnyKeyPressedOnMasterPC())
                        {
                            result = 0;
                            return result;
                        }
                    }

                    // Static flag shared through AutoEdgeHandler, raised for the whole switch. It
                    // is lowered after the switch statement, so a matched case and an unmatched
                    // side both end with it false.
                    Dual_Controller.EdgeHandler.AutoEdgeHandler.m_bMouseSwitchingInProgress = true;

                    // Each side maps to the opposite cursor position on the main PC. Left goes to
                    // right, right to left, top to bottom and bottom to top, and each corner goes
                    // to its diagonal opposite; for example, right-top goes to left-bottom. Apart
                    // from that position and the log text, all eight cases follow the same steps.
                    switch (eSubPCPosition)
                    {
                        // Left side. With a connected sub PC in a non-mobile mode, the cursor is
                        // put at the right of the main PC around the activation call.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInLeftSide");

                                // With no connected sub PC, the case only logs its entry and
                                // breaks.
                                if (ConnectedSubPCCount > 0)
                                {
                                    // In mobile mode no sub PC is activated here. The cursor is
                                    // saved and the timer is started instead, and the method still
                                    // returns 1.
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        // Saved before the timer starts, so the point holds where
                                        // the cursor was when the edge message was handled.
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        // A fresh record is created and cleared, then replaced by
                                        // the result of Find. Find returns default(T) when no
                                        // entry has a matching strSubPCIPAddr, and the OS type
                                        // passed on below is then read from that result.
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        // Matching uses String.Equals, which is an exact,
                                        // case-sensitive ordinal comparison. When m_IPToSwitch is
                                        // null, Equals(null) is false for every entry, so nothing
                                        // matches.
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        // Activation needs a non-empty target IP. A null or empty
                                        // m_IPToSwitch leaves the case with only the lookup done,
                                        // and the method returns 1.
                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Left --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);
                                            Logger.Tracer_Log(strLog);

                                            // The cursor is placed at the right of the main PC,
                                            // the edge facing a sub PC on the left. The same call
                                            // is made again after activation with the same
                                            // arguments, and both calls pass true as the second
                                            // argument.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);

                                            // Makes the sub PC with that IP address active. It
                                            // passes the looked-up record's eSubPCOSType converted
                                            // to T_E_OS_TYPE.
                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            // Repeats the placement made before activation, so the
                                            // cursor ends at the same edge once the activation
                                            // call has returned.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);
                                        }
                                    }
                                }
                                break;
                            }
                        // Right side: the same steps as the left case, but the cursor is placed at
                        // the left of the main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInRightSide");
                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Right --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);
                                            Logger.Tracer_Log(strLog);

                                            // Left of the main PC, the edge facing a sub PC on the
                                            // right. It is set before and after activation, as in
                                            // the left case.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);

                                        }
                                    }
                                }
                                break;
                            }

                        // Top side: the same steps, with the cursor placed at the bottom of the
                        // main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInTopSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInTopSide");
                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {

                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Top --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);
                                            Logger.Tracer_Log(strLog);

                                            // Bottom of the main PC, the edge facing a sub PC
                                            // above. It is set before and after activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC, true);

                                        }
                                    }
                                }
                                break;
                            }
                        // Bottom side: the same steps, with the cursor placed at the top of the
                        // main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInBottomSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInBottomSide");
                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Bottom --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);
                                            Logger.Tracer_Log(strLog);

                                            // Top of the main PC, the edge facing a sub PC below.
                                            // It is set before and after activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC, true);
                                        }
                                    }
                                }
                                break;
                            }

                        // Right-top corner: the same steps, with the cursor placed at the
                        // left-bottom of the main PC, the diagonally opposite corner.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightTopSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInRightTopSide");
                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Right Top --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);

                                            // Left-bottom of the main PC, diagonally opposite the
                                            // right-top sub PC. It is set before and after
                                            // activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC, true);



                                        }
                                    }
                                }
                                break;
                            }
                        // Right-bottom corner: the same steps, with the cursor placed at the
                        // left-top of the main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightBottomSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInRightBottomSide");
                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Right Bottom --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);

                                            // Left-top of the main PC, diagonally opposite the
                                            // right-bottom sub PC. It is set before and after
                                            // activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC, true);

                                        }
                                    }
                                }
                                break;
                            }
                        // Left-bottom corner: the same steps, with the cursor placed at the
                        // right-top of the main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftBottomSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInLeftBottomSide");

                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Left Bottom --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);

                                            // Right-top of the main PC, diagonally opposite the
                                            // left-bottom sub PC. It is set before and after
                                            // activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC, true);
                                        }
                                    }
                                }
                                break;
                            }
                        // Left-top corner: the same steps, with the cursor placed at the
                        // right-bottom of the main PC.
                        case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftTopSide:
                            {
                                Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] --> eSubPCInLeftTopSide");

                                if (ConnectedSubPCCount > 0)
                                {
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCConfigInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCConfigInfo.Clear();
                                        stSubPCConfigInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch));

                                        if (Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch != null && Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch.Length > 0)
                                        {
                                            string strLog = string.Format("[OnRecievedAutoEdgeHandlerRegisteredMessageNew] Switching Left Top --> IP address = {0}", Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch);

                                            // Right-bottom of the main PC, diagonally opposite the
                                            // left-top sub PC. It is set before and after
                                            // activation.
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC, true);

                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(Dual_Controller.EdgeHandler.AutoEdgeHandler.m_IPToSwitch, (DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE)stSubPCConfigInfo.eSubPCOSType);
                                            SetMousePositonOnSubPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC, true);
                                        }
                                    }
                                }
                                break;
                            }
                    } // switch end

                    // Lowered here rather than in each case. A case added to the switch therefore
                    // needs no cleanup of its own.
                    Dual_Controller.EdgeHandler.AutoEdgeHandler.m_bMouseSwitchingInProgress = false;
                }
            }
            // The value is 1 on every path that reaches this line. It does not show whether a sub
            // PC was actually activated, the timer was started, or nothing happened.
            return result;
        }
    }
    /* C# class end */
}
