/*
 * Handles registered window messages for the main window: edge-triggered switching of keyboard and
 * mouse control between this PC and a connected sub PC, tracking of special keys, and coordination
 * of file and clipboard transfers between main and sub PCs. Most handlers read wParam and lParam
 * either as plain integers or as pointers read through Marshal, and return a long status. Shared
 * fields link the handlers. g_bSpecialKeyPressStatus is set by the special-key message and
 * consumed by the key check. g_bFileTransferStatus blocks a second paste until the file-status
 * message clears it. m_DictonaryFileTransferInfo maps each busy destination address to its source
 * address, so the main PC can refuse overlapping transfers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using npsLogger;
using DualDual_Controller.Common;
using Dual_Controller.DCModeInfoManager;
using Dual_Controller.ConnecManager;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Win32APIPorting;
using Dual_Controller_2._0.UIConstants;


namespace DualController
{
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Reacts to the cursor reaching a screen edge. wParam holds the side where the sub PC
        /// sits, and lParam points to a POINT with the cursor position. With the hot-key control
        /// state false, the handler hands control to the sub PC. With it true, the handler reverses
        /// the hand-over once the cursor is well away from that edge. Returns 0 when it refuses to
        /// act because a display change is running, a mouse button is down or a special key is
        /// held, and 1 otherwise.
        /// </summary>
        public long OnRecievedAutoEdgeHandlerExceptionalCaseRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {

            // A display change moves the screen geometry that the edge tests below depend on, so
            // no switching is attempted while one is running.
            if (m_bIsDisplayChangeIsInProgress)
            {
                return 0;
            }
            //To take many resolution case succeesfully
            if (MouseButtonDown())
            {
                // Switching while a button is held would move control in the middle of a drag, so
                // the message is ignored and reports 0.
                return 0;
            }

            // Stays 1 for every path except the special-key refusal. This includes the early break
            // out of the switch and the case where the app manager is not initialized.
            long lDefaultValue = 1;

            if (m_objConnectionManager.IsAppManagerInitialized())
            {

                // wParam carries the enum value itself, not a pointer, so it is cast directly.
                // lParam is a real pointer, and the POINT is copied out of it with PtrToStructure.
                DualControllerCommon.T_E_SUBPC_POSITION nSubpcWithAutoEdgeSwitch = (DualControllerCommon.T_E_SUBPC_POSITION)(int)(wParam);
                Win32API.POINT pt_mouse = (Win32API.POINT)Marshal.PtrToStructure(lParam, typeof(Win32API.POINT));
                int x = pt_mouse.x;
                int y = pt_mouse.y;

                //Supporting for PAP switchon scnenario with applybutton fixes
                //By default hot key enable for supporting pap with switch on
                int count = m_objConnectionManager.GetConnectedSubPCCount();
                

                // With no connected sub PC, count is 0. The special-key test is then skipped, and
                // every edge branch below also fails its count check, so nothing switches.
                if (count > 0)
                {
                    bool autoEdgeAppliedOnSelectedPC = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                    if (autoEdgeAppliedOnSelectedPC == true)
                    {
                        //To avoid if any special key pressed due to pap switch on, return
                        if (true == CheckfAnyKeyPressedOnMasterPC())
                        {
                            lDefaultValue = 0;
                            // A held modifier, Win or Tab key, or a pending special-key
                            // notification, blocks any switch and makes the handler report 0
                            // instead of the default 1.
                            return lDefaultValue;
                        }
                    }
                }

                //Check with its edge polling thread
                switch (nSubpcWithAutoEdgeSwitch)
                {
                    //Few moniteors driver aero lag issue
                    case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide:
                        // x of 0 or 1 means the cursor is at the left edge of the main screen, the
                        // side where this sub PC sits. For example, x = 0 with one sub PC, apply
                        // state true and hot-key state false starts the hand-over below.
                        if (x < 2 && count > 0)
                        {
                            bool autoEdgeAppliedOnSelectedPC = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                            if (autoEdgeAppliedOnSelectedPC == true)
                            {
                                bool isHotKeyEnableOrNot = ConnectionManager.GetPreviousHotKeyControlState();
                                if (isHotKeyEnableOrNot == false)
                                {
                                    // In mobile mode the switch is not done here. The cursor
                                    // position is captured first, so m_ptMouseDuringKMSwich holds
                                    // the edge position from this message when the timer is
                                    // started.
                                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                    {
                                        Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                        m_objSwitchKMTimerToMobile.Start();
                                    }
                                    else
                                    {
                                        //To make window active and shows on screen
                                        SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                        // The cursor is placed at the left-of-main position both
                                        // before and after SetActiveSubPCUsingAutoEdge, so it ends
                                        // there whatever activation does to it.
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge("", DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                        SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC, true);
                                    }
                                }
                            }
                        }
                        // Any x above 50, for example 300, is far enough from the left edge to
                        // undo an earlier hand-over. Positions from 2 to 50 fall in neither test
                        // and change nothing.
                        if (x > 50)
                        {
                            //Here in special Monitors have aero glass issue, they could not be detect with existing edge handle. so used this
                            //to take care turn off which already turned on.
                            if (ConnectionManager.g_bIsAutoEdgeExceptionSupported)
                            {
                                // When the exception mode is on, a cursor within
                                // CONST_AUTO_EXCEPTION_EDGE_POINT of the top or bottom leaves the
                                // switch without reversing. If the constant were 10 and
                                // m_totalheight 1080, then y ≤ 10 or y > 1070 would break out
                                // here.
                                if (y <= CONST_AUTO_EXCEPTION_EDGE_POINT || y > (AutoEdgeHandler.m_totalheight - CONST_AUTO_EXCEPTION_EDGE_POINT))
                                {
                                    // This break leaves the whole switch statement, not just this
                                    // if, so the handler returns the default 1.
                                    break;
                                }
                            }

                            if (count > 0)
                            {
                                bool autoEdgeAppliedOnSelectedPC = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                                if (autoEdgeAppliedOnSelectedPC == true)
                                {
                                    bool isHotKeyEnableOrNot = ConnectionManager.GetPreviousHotKeyControlState();
                                    if (isHotKeyEnableOrNot == true)
                                    {
                                        // The reversal hides the opacity window. It then calls
                                        // SetActiveSubPCUsingAutoEdge with the same empty name and
                                        // eNOOS arguments that the hand-over used, but this time
                                        // with hot-key state true.
                                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                        m_objConnectionManager.SetActiveSubPCUsingAutoEdge("", DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                    }
                                }
                            }
                        }
                        break;

                    //few monitors driver aero glass lag issue fixes
                    case DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide:
                        // This mirrors the left-side case with the distances swapped. Moving more
                        // than 50 pixels from the left edge hands control over, and returning to x
                        // of 0 or 1 reverses it.
                        if (x > 50)
                        {
                            //Here in special Monitors have aero glass issue, they could not be detect with existing edge handle. so used this
                            //to take care turn off which already turned on.
                            if (ConnectionManager.g_bIsAutoEdgeExceptionSupported)
                            {
                                // The same top and bottom exception band applies to the hand-over
                                // here. A break in this block also skips the x < 2 check below,
                                // which could not match anyway because x is above 50.
                                if (y <= CONST_AUTO_EXCEPTION_EDGE_POINT || y > (AutoEdgeHandler.m_totalheight - CONST_AUTO_EXCEPTION_EDGE_POINT))
                                {
                                    break;
                                }
                            }

                            if (count > 0)
                            {
                                bool autoEdgeAppliedOnSelectedPC = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                                if (autoEdgeAppliedOnSelectedPC == true)
                                {
                                    bool isHotKeyEnableOrNot = ConnectionManager.GetPreviousHotKeyControlState();
                                    if (isHotKeyEnableOrNot == false)
                                    {
                                        // The mobile-mode deferral matches the left-side case: the
                                        // cursor position is saved before the timer starts.
                                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                                        {
                                            Win32API.GetCursorPos(ref m_ptMouseDuringKMSwich);
                                            m_objSwitchKMTimerToMobile.Start();
                                        }
                                        else
                                        {
                                            //To make window active and shows on screen
                                            SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                            // Same before-and-after cursor placement as the left
                                            // side, using the right-of-main position.
                                            SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);
                                            m_objConnectionManager.SetActiveSubPCUsingAutoEdge("", DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                            SetMousePositonOnSubPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC, true);
                                        }
                                    }
                                }
                            }
                        }

                        // A return to the leftmost two columns undoes a right-side hand-over, but
                        // only when the hot-key state is already true.
                        if (x < 2 && count > 0)
                        {
                            bool autoEdgeAppliedOnSelectedPC = m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC();
                            if (autoEdgeAppliedOnSelectedPC == true)
                            {
                                bool isHotKeyEnableOrNot = ConnectionManager.GetPreviousHotKeyControlState();
                                if (isHotKeyEnableOrNot == true)
                                {
                                    SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                    m_objConnectionManager.SetActiveSubPCUsingAutoEdge("", DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                }
                            }
                        }
                        break;
                }
            }

            // Reached when no branch returned early, including when the app manager is not
            // initialized. The value is 1.
            return lDefaultValue;

        }

        /// <summary>
        /// Returns true if any Shift, Ctrl, Alt, Windows or Tab key is currently down on this
        /// machine. It also returns true if g_bSpecialKeyPressStatus was set when the check
        /// began.
        /// </summary>
        private bool CheckfAnyKeyPressedOnMasterPC()
        {

            // The flag is read and then cleared before any key is tested. A single special-key
            // notification therefore causes at most one true result, even when an early return
            // below skips the final check.
            bool bSpecialKeyPressStatus = g_bSpecialKeyPressStatus;
            g_bSpecialKeyPressStatus = false;
            Int32 nKeyPressState = 0;
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.LShiftKey);
            // Masking with 0x8000 keeps the high bit, which GetAsyncKeyState sets while the key is
            // held. Any set bit makes the masked value 32768, which is greater than 0.
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.LShiftKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }

            // Each key is tested in turn, and the first one held returns true. Shift, Ctrl and Alt
            // are checked both by their left and right codes and, further down, by their generic
            // codes.
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.RShiftKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.LControlKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.RControlKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.LMenu);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.RMenu);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            //Supporting for few monitors - PAP supporitng for window start key press issue fixed 
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.LWin);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.RWin);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.ShiftKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.Menu);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.ControlKey);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }
            // Tab is the last physical key tested. Only when none of the keys is down does the
            // saved notification flag decide the result.
            nKeyPressState = Win32API.GetAsyncKeyState((int)System.Windows.Forms.Keys.Tab);
            nKeyPressState = nKeyPressState & 0x8000;
            if (nKeyPressState > 0)
            {
                return true;
            }

            // A special key reported through OnReceiveSpecialKeyStatusRegistredMessage before this
            // call still counts as pressed, even if no key is physically down now.
            if (bSpecialKeyPressStatus == true)
            {
                return true;
            }

            return false;
        }

        private long OnReceiveSpecialKeyStatusRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
            // wParam is a pointer to a 32-bit status, not the status itself. Any positive value
            // marks a special key as pressed, and zero or a negative value clears the mark.
            int nSpecialLockKeyStatus = Marshal.ReadInt32(wParam);
            bool nSpecialKeyStatus = false;
            if (nSpecialLockKeyStatus > 0)
            {
                nSpecialKeyStatus = true;
            }
            // CheckfAnyKeyPressedOnMasterPC reads this flag once and resets it.
            g_bSpecialKeyPressStatus = nSpecialKeyStatus;
            return 0;
        }

        private long OnRecievedHotKeyStatusChangeRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaltReturnValue = 0;
            return lDefaltReturnValue;
        }

        private long OnReceiveFileTransferHotKeyStatusRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaltReturnValue = 0;
            return lDefaltReturnValue;
        }

        /// <summary>
        /// Ends a file transfer. The in-progress flag is cleared first and unconditionally, so a
        /// later paste can start even when the app manager is not initialized. Returns 1 in every
        /// case.
        /// </summary>
        private long OnReceiveFileStatusRegistredMessage(IntPtr wParam, IntPtr lParam)
        {

            long lDefaultReturnValue = 1;

            string strTrace = "";

            g_bFileTransferStatus = false;
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                // The existing client-side transfer process is closed, and the progress mode is
                // returned to none.
                m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                g_eFileTransferMode = DualControllerCommon.T_E_FILE_TRANSFER_PROGRESS_MODE.eNoneMode;
                strTrace = string.Format("OnReceiveFileStatusRegistredMessage-> sending File Transfer completed message to main PC");
                Logger.Tracer_Log(strTrace);
                // Only the main PC keeps the transfer table. The entry keyed by the first address
                // that GetControlledMainPCAndSubPCIPAddress returns is removed, which frees that
                // PC as a destination.
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
                {
                    string strSourceIPAddress = "";
                    string strDestIPAddress = "";
                    m_objConnectionManager.GetControlledMainPCAndSubPCIPAddress(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode, ref strSourceIPAddress, ref strDestIPAddress);

                    string strDestPCIPKey = strSourceIPAddress;
                    // Dictionary.Remove returns false and leaves the table unchanged when the key
                    // is absent, so a second completion message for the same PC does no harm.
                    m_DictonaryFileTransferInfo.Remove(strDestPCIPKey);
                }
            }
            return lDefaultReturnValue;
        }


        private long OnReceiveFileTransferSessionModeMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 0;
            // Unlike the pointer-based handlers, wParam here carries the progress mode value
            // itself and is cast straight to the enum.
            g_eFileTransferMode = (DualControllerCommon.T_E_FILE_TRANSFER_PROGRESS_MODE)(int)(wParam);
            return lDefaultReturnValue;
        }

        private long OnReceiveShowCursorStatusRegistredMessage(IntPtr wParam, IntPtr lParam)
        {

            long lDefaultReturnValue = 1;
            int nShowCursor = Marshal.ReadInt32(wParam);

            return lDefaultReturnValue;
        }
        private long OnReceiveSetMousePoistionOnAutoEdgeRegistredMessage(IntPtr wParam, IntPtr lParam)
        {

            long lDefaultReturnValue = 1;

            int nMousePositionAutoEdge = (int)wParam;

            return lDefaultReturnValue;
        }

        /// <summary>
        /// Starts the destination side of a transfer when the file-transfer hot key is pressed. On
        /// the main PC with the hot-key control state true, it returns 1 without starting anything.
        /// </summary>
        private long OnReceiveFileTransferHotKeyPressRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 1;

            string strTrace = "OnReceiveFileTransferHotKeyPressRegistredMessage -> Hot Key Press is received";
            Logger.Tracer_Log(strTrace);

            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                bool isHotKeyEnableOrNot = ConnectionManager.GetPreviousHotKeyControlState();
                if (isHotKeyEnableOrNot == true)
                {
                    //For PAP functionality supporitng:
                    return lDefaultReturnValue;
                }
            }
            // The two values are passed as integers inside IntPtr, matching how the shared-data
            // handler casts wParam and lParam back to int. The info type selects its
            // destination-initiation branch. In that branch the action value is only written to
            // the trace.
            int nFileMode = (int)DualControllerCommon.T_E_FILE_MODE.eCLIENT_MODE;
            int nFileTransferMode = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_FIleDstPCInitiationInfo;

            OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage((IntPtr)nFileMode, (IntPtr)nFileTransferMode);

            return lDefaultReturnValue;
        }

        /// <summary>
        /// Starts a client-mode transfer from the source address in the shared info. An empty
        /// source address leaves the method without action. The clipboard-paste action takes the
        /// hot-key path, and every other action value takes the drag-and-drop path.
        /// </summary>
        private long OnReceiveClipboardPasteRegistredMessage(int nFileTransferActionMode, DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedInfo)
        {
            long lDefaultReturnValue = 1;


            if (stFileTraferSharedInfo.m_szSourceIPAddress.Length > 0)
            {
                if (nFileTransferActionMode == (int)DualControllerCommon.T_E_FILE_TRANSFER_ACTION.eFileType_AppClipBoardPaste)
                {
                    OnReceiveClipboardPasteUsingHotKey(nFileTransferActionMode, stFileTraferSharedInfo.m_szSourceIPAddress);
                }
                else
                {
                    OnReceiveClipboardPasteUsingMouseDragDrop(nFileTransferActionMode, stFileTraferSharedInfo.m_szSourceIPAddress);
                }
            }

            return lDefaultReturnValue;
        }

        /// <summary>
        /// Refuses with 0 while g_bFileTransferStatus is set, which allows one transfer at a time.
        /// The flag is set only after the file manager is started and is cleared by
        /// OnReceiveFileStatusRegistredMessage. If the app manager is not initialized, it returns 1
        /// without starting anything or setting the flag.
        /// </summary>
        private long OnReceiveClipboardPasteUsingHotKey(int nFileMode, string strSourceIPAddress)
        {

            long lDefaultReturnValue = 1;

            if (g_bFileTransferStatus == true)
            {
                Logger.Tracer_Log("OnReceiveClipboardPasteUsingHotKey Previous File/Text Transfer already in progress. Multiple File/Text transfer is not allowed.");
                return 0;
            }

            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                Logger.Tracer_Log("OnReceiveClipboardPasteUsingHotKey -> Message Received from System for Starting File Transfer on Client Mode");
                m_objConnectionManager.InitializeDualControlFileManagerObject(DualControllerCommon.T_E_FILE_MODE.eCLIENT_MODE, strSourceIPAddress);
                g_bFileTransferStatus = true;
            }
            return lDefaultReturnValue;
        }

        /// <summary>
        /// Same guard and start sequence as the hot-key path. Both routes share the single
        /// g_bFileTransferStatus flag, so a transfer from either route blocks the other.
        /// </summary>
        private long OnReceiveClipboardPasteUsingMouseDragDrop(int nFileMode, string strSourceIPAddress)
        {

            long lDefaultReturnValue = 1;

            if (g_bFileTransferStatus == true)
            {
                Logger.Tracer_Log("OnReceiveClipboardPasteUsingMouseDragDrop Previous File/Text Transfer already in progress. Multiple File/Text transfer is not allowed.");
                return 0;
            }

            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                Logger.Tracer_Log("OnReceiveClipboardPasteUsingMouseDragDrop -> Message Received from System for Starting File Transfer on Client Mode");
                m_objConnectionManager.InitializeDualControlFileManagerObject(DualControllerCommon.T_E_FILE_MODE.eCLIENT_MODE, strSourceIPAddress);
                g_bFileTransferStatus = true;
            }
            return lDefaultReturnValue;
        }



        /// <summary>
        /// Sends the configured main-PC location setting from the current mode information's
        /// address. Only runs when the app manager is initialized, and returns 1 either way.
        /// </summary>
        private long OnRecievedDagAndDropToSendMasterPCLocationWndRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 1;

            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                string strIPAddress = UIStatusManager.m_stDCCurrentModeInformation.IPAddress;

                int nSelectedPosition = m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToPCMode();

                m_objConnectionManager.SendSubPCLocationFromMasterPC(strIPAddress, nSelectedPosition);

            }

            return lDefaultReturnValue;
        }


        /// <summary>
        /// Builds a drag-and-drop notification for the controlling master PC. Its MAC address
        /// string fills the source, destination and unique-address fields, and the message is sent
        /// addressed by that same MAC string.
        /// </summary>
        private long OnRecievedDagAndDropNotifySubPCForFileTransferWndRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 1;

            if (m_objConnectionManager.IsAppManagerInitialized())
            {

                DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterPCInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();
                string strMasterPCMacAddress = stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress;

                DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo = new DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                // InitializeInfo resets the freshly created struct before the fields are filled
                // in, so any field not set below keeps its initialized value.
                stFileTransferInfo.InitializeInfo();

                string macAddress = strMasterPCMacAddress;
                stFileTransferInfo.m_szSourceIPAddress = macAddress;
                stFileTransferInfo.m_szDestinationIPAddress = macAddress;
                stFileTransferInfo.m_szUniqueAddress = macAddress;
                stFileTransferInfo.m_nFileTransferInprogress = (int)DualControllerCommon.T_E_FILE_TRANSFER_STATE.eFileType_Progress;
                stFileTransferInfo.m_nFileTranferActionType = (int)DualControllerCommon.T_E_FILE_TRANSFER_ACTION.eFileType_AppMouseDragDrop;
                stFileTransferInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDropNotifyDstpcForFT;
                m_objConnectionManager.SendFileTranferInfoToConnectedPC(macAddress, stFileTransferInfo);

            }

            return lDefaultReturnValue;
        }

        /// <summary>
        /// Builds and sends the same notify message as the sub-PC variant above: the master PC's
        /// MAC string in all three address fields, a progress state, the drag-drop action and the
        /// notify-destination info type.
        /// </summary>
        private long OnRecievedDagAndDropNotifyMasterPCForFileTransferWndRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 1;

            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterPCInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();
                string strMasterPCMacAddress = stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress;

                DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo = new DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                stFileTransferInfo.InitializeInfo();
                string macAddress = strMasterPCMacAddress;
                stFileTransferInfo.m_szSourceIPAddress = macAddress;
                stFileTransferInfo.m_szDestinationIPAddress = macAddress;
                stFileTransferInfo.m_szUniqueAddress = macAddress;
                stFileTransferInfo.m_nFileTransferInprogress = (int)DualControllerCommon.T_E_FILE_TRANSFER_STATE.eFileType_Progress;
                stFileTransferInfo.m_nFileTranferActionType = (int)DualControllerCommon.T_E_FILE_TRANSFER_ACTION.eFileType_AppMouseDragDrop;
                stFileTransferInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDropNotifyDstpcForFT;
                m_objConnectionManager.SendFileTranferInfoToConnectedPC(macAddress, stFileTransferInfo);
            }

            return lDefaultReturnValue;
        }

        /// <summary>
        /// The transfer table maps destination address to source address. A transfer is refused
        /// when either address is null, when both are the same, when the source already feeds any
        /// destination, or when the destination is already receiving. With a table of {"A":"B"},
        /// (dest "C", src "B") and (dest "A", src "D") both return false, while (dest "C", src "D")
        /// returns true.
        /// </summary>
        public bool IsNextDragDropAllowedWithSourceOrDestination(string strDestinationPCIP, string strSourcePCIP)
        {
            bool bRetValue = true;
            string strTrace = "";

            if (strDestinationPCIP == null || strSourcePCIP == null)
            {
                return false;
            }

            if (strDestinationPCIP == strSourcePCIP)
            {
                return false;
            }

            // The loop does not stop at the first match. Every entry using this source is logged,
            // and the result stays false.
            foreach (string strDestPCIPKey in m_DictonaryFileTransferInfo.Keys)
            {
                string strSourcePC = m_DictonaryFileTransferInfo[strDestPCIPKey];
                if (strSourcePC == strSourcePCIP)
                {
                    strTrace = string.Format("IsNextDragDropAllowedWithSourceOrDestination-> File Transfer will not run since Source PC already having file transfer running, strSourcePCIP:[{0}] with strDestPCIPKey:[{1}]", strSourcePCIP, strDestPCIPKey);
                    Logger.Tracer_Log(strTrace);
                    bRetValue = false;
                }
            }

            // The destination check runs only if the source check passed, so at most one kind of
            // refusal is logged for a call.
            if ((bRetValue == true) && m_DictonaryFileTransferInfo.ContainsKey(strDestinationPCIP))
            {
                strTrace = string.Format("IsNextDragDropAllowedWithSourceOrDestination-> File Transfer will not run since Destination PC already having file transfer running as destination PC, strDestinationPCIP:[{0}]", strDestinationPCIP);
                Logger.Tracer_Log(strTrace);
                bRetValue = false;
            }

            return bRetValue;
        }

        /// <summary>
        /// Central file-transfer step, with wParam as the action type and lParam as the info type,
        /// both plain integers. A sub PC packs its part of the information and sends it to the main
        /// PC. The main PC records the source, checks and starts the transfer, and tracks
        /// completions in m_DictonaryFileTransferInfo. Returns 1 on every path.
        /// </summary>
        private long OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {

            string strTrace = "";

            long lDefaultReturnValue = 1;

            int nFileTransferActionType = (int)wParam;
            int nFileTransferInfoType = (int)lParam;

            strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage-> Entering with Info -> nFileTransferActionType:[{0}], nFileTransferInfoType:[{1}]", nFileTransferActionType, nFileTransferInfoType);
            Logger.Tracer_Log(strTrace);

            DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo = new DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
            stFileTransferInfo.InitializeInfo();

            //Get Sub PC and MAin PC IP Address
            string strMainPCIPAddress = "";
            string strSubPCIPAddress = "";
            // Both addresses come back through ref parameters for the current mode. The source
            // address below stays empty in any mode other than main-PC or sub-PC.
            m_objConnectionManager.GetControlledMainPCAndSubPCIPAddress(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode, ref strMainPCIPAddress, ref strSubPCIPAddress);

            //Store Source Address
            string strSourceIPAddress = "";
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                strSourceIPAddress = strMainPCIPAddress;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
            {
                strSourceIPAddress = strSubPCIPAddress;
            }

            strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage-> SubPC IP Address strSubPCIPAddress:[{0}], Main PC IP Address strMainPCIPAddress:[{1}], strSourceIPAddress:[{2}]", strSubPCIPAddress, strMainPCIPAddress, strSourceIPAddress);
            Logger.Tracer_Log(strTrace);

            // Start of a transfer from this PC. A sub PC reports itself as the source to the main
            // PC. The main PC instead resets its own pending info and records itself as the
            // source, without sending anything.
            if (nFileTransferInfoType == (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_StartFileInitationSrcPC)
            {
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                {
                    stFileTransferInfo.m_szSourceIPAddress = strSourceIPAddress;
                    stFileTransferInfo.m_nFileTranferActionType = nFileTransferActionType;
                    stFileTransferInfo.m_nFileTransferInfoType = nFileTransferInfoType;
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(strMainPCIPAddress, stFileTransferInfo);
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage-> Send Info to Main PC as Source PC IP Adsress -> stFileTransferInfo.m_szSourceIPAddress:[{0}]", stFileTransferInfo.m_szSourceIPAddress);
                    Logger.Tracer_Log(strTrace);
                }
                else
                {
                    // The shared info is reset before the new source is written, so no destination
                    // or unique address from an earlier transfer carries over.
                    m_stFileTransferSharedInfo.InitializeInfo();
                    m_stFileTransferSharedInfo.m_szSourceIPAddress = strSourceIPAddress;
                    m_stFileTransferSharedInfo.m_nFileTranferActionType = nFileTransferActionType;
                    m_stFileTransferSharedInfo.m_nFileTransferInfoType = nFileTransferInfoType;
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage-> Setting source PC Address as Main PC: -> m_stFileTransferSharedInfo.m_szSourceIPAddress:[{0}]", m_stFileTransferSharedInfo.m_szSourceIPAddress);
                    Logger.Tracer_Log(strTrace);

                }
            }
            else if (nFileTransferInfoType == (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_FIleDstPCInitiationInfo)
            {

                // Destination initiation. A sub PC sends its own address as the destination to the
                // main PC. The main PC treats itself as the destination and checks the pair
                // against the transfer table before starting.
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                {
                    stFileTransferInfo.m_szDestinationIPAddress = strSubPCIPAddress;
                    stFileTransferInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_FIleDstPCInitiationInfo;
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(strMainPCIPAddress, stFileTransferInfo);
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage -> Send info to Main PC -> stFileTransferInfo.m_szDestinationIPAddress :[{0}], stFileTransferInfo.m_nFileTransferInfoType:[{1}]", stFileTransferInfo.m_szDestinationIPAddress, stFileTransferInfo.m_nFileTransferInfoType);
                    Logger.Tracer_Log(strTrace);
                }
                else
                {
                    m_stFileTransferSharedInfo.m_szDestinationIPAddress = strMainPCIPAddress;

                    // The source checked here is whatever m_stFileTransferSharedInfo holds at this
                    // point, for example the main-PC address stored by the start branch above.
                    bool bRetVal = IsNextDragDropAllowedWithSourceOrDestination(m_stFileTransferSharedInfo.m_szDestinationIPAddress, m_stFileTransferSharedInfo.m_szSourceIPAddress);
                    if (bRetVal == false)
                    {
                        // A refusal is reported back only when the two addresses differ. The
                        // notice carries the try-again text in the unique-address field. When the
                        // main PC is both source and destination, the pair is refused and nothing
                        // is sent.
                        if (m_stFileTransferSharedInfo.m_szDestinationIPAddress != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                        {
                            DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfoLoacl = new DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                            stFileTransferInfoLoacl.InitializeInfo();

                            stFileTransferInfoLoacl.m_szDestinationIPAddress = m_stFileTransferSharedInfo.m_szDestinationIPAddress;
                            stFileTransferInfoLoacl.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;
                            stFileTransferInfoLoacl.m_szUniqueAddress = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                            stFileTransferInfoLoacl.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_NextFTAreNotAllowedSrcOrDstPCFTProgress;
                            m_objConnectionManager.SendFileTranferInfoToConnectedPC(m_stFileTransferSharedInfo.m_szSourceIPAddress, stFileTransferInfoLoacl);
                        }
                        return lDefaultReturnValue;
                    }
                    // The field is set to the clipboard-paste action, so
                    // OnReceiveClipboardPasteRegistredMessage takes the hot-key route for this
                    // transfer.
                    m_nFileMouseDragDrop = (int)DualControllerCommon.T_E_FILE_TRANSFER_ACTION.eFileType_AppClipBoardPaste;
                    OnReceiveClipboardPasteRegistredMessage(m_nFileMouseDragDrop, m_stFileTransferSharedInfo);
                    //To avoid source address entry, it could lead interrupted drag and drop
                    if (!m_DictonaryFileTransferInfo.ContainsKey(m_stFileTransferSharedInfo.m_szDestinationIPAddress))
                    {
                        // ContainsKey is checked before Add because Dictionary.Add throws on a
                        // duplicate key. An existing entry for this destination keeps its original
                        // source.
                        m_stFileTransferSharedInfo.m_nFileTransferInprogress = (int)DualControllerCommon.T_E_FILE_TRANSFER_STATE.eFileType_Progress;
                        m_DictonaryFileTransferInfo.Add(m_stFileTransferSharedInfo.m_szDestinationIPAddress, m_stFileTransferSharedInfo.m_szSourceIPAddress);
                    }
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage -> File Transfer started in Main PC ->  m_stFileTransferSharedInfo.m_szDestinationIPAddress :[{0}]", m_stFileTransferSharedInfo.m_szDestinationIPAddress);
                    Logger.Tracer_Log(strTrace);
                    string macAddress = MainPCName.Text;
                    // The unique address is set to "0" and the info type becomes FileInfo before
                    // the shared info is sent back to the source PC.
                    m_stFileTransferSharedInfo.m_szUniqueAddress = "0";
                    m_stFileTransferSharedInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_FileInfo;
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(m_stFileTransferSharedInfo.m_szSourceIPAddress, m_stFileTransferSharedInfo);
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage -> Send Main PC name to source PC m_stFileTransferSharedInfo.m_szSourceIPAddress[{0}], m_stFileTransferSharedInfo.m_szUniqueAddress:[{1}]", m_stFileTransferSharedInfo.m_szSourceIPAddress, m_stFileTransferSharedInfo.m_szUniqueAddress);
                    Logger.Tracer_Log(strTrace);
                }
            }
            else if (nFileTransferInfoType == (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Completed)
            {
                // Completion. A sub PC reports that it has finished receiving. The main PC clears
                // the first table entry whose source is the main PC.
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                {
                    stFileTransferInfo.m_szSourceIPAddress = strSubPCIPAddress;
                    stFileTransferInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Completed;
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(strMainPCIPAddress, stFileTransferInfo);
                    strTrace = string.Format("OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage -> eFileType_Complete -> send info to Main PC File Transfer is completed on Destination Sub PC-> stFileTransferInfo.m_szDestinationIPAddress:[{0}]", stFileTransferInfo.m_szDestinationIPAddress);
                    Logger.Tracer_Log(strTrace);

                }
                else
                {

                    string strDestPCIPKey = "";
                    // Only the key is recorded inside the loop, and removal happens after it.
                    // Removing during enumeration of Keys would make the enumerator throw
                    // InvalidOperationException.
                    foreach (String strDestinationIPAddress in m_DictonaryFileTransferInfo.Keys)
                    {
                        string strSourcePC = m_DictonaryFileTransferInfo[strDestinationIPAddress];
                        if (strSourcePC == strMainPCIPAddress)
                        {
                            strDestPCIPKey = strDestinationIPAddress;
                            break;
                        }


                    }

                    // An empty key means no entry had the main PC as its source, so the table is
                    // left as it is.
                    if (strDestPCIPKey != "")
                    {
                        m_DictonaryFileTransferInfo.Remove(strDestPCIPKey);
                    }
                }
            }

            return lDefaultReturnValue;
        }

        private long OnRecievedMasterPCLocationInSubPCRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lDefaultReturnValue = 1;
            // lParam carries the main PC's left or right position as an integer, not a pointer.
            // The value is stored in m_nMainPCLeftRightPosition as received.
            int MasterPCLeftRight = (int)lParam;


            m_nMainPCLeftRightPosition = MasterPCLeftRight;
            return lDefaultReturnValue;
        }

    }
}
