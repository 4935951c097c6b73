/*
 * Handles a registered auto-edge message whose wParam names a side or corner, and hands control
 * either back to the main PC or on to another sub PC found in that direction. The handler first
 * skips the message while a display change is under way or a mouse button is held. It then reads
 * the currently controlled address through DCStackAPI and asks the connection manager for a PC in
 * the matching direction. The shared AutoEdgeHandler.m_IPToSwitch is compared with the main PC's
 * address to choose between the two paths. Each path places the pointer on the mirrored edge, so
 * crossing left enters on the right. AutoEdgeHandler.m_bMouseSwitchingInProgress is raised for the
 * duration of the switch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Dual_Controller.ConnecManager;
using Dual_Controller.EdgeHandler;
using DualDual_Controller.Common;
using System.Management;
using SubPCCanvasPosition = Dual_Controller.SubPCCanvasPosition;
using DCStackAPI = Dual_Controller.DCStackAPI;
using UIConstants = Dual_Controller_2._0.UIConstants;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Message handler returning 0 when it ignores the message for display-change or
        /// button-down reasons, and 1 in every other case, including when nothing is switched.
        /// lParam is not read. For example, with the app manager not initialized, nothing happens
        /// and the result is still 1.
        /// </summary>
        public long OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove(IntPtr wParam, IntPtr lParam)
        {
            // A display change in progress makes the handler return 0 before any state is touched.
            // The switching flag is not set on this path.
            if (m_bIsDisplayChangeIsInProgress == true)
            {
                npsLogger.Logger.Tracer_Log("A_1");
                return 0;
            }
            // A held mouse button also returns 0, so a drag that reaches the edge does not trigger
            // a switch. This check comes before lReturn is set, which is why both early exits
            // yield 0 rather than 1.
            if (MouseButtonDown() == true)
            {
                return 0;
            }
            
            // From here on the result stays 1 whatever the branches below do; no path changes it.
            long lReturn = 1;
            // Nothing below runs unless the connection manager reports its app manager
            // initialized. Otherwise the method falls through and returns 1.
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                // wParam carries the side value. It is narrowed to int and reinterpreted as
                // T_E_SUBPC_POSITION. A value matching none of the eight cases just sets and
                // clears the switching flag.
                DualControllerCommon.T_E_SUBPC_POSITION eSubPCPosition = (DualControllerCommon.T_E_SUBPC_POSITION)((int)wParam);
                bool bIsHotKeyControlStateSet = false;
                // The switch only happens when ConnectionManager's static previous hot-key control
                // state is set. If it is not set, the message is accepted (returns 1) but ignored.
                bIsHotKeyControlStateSet = ConnectionManager.GetPreviousHotKeyControlState();
                if (bIsHotKeyControlStateSet)
                {
                    DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO stCurrCntlDetailInfo = new DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO();
                    stCurrCntlDetailInfo.strCurrentControlledIPAddress = "";
                    // The struct is passed by ref, so the wrapper fills
                    // strCurrentControlledIPAddress in place. Every FindPCInDirection call below
                    // starts its search from that address.
                    DCStackAPI.DCAppManagerWrapper.GetCurrentControlledIP(ref stCurrCntlDetailInfo);

                    // The shared flag is raised before any activation or pointer move and lowered
                    // only after the switch statement. Other AutoEdgeHandler code can therefore
                    // see that a switch is under way while this block runs.
                    AutoEdgeHandler.m_bMouseSwitchingInProgress = true;

                    // All eight cases follow the same pattern with a different search direction
                    // and a mirrored pointer edge. Sides map to the opposite side: left to right,
                    // top to bottom. Corners flip both axes: right-top to left-bottom. A change to
                    // one case usually needs the same change in the other seven.
                    switch (eSubPCPosition)
                    {
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInLeftSide In Sub PC");
                                bool bFind = false;
                                // The search runs from the current address toward the left. If it
                                // reports no PC, the case ends without switching, and the flag is
                                // still cleared afterwards.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT);

                                if (bFind)
                                {
                                    // CompareTo returning 0 means m_IPToSwitch equals the main
                                    // PC's address from UIStatusManager, so the target is the main
                                    // PC itself. Any other address is treated as a sub PC to look
                                    // up in the configuration list.
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        // Only the return-to-main path calls SetOpacityWindow with
                                        // false. It passes the region held in AutoEdgeHandler's
                                        // shared geometry fields: x position, origin y, width and
                                        // height. The sub-PC path leaves that window alone.
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // The pointer leaves a sub PC on its left, so it is placed
                                        // at the right of the main PC's area before control moves
                                        // back.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);
                                        // The main PC is activated through the same auto-edge call
                                        // as a sub PC, using its own address and eNOOS as the OS
                                        // type rather than a configured one.
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        // The same placement is repeated after activation. The
                                        // final pointer position is thus the one set after
                                        // SetActiveSubPCUsingAutoEdge has run, not only the one
                                        // set before it.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);
                                    }
                                    else
                                    {
                                        // The freshly cleared struct is replaced by the result of
                                        // Find on the next statement. If no configuration entry
                                        // has strSubPCIPAddr equal to m_IPToSwitch, Find returns
                                        // the element type's default value.
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));
                                        // The target sub PC is activated with the OS type stored
                                        // in its configuration entry, cast to T_E_OS_TYPE.
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);

                                        // For a sub-PC target the pointer is placed through the
                                        // sub-PC variant, with the same mirrored edge the main-PC
                                        // path uses for this direction.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true); 
                                    }
                                }

                                break;
                            }

                        // Mirror of the left case: the search goes right, and the pointer is
                        // placed at the left of the target.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInRightSide In Sub PC");
                                bool bFind = false;
                                // The search runs rightward from the controlled address. A false
                                // result leaves everything as it was apart from the flag toggle.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // Crossing the right edge places the pointer at the left
                                        // of the main PC's area, both before and after activation.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));

                                        // Same lookup and activation as in the left case; only the
                                        // pointer edge differs.
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);

                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true); 
                                    }
                                }

                                break;
                            }

                        // Top case: the search goes up, and the pointer is placed at the bottom of
                        // the target, because moving upward enters the next screen from below.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInTopSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInTopSide In Sub PC");
                                bool bFind = false;
                                // The e_TOP direction is searched from the currently controlled
                                // address.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // The pointer goes to the bottom of the main PC's area
                                        // before and after the activation call.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));

                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);


                                        // The sub PC is entered at its bottom edge, matching the
                                        // upward crossing.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC, true); 
                                    }
                                }
                                break;
                            }

                        // Bottom case, the mirror of top: the search goes down, and the pointer is
                        // placed at the top of the target.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInBottomSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInBottomSide In Sub PC");
                                bool bFind = false;
                                // The e_BOTTOM direction is searched from the currently controlled
                                // address.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // The pointer goes to the top of the main PC's area,
                                        // placed twice around the activation call.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));

                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);

                                        // The sub PC is entered at its top edge.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC, true); 
                                    }
                                }
                                break;
                            }

                        // The first corner case. Right-top flips on both axes, so the target is
                        // entered at its left-bottom corner.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightTopSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInRightTopSide In Sub PC");
                                bool bFind = false;
                                // Corner directions have their own T_E_FRAME_DIRECTION values.
                                // Whether a PC is found at a corner depends on FindPCInDirection
                                // alone.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);

                                        // Left-bottom of the main PC is the corner diagonally
                                        // opposite the right-top crossing.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC, true);

                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));

                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);
                                        // The sub-PC path uses the same left-bottom corner as the
                                        // main-PC path above.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC, true); 
                                    }
                                }
                                break;
                            }

                        // Right-bottom crossing; the target is entered at its left-top corner.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightBottomSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInRightBottomSide In Sub PC");
                                bool bFind = false;
                                // The e_RIGHT_BOTTOM direction is searched from the currently
                                // controlled address.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);

                                        // The pointer goes to the left-top of the main PC's area,
                                        // placed before and after activation.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC, true);

                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch, 
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);

                                        // The sub PC is entered at the same left-top corner.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC, true); 
                                    }
                                }
                                break;
                            }

                        // Left-bottom crossing; the target is entered at its right-top corner.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftBottomSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInLeftBottomSide In Sub PC");
                                bool bFind = false;
                                // The e_LEFT_BOTTOM direction is searched from the currently
                                // controlled address.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // The pointer goes to the right-top of the main PC's area,
                                        // both before and after activation.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);

                                        // The sub PC is entered at its right-top corner.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC, true); 
                                    }
                                }
                                break;
                            }

                        // The last case: a left-top crossing enters the target at its right-bottom
                        // corner.
                        case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftTopSide:
                            {
                                npsLogger.Logger.Tracer_Log("[OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove] --> eSubPCInLeftTopSide In Sub PC");
                                bool bFind = false;
                                // The e_LEFT_TOP direction is searched from the currently
                                // controlled address.
                                bFind = m_objConnectionManager.FindPCInDirection(stCurrCntlDetailInfo.strCurrentControlledIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP);

                                if (bFind)
                                {
                                    if (AutoEdgeHandler.m_IPToSwitch.CompareTo(UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress) == 0)
                                    {
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos,
                                                         AutoEdgeHandler.m_finaloriginy,
                                                         AutoEdgeHandler.m_totalwidthOpacity,
                                                         AutoEdgeHandler.m_totalheight);
                                        // The pointer goes to the right-bottom of the main PC's
                                        // area, both before and after activation.
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(
                                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                            DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC, true);
                                    }
                                    else
                                    {
                                        SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stSubPCPositionData = new SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                                        stSubPCPositionData.Clear();
                                        stSubPCPositionData = m_lstPCConfigurationSubPCData.Find(x =>
                                                                                                       x.strSubPCIPAddr.Equals(
                                                                                                       AutoEdgeHandler.m_IPToSwitch));
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge(AutoEdgeHandler.m_IPToSwitch,
                                                                                            (DualControllerCommon.T_E_OS_TYPE)stSubPCPositionData.eSubPCOSType);
                                        // The sub PC is entered at its right-bottom corner, the
                                        // same edge the main-PC path uses.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC, true); 
                                    }
                                }
                                break;
                            }
                    }

                    // The flag is lowered after the switch whichever case ran, including the cases
                    // where no PC was found and where the position matched no case.
                    AutoEdgeHandler.m_bMouseSwitchingInProgress = false;
                }
            }

            // This returns 1 on every path past the two early exits. It does not tell the caller
            // whether a switch took place.
            return lReturn;
        }
    }
}
