/*
 * Implements the part of the main window that selects the USB-C monitor, moves keyboard and mouse
 * control between the monitor and a mobile device, sends one-character commands to the mobile
 * side, and turns file-transfer window messages into progress-bar and balloon updates.
 * IsMonitorConfigValid probes every available display over DDC/CI and leaves a DDC/CI session open
 * on the single USB-C monitor, which later ShiftKMToMobile and ShiftKMToMonitor calls act on.
 * File-transfer messages arrive through OnReceiveFileTransferTotalFileCountMessage and
 * OnReceiveFileTransferBallonMessage and share the count, size and progress fields that
 * DisplayFileTransferBalloonMessage updates. Popups and SetFileDirOverWriteOption carry the user's
 * overwrite choice back to the file-transfer server window. SetDelayForMouseEdgeDetection guards
 * the hand-off to the mobile device with a mutex and a re-check of the transfer flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dual_Controller;
using Dual_Controller.WindowsMsg;
using Dual_Controller.Win32APIPorting;
using System.Drawing;
using Dual_Controller.DCStackAPI;
using npsLogger;
using DualDual_Controller.Common;
using static DualDual_Controller.Common.DualControllerCommon;
using System.Threading;
using DualController.DDCCISDKCommand;
using Microsoft.Win32;
using Dual_Controller.EdgeHandler;
using Dual_Controller_2._0.PopUpWindow;
using Dual_Controller_2._0.UIConstants;
using System.IO;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////////////
        public T_E_DC_SUPPORTED_MONITOR_CONFIG IsMonitorConfigValid()
        {
            //Clear the previous status.
            UIStatusManager.m_listMonitorDDCCIInfo.Clear();
            // With the list cleared just above, this resets the selection so that a rejected
            // configuration leaves no stale USB monitor behind, and it makes the list hold exactly
            // one entry per display ID, which the counting loop below needs because it indexes the
            // list by the same i.
            UIStatusManager.m_stCurrentUSBMonitorConfig.Clear();

            string strLog = "";
            strLog = string.Format(">>>>>>>>>>>>>>>AutoEdgeHandler.m_listAvilableDisplayIDs.Count() is ==== {0}",AutoEdgeHandler.m_listAvilableDisplayIDs.Count());
            Logger.Tracer_Log(strLog);

            // One DDC/CI probe per display ID, in list order; the entry for display i always lands
            // at index i of m_listMonitorDDCCIInfo.
            for (int i = 0; i < AutoEdgeHandler.m_listAvilableDisplayIDs.Count(); i++)
            {
                T_S_DDCIMonitorInfo objMonInfo = new T_S_DDCIMonitorInfo();
                objMonInfo.iMonitorID = AutoEdgeHandler.m_listAvilableDisplayIDs[i];

                // The first initialization attempt; its result decides whether the USB-C query can
                // be made straight away or the retry path is needed.
                objMonInfo.bIsDDCCIInitialized = m_objDDCCICommunication.InitializeDDCCI(objMonInfo.iMonitorID);

                if (objMonInfo.bIsDDCCIInitialized == true)
                {
                    // The USB-C capability is only queried while a DDC/CI session is open on this
                    // monitor, so a monitor that never initializes keeps whatever USB flag the new
                    // T_S_DDCIMonitorInfo starts with.
                    objMonInfo.bIsUSBSupportedMonitor = m_objDDCCICommunication.IsUSB_C_SupportedMonitor();
                }
                else
                {
                    // The failed session is uninitialized before each new attempt, so every retry
                    // starts from a closed state.
                    m_objDDCCICommunication.UnInitializeDDCCI();

                    // Up to six more attempts, so a monitor gets at most seven tries in all; the
                    // loop stops at the first success after recording the USB-C result.
                    for (int iRetryCount = 0; iRetryCount < 6; iRetryCount++)
                    {
                        objMonInfo.bIsDDCCIInitialized = m_objDDCCICommunication.InitializeDDCCI(objMonInfo.iMonitorID);

                        if (objMonInfo.bIsDDCCIInitialized == true)
                        {
                            objMonInfo.bIsUSBSupportedMonitor = m_objDDCCICommunication.IsUSB_C_SupportedMonitor();
                            break;
                        }
                        m_objDDCCICommunication.UnInitializeDDCCI();
                    }
                }

                // A successful session is closed again here so that the next display's
                // InitializeDDCCI starts fresh; only the chosen USB monitor is reopened after the
                // loop.
                if (objMonInfo.bIsDDCCIInitialized == true)
                {
                    m_objDDCCICommunication.UnInitializeDDCCI();
                }

                // Monitors that never initialized are still added, with bIsDDCCIInitialized false,
                // so positions in the list stay aligned with the display IDs.
                UIStatusManager.m_listMonitorDDCCIInfo.Add(objMonInfo);
            }

            int iTotalUSBMonitorConnected = 0;
            int iTotalDDCCIMonitorConnected = 0;
            int iUSBMonitorPosition = 0;

            // Counts DDC/CI and USB-C monitors in one pass; iUSBMonitorPosition ends up holding
            // the index of the last USB-C monitor seen, which only matters when exactly one was
            // found.
            for (int i = 0; i < AutoEdgeHandler.m_listAvilableDisplayIDs.Count(); i++)
            {
                if (UIStatusManager.m_listMonitorDDCCIInfo.ElementAt(i).bIsUSBSupportedMonitor == true)
                {
                    iUSBMonitorPosition = i;
                    iTotalUSBMonitorConnected = iTotalUSBMonitorConnected + 1;
                }

                if (UIStatusManager.m_listMonitorDDCCIInfo.ElementAt(i).bIsDDCCIInitialized == true)
                {
                    iTotalDDCCIMonitorConnected = iTotalDDCCIMonitorConnected + 1;
                }
            }

            strLog = string.Format(">>>>>>>>>>>>>>>iTotalDDCCIMonitor count is ==== {0}", iTotalDDCCIMonitorConnected);
            Logger.Tracer_Log(strLog);

            strLog = string.Format(">>>>>>>>>>>>>>>iTotalUSBMonitorConnected count is ==== {0}", iTotalUSBMonitorConnected);
            Logger.Tracer_Log(strLog);

            // The checks run in this order: no DDC/CI monitor at all, then no USB-C monitor, then
            // more than one. For example, with two displays where both initialize and only the
            // second reports USB-C, the counts are 2 and 1, so none of these branches is taken and
            // index 1 is selected below.
            if (iTotalDDCCIMonitorConnected == 0)
            {
                //All are DP Monitor, lets process the DP monitor scenario.
                return T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor;
            }
            else if (iTotalUSBMonitorConnected == 0) //If no CDP supported monitor and DDCCI supported monitor connected.
            {
                //It may beDual HDMI monitors.
                return T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor;
            }
            else if (iTotalUSBMonitorConnected > 1) //if both are CDP monitor
            {
                //No support for Dual CDP Monitor for R.
                return T_E_DC_SUPPORTED_MONITOR_CONFIG.eUSBMonitor_More_Than_One;
            }

            // Only reached when exactly one USB-C monitor was found, so iUSBMonitorPosition points
            // at that monitor's entry.
            UIStatusManager.m_stCurrentUSBMonitorConfig = UIStatusManager.m_listMonitorDDCCIInfo.ElementAt(iUSBMonitorPosition);
            // This session is left open on purpose; the later keyboard/mouse switching calls on
            // m_objDDCCICommunication act on it. The result of this call does not change the
            // returned value.
            m_objDDCCICommunication.InitializeDDCCI(UIStatusManager.m_stCurrentUSBMonitorConfig.iMonitorID); //Set this monitor to actual control and any future command will go to the same monitor.

            return T_E_DC_SUPPORTED_MONITOR_CONFIG.eMonitor_Supported_Config;
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////////

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        public void SendMobileToStartFileTextTransfer(bool i_bYes)
        {
            // The command payload is a single character holding the yes/no enum value; it defaults
            // to "no" and is overwritten only when i_bYes is true.
            int usLength = 1;
            char[] MsgData = new char[usLength];
            MsgData[0] = (char)T_E_TXT_TRANSFER_MODE_INFO.eTEXT_TRANSFER_NO;
            if (i_bYes == true)
            {
                MsgData[0] = (char)T_E_TXT_TRANSFER_MODE_INFO.eTEXT_TRANSFER_YES;
            }
            // The command type goes in the first argument and the one-character payload with its
            // length after it; the other one-character senders in this file follow the same
            // pattern.
            DCAppManagerWrapper.SendDataToMobile((char)T_E_COMMAND_TYPE.eCMD_TYPE_STARTSTOP_TEXT_SHARING, 1, MsgData, (UInt32)(usLength));
        }

        /// <summary>
        /// Switches keyboard and mouse to the mobile side over the open DDC/CI session and records
        /// this in m_bIsMouseTransferedToMobileDevice, which SetDelayForMouseEdgeDetection checks
        /// to avoid switching twice.
        /// </summary>
        public void ShiftKMToMobile()
        {
            m_objDDCCICommunication.SetKMMobileSide();
            m_bIsMouseTransferedToMobileDevice = true;
        }

        /// <summary>
        /// Switches keyboard and mouse back to the monitor side, clears the mobile flag, and moves
        /// the cursor horizontally to just inside the edge it left from, keeping its current Y.
        /// </summary>
        public void ShiftKMToMonitor()
        {
            m_objDDCCICommunication.SetKMMonitorSide();
            m_bIsMouseTransferedToMobileDevice = false;

            Win32API.Win32Point globalPt = new Win32API.Win32Point(); // variable to store mouse position
            Win32API.GetCursorPos(ref globalPt); //get the global position of mouse
            int iX = globalPt.X;
            int iY = globalPt.Y;

            // The main PC location picks the edge: 0 puts the cursor
            // CONST_AUTO_EXCEPTION_EDGE_POINT pixels left of the right edge, any other value puts
            // it that far right of the left edge. With a right edge at 3840 and an offset of 10,
            // for instance, X would become 3830.
            int iMainPCLocation = UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation;
            if (iMainPCLocation == 0)
            {
                iX = AutoEdgeHandler.m_iDualMonitorRightPos - CONST_AUTO_EXCEPTION_EDGE_POINT;
            }
            else
            {
                iX = AutoEdgeHandler.m_iDualMonitorLeftPos + CONST_AUTO_EXCEPTION_EDGE_POINT;
            }

            // Only X is replaced; Y is the position read by GetCursorPos above, so the vertical
            // position survives the hand-back.
            Win32API.SetCursorPos(iX, iY);
        }

        /// <summary>
        /// Tells the mobile device which side of the sub PC it sits on; the payload is "right side"
        /// unless the connection manager reports the sub PC on the left.
        /// </summary>
        private void SendMobileEdgePositionToMobile()
        {
            T_E_SUBPC_POSITION ePosition = m_objConnectionManager.GetConnectedPCPosition();

            int usLength = 1;
            char[] MsgData = new char[usLength];
            MsgData[0] = (char)T_E_POSITION_IN_SUBPC.eRIGHT_SIDE_OF_SUBPC;
            if (ePosition == T_E_SUBPC_POSITION.eSubPCInLeftSide)
            {
                MsgData[0] = (char)T_E_POSITION_IN_SUBPC.eLEFT_SIDE_OF_SUBPC;
            }
            DCAppManagerWrapper.SendDataToMobile((char)T_E_COMMAND_TYPE.eCMD_TYPE_SEND_EDGE_POSITION, 1, MsgData, (UInt32)usLength);
        }

        /// <summary>
        /// Sends the monitor's current PBP mode to the mobile device only when the DDC/CI query
        /// succeeds; on failure nothing is sent.
        /// </summary>
        private void SendPBPModeToMobile()
        {
            int iPCPosition = 0;
            bool bRet = m_objDDCCICommunication.GetCurrentPBPMode(ref iPCPosition);
            if (bRet)
            {
                int usLength = 1;
                char[] MsgData = new char[usLength];
                // The integer filled in by GetCurrentPBPMode is narrowed to a single char for the
                // one-character payload.
                MsgData[0] = (char)iPCPosition;
                DCAppManagerWrapper.SendDataToMobile((char)T_E_COMMAND_TYPE.eCMD_SEND_PBP_MODE, 1, MsgData, (UInt32)usLength);
            }
        }

        /// <summary>
        /// Sends the input-recover flag with the wake-up/toggle-off command, then updates the
        /// monitor side about the mobile disconnection; the message goes out before that monitor
        /// update.
        /// </summary>
        private void SendMainPCToggleOffToMobile()
        {
            int usLength = 1;
            char[] MsgData = new char[usLength];
            MsgData[0] = (char)T_E_DISPLAY_INPUT_RECOVER_FLAG.eDISPLAY_INPUT_RECOVER;
            DCAppManagerWrapper.SendDataToMobile((char)T_E_COMMAND_TYPE.eCMD_TYPE_WAKEUP_TOGGLE_OFF_MAIN_PC, 1, MsgData, (UInt32)usLength);
            UpdateMobileDisconnectionToMonitor();
        }

        /// <summary>
        /// A one-character buffer is allocated but the length passed is 0, so the command type
        /// alone carries the display-change event.
        /// </summary>
        private void SendDisplayChangeEventToMobile()
        {
            int usLength = 1;
            char[] MsgData = new char[usLength];
            DCAppManagerWrapper.SendDataToMobile((char)T_E_COMMAND_TYPE.eCMD_TYPE_SEND_DISPLAY_CHANGE_EVENT, 1, MsgData, (UInt32)0);
        }

        ////////////////////////////////////////////////////////////////
        // File transfer Message Handlers.

        long OnReceiveFileTransferUpdateUIMessage(IntPtr wParam, IntPtr lParam)
        {
            // Always reports DCWINMSG_OPERATION_PASS; the wParam and lParam values are only
            // formatted into a string and drive no UI change.
            long lRetVal = (long)T_DC_UI_RETVAL.DCWINMSG_OPERATION_PASS;
            int nwParam = (int)wParam;
            int nlParam = (int)lParam;

            string strLog = string.Format("Message from File Transfer wParam:[{0}], lParam:[{1}]", nwParam, nlParam);
            return lRetVal;
        }

        /// <summary>
        /// wParam carries the total number of files for the new transfer and lParam says whether
        /// this is a file transfer; every per-transfer counter is reset before the mode check, so a
        /// new count always starts progress from zero.
        /// </summary>
        long OnReceiveFileTransferTotalFileCountMessage(IntPtr wParam, IntPtr lParam)
        {
            long lRetVal = (long)T_DC_UI_RETVAL.DCWINMSG_OPERATION_PASS;
            int nwParam = (int)wParam;
            int nlParam = (int)lParam;

            m_nTotalFileCount = nwParam;
            m_nCurrentFileCount = 0;
            m_nFileTotalSizeInMB = 0;
            m_nFileTotalSizeInKB = 0;
            m_nSingleProgressBarSizeInKB = 0;

            string strMessage = "";

            // The progress UI is only touched for file transfers; any other lParam value leaves
            // the labels and bars untouched but still resets the counters above.
            if (nlParam == (int)T_E_TXT_FILEPATH_TRANSFER.eFILE_TRANSFER)
            {
                // Main PC and mobile modes share the main PC label and bar; sub PC mode uses its
                // own pair; any other mode updates nothing.
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode
                    || UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                {
                    strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTInProgress;
                    MainPCFileTransferLabel.Content = GetFileTransferPCNamePair() + strMessage;
                    // A count of zero shows the bar status as 0 of 0; otherwise it starts at file
                    // 1 of the total, for example 1 of 3.
                    if (m_nTotalFileCount == 0)
                    {
                        ShowPCProgressBarStatus(0, m_nTotalFileCount);
                    }
                    else
                    {
                        ShowPCProgressBarStatus(1, m_nTotalFileCount);
                    }

                    MainPCFTProgressBar.Value = (double)0;
                }
                else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                {
                    strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTInProgress;
                    SubPCFileTransferLabel.Content = GetFileTransferPCNamePair() + strMessage;
                    if (m_nTotalFileCount == 0)
                    {
                        ShowSubPCProgressBarStatus(0, m_nTotalFileCount);
                    }
                    else
                    {
                        ShowSubPCProgressBarStatus(1, m_nTotalFileCount);
                    }

                    SubPCFTProgressBar.Value = (double)0;
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Handles each file-transfer notification kind: it updates shared counters and progress
        /// bars, opens popups for decisions, and decides whether a balloon is shown. A balloon
        /// appears only when the chosen message is non-empty and bShow is still true at the end.
        /// </summary>
        private void DisplayFileTransferBalloonMessage(T_E_FILETRANSFER_BALLOON_MESSAGE eMsgType, int nlParam = 0)
        {
            string strMessage = "";
            bool bShow = true; //Display message mostly is enabled. Only for EndCount message, it is diabled as progress is handled through another handler otherwise it will display it 2 times.

            switch (eMsgType)
            {
                // End of the whole transfer. When lParam is the ignore-count marker, the bar and
                // completion text are left alone and the balloon is suppressed, because progress
                // for that case is reported through another handler.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferEnd:
                    {
                        m_nFileTransferInPtogress = 0;
                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode
                            || UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                        {
                            if (nlParam != (int)T_E_FILETRANSFER_BALLOON_COUNT.eBallonFileTransferIgnoreCount)
                            {
                                SetMainPCFTProgress(100);
                                ShowMainPCFileTransferCompletedText(m_nTotalFileCount);
                            }
                        }
                        else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                        {
                            if (nlParam != (int)T_E_FILETRANSFER_BALLOON_COUNT.eBallonFileTransferIgnoreCount)
                            {
                                SetSubPCFTProgress(100);
                                ShowSubPCFileTransferCompletedText(m_nTotalFileCount);
                            }
                        }

                        // Reports the end of the operation through the shared-data handler with
                        // the status operation; the error path below makes the same call so both
                        // end states are announced the same way.
                        int nwParam = (int)DCWin32APIWindowsMsg.START_END_FILETRANSFER_OPERATION;
                        int nlParam1 = (int)T_E_FILETRANSFER_OPERATION.FILETRANSFER_STATUS;
                        OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage((IntPtr)nwParam, (IntPtr)nlParam1);

                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTCompleted;
                        if (nlParam == (int)T_E_FILETRANSFER_BALLOON_COUNT.eBallonFileTransferIgnoreCount)
                        {
                            bShow = false;
                        }
                        else
                        {
                            bShow = true;
                        }

                        break;
                    }
                // Clears the global transfer flag and posts, rather than sends, the status message
                // to this window, so the status handler runs later from the message queue instead
                // of inside this call.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileNoStatus:
                    {
                        g_bFileTransferStatus = false;
                        Win32API.PostMessage(m_Handle, (int)DCWinMsg.WM_FILEMANAGER_RECEIVE_FILE_TRANSFER_STATUS_MESSAGE, (IntPtr)0, (IntPtr)0);
                        break;
                    }
                // Start of one file. lParam is its size in MB, converted to KB and split into 100
                // steps, one per percent. For example 50 MB gives 51200 KB and a step of 512 KB; 1
                // MB gives 1024 KB and, by integer division, a step of 10 KB.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferStarted:
                    {
                        m_nFileTotalSizeInMB = 0;
                        m_nFileTotalSizeInKB = 0;
                        m_nFileTotalSizeInMB = nlParam;
                        m_nFileTotalSizeInKB = m_nFileTotalSizeInMB * 1024;
                        m_nSingleProgressBarSizeInKB = m_nFileTotalSizeInKB / 100;
                        m_nCurrentFileProgress = 0;
                        m_nFileTransferInPtogress = 1;

                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode
                            || UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                        {
                            // The file counter is incremented before being shown, so the first
                            // file displays as 1 of the total.
                            ShowPCProgressBarStatus(++m_nCurrentFileCount, m_nTotalFileCount);
                            MainPCFTProgressBar.Value = (double)m_nCurrentFileProgress;
                        }
                        else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                        {
                            ShowSubPCProgressBarStatus(++m_nCurrentFileCount, m_nTotalFileCount);
                            SubPCFTProgressBar.Value = (double)m_nCurrentFileProgress;
                        }

                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTStarted;

                        // Only the first file's start shows a balloon; later files in the same
                        // batch only update the bar.
                        if (m_nCurrentFileCount == 1)
                        {
                            bShow = true;
                        }
                        else
                        {
                            bShow = false;
                        }
                        break;
                    }
                // lParam is the amount of KB added since the last message and accumulates in
                // m_nCurrentFileProgress until it reaches one step.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferInProgress:
                    {
                        int nFileAddedProgress = nlParam;
                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTInProgress;

                        m_nCurrentFileProgress = m_nCurrentFileProgress + nFileAddedProgress;

                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode
                            || UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                        {
                            // At most one percent is added per message and one step is subtracted,
                            // so any surplus carries over. With a 512 KB step, a 1500 KB update
                            // moves the bar by 1 and leaves 988 KB for later messages. With a size
                            // of 0 MB the step is 0, so every update adds one percent.
                            if (m_nCurrentFileProgress >= m_nSingleProgressBarSizeInKB)
                            {

                                int nCurrentActualProgressValue = (int)MainPCFTProgressBar.Value;
                                SetMainPCFTProgress(nCurrentActualProgressValue + 1);
                                m_nCurrentFileProgress = m_nCurrentFileProgress - m_nSingleProgressBarSizeInKB;
                            }

                            MainPCFileTransferLabel.Content = GetFileTransferPCNamePair() + strMessage;
                        }
                        else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                        {
                            if (m_nCurrentFileProgress >= m_nSingleProgressBarSizeInKB)
                            {
                                int nCurrentActualProgressValue = (int)SubPCFTProgressBar.Value;
                                SetSubPCFTProgress(nCurrentActualProgressValue + 1);
                                m_nCurrentFileProgress = m_nCurrentFileProgress - m_nSingleProgressBarSizeInKB;
                            }

                            SubPCFileTransferLabel.Content = GetFileTransferPCNamePair() + strMessage;
                        }
                        bShow = false;
                        break;
                    }
                // Completion of the current file fills the bar to 100 and shows the completed text
                // for the total count; no balloon is shown here.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferCompleted:
                    {
                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode
                            || UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                        {
                            SetMainPCFTProgress(100);

                            ShowMainPCFileTransferCompletedText(m_nTotalFileCount);
                        }
                        else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                        {
                            SetSubPCFTProgress(100);

                            ShowSubPCFileTransferCompletedText(m_nTotalFileCount);
                        }

                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTCompleted;
                        bShow = false;
                        break;
                    }
                // Clears the global transfer flag and posts the status message to this window, the
                // same hand-off as the no-status case.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferFileCopyNewStatusUpdate:
                    {
                        strMessage = "File transfer is completed. The file is copied to Desktop of PC.";
                        bShow = false;
                        // After File transfer is ended. Update the UI status.
                        g_bFileTransferStatus = false;

                        Win32API.PostMessage(m_Handle, (int)DCWinMsg.WM_FILEMANAGER_RECEIVE_FILE_TRANSFER_STATUS_MESSAGE, (IntPtr)0, (IntPtr)0);
                        break;
                    }
                // The overwrite decision is handed to a popup; the popup is modeless, so this case
                // returns before the user answers and the answer comes back separately.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusAlreadyExist:
                    {
                        strMessage = "File already exist at destination path. Do you want to override?";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.OverrideFileConfirmationScreen);
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusDirectoryAlreadyExist:
                    {
                        strMessage = "Directory already exist at destination path. Do you want to override?";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.OverrideDirConfirmationScreen);
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusNoSpaceAtDestinationForFile:
                    {
                        strMessage = "Enough disk space is not available for file transfer.";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.NoSpaceOnServerPathScreen);
                        bShow = false;
                        break;
                    }
                // Cancellation only clears the in-progress flag; the progress bars are left as
                // they are.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferCancelled:
                    {
                        m_nFileTransferInPtogress = 0;
                        strMessage = "File Tranfer is cancelled.";
                        bShow = false;
                        break;
                    }
                // Error during transfer: sub PC mode hides the sub PC bar and every other mode
                // hides the main PC bar, then the end of the operation is reported and a balloon
                // names the PC pair with the failure text.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferErrorDuringTransfer:
                    {
                        m_nFileTransferInPtogress = 0;
                        if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
                        {
                            HideSubPCProgressBarStatus();
                        }
                        else
                        {
                            HidePCProgressBarStatus();
                        }

                        int nwParam = (int)DCWin32APIWindowsMsg.START_END_FILETRANSFER_OPERATION;
                        int nlParam1 = (int)T_E_FILETRANSFER_OPERATION.FILETRANSFER_STATUS;
                        OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage((IntPtr)nwParam, (IntPtr)nlParam1);

                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                        strMessage = GetFileTransferPCNamePair() + strMessage;
                        bShow = true;
                        break;
                    }
                // Network and unknown errors clear the in-progress flag and show a balloon, but,
                // unlike the error-during-transfer case, they do not hide the bars or report the
                // end of the operation.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusNetworkError:
                    {
                        strMessage = "File Tranfer is cancelled because of network error.";
                        m_nFileTransferInPtogress = 0;
                        bShow = true;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileNoSelectedPath:
                    {
                        strMessage = "File is coping to the [Default location] as no location is selected for Paste operation.";
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusUnknownError:
                    {
                        strMessage = "File Transfer cancelled because of unknown error.";
                        m_nFileTransferInPtogress = 0;
                        bShow = true;
                        break;
                    }
                // Aborted overwrites clear the in-progress flag without a balloon; the
                // overwrite-started cases below leave the flag unchanged.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusFileOverriteAborted:
                    {
                        strMessage = "File overwrite aborted by user.";
                        m_nFileTransferInPtogress = 0;
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusDirectoryOverriteAborted:
                    {
                        strMessage = "Directory overwrite aborted by user.";
                        m_nFileTransferInPtogress = 0;
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusFileOverriteStarted:
                    {
                        strMessage = "File overwrite Started.";
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileStatusDirectoryOverriteStarted:
                    {
                        strMessage = "Directory overwrite Started.";
                        bShow = false;
                        break;
                    }

                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonLocalCopyIsCopiedByUser:
                    {
                        strMessage = "User already copied text in local clipboard. To proceed with file transfer please reset the clipboard content.";
                        bShow = false;

                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferAlreadyIsInProgress:
                    {
                        strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                        bShow = false;

                        break;
                    }
                // Cases that set an empty message never produce a balloon, even though bShow keeps
                // its default of true, because the final check requires a non-empty message.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eMessageAlreadySuBPCConnectionInProgress:
                    {
                        strMessage = "";
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileProgressStatusMessage:
                    {
                        strMessage = "";
                        break;
                    }
                // The size, count and depth limit cases each open their own popup type and
                // suppress the balloon; the message text is never shown.
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferMaxmiumFileSize:
                    {
                        strMessage = "File Size is more than 2 GB.";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.MaxFileSizeScreen);
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTranfserMaximumNumber:
                    {
                        strMessage = "Total number of files or folder are larger than 10.";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.MaxNumberFilesOrFoldersScreen);
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferMaximumFolderDepth:
                    {
                        strMessage = "Folder depth is more than 10.";
                        FileTransferOverWriteOptionFromPopup((int)Dual_Controller_2._0.PopUpWindow.WindowType.MaxFolderDepthScreen);
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonTextStatusClipboardDataExist:
                    {
                        strMessage = "Text transfer aborted by user.";
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonTextStatusNotSupportedFormat:
                    {
                        strMessage = "Unsupported format for text transfer.";
                        bShow = false;
                        break;
                    }
                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonTextStatusSizeExceedingLimit:
                    {
                        strMessage = "Text size is exceeding maximum limit.";
                        bShow = false;
                        break;
                    }

                case T_E_FILETRANSFER_BALLOON_MESSAGE.eBallonFileTransferFileNameUpdate:
                    {
                        strMessage = "";
                        break;
                    }
                default:
                    {
                        strMessage = "";
                        break;
                    }
            }

            // Both conditions must hold: a non-empty message and bShow; the balloon is shown with
            // the fixed title and a duration argument of 1000.
            if (strMessage.Length > 0)
            {
                if (bShow == true)
                {
                    ShowBalloonMessage(strMessage, @"Dual Controller", 1000);
                }
            }
        }

        /// <summary>
        /// Window-message entry point for file-transfer notifications: wParam is cast to the
        /// notification kind and lParam is passed on as the kind-specific value (size in MB, added
        /// KB, or the ignore-count marker). It always returns DCWINMSG_OPERATION_PASS.
        /// </summary>
        long OnReceiveFileTransferBallonMessage(IntPtr wParam, IntPtr lParam)
        {
            long lRetVal = (long)T_DC_UI_RETVAL.DCWINMSG_OPERATION_PASS;
            T_E_FILETRANSFER_BALLOON_MESSAGE nwParam = (T_E_FILETRANSFER_BALLOON_MESSAGE)((int)wParam);
            int nlParam = (int)lParam;

            DisplayFileTransferBalloonMessage(nwParam, nlParam);

            return lRetVal;
        }
        // File transfer Message Handlers.
        ////////////////////////////////////////////////////////////////

        public void SetFileDirOverWriteOption(int nOptionVal)
        {
            // The option is stored first so that the value forwarded below is always the one just
            // chosen.
            m_nFileDirOverWriteOption = nOptionVal;
            // An aborted overwrite or a lack of space on the server ends the transfer: the
            // in-progress flag is cleared, both progress bars are hidden whatever the mode, and
            // the end of the operation is reported.
            if (m_nFileDirOverWriteOption == (int)T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_OVER_WRITE_ABORTED
                || m_nFileDirOverWriteOption == (int)T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_NOT_ENOUGH_SPACE_ON_SERVER)
            {
                //Reset all the operation.
                m_nFileTransferInPtogress = 0;
                HidePCProgressBarStatus();
                HideSubPCProgressBarStatus();

                int nwParam = (int)DCWin32APIWindowsMsg.START_END_FILETRANSFER_OPERATION;
                int nlParam = (int)T_E_FILETRANSFER_OPERATION.FILETRANSFER_STATUS;
                OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage((IntPtr)nwParam, (IntPtr)nlParam);
            }

            IntPtr hWnd_child = IntPtr.Zero;
            // The file-transfer server window is located by its exact title, and the user's option
            // is sent to it in wParam; SendMessage waits until that window has processed it.
            hWnd_child = Win32API.FindWindow(null, "DualControlFileTransferApp_SERVER_{307F8E3E-6A75-4350-AB30-5172D62949BA}");
            Win32API.SendMessage(hWnd_child, (int)DCWinMsg.WM_UPDATE_FILETRANSFER_UISELECTION_OPTION_MESSAGE, (IntPtr)m_nFileDirOverWriteOption, IntPtr.Zero);
        }

        /// <summary>
        /// Dims the main window with the shadow window and opens a popup of the given type owned by
        /// the application's main window and centered on it. Show is modeless, so this returns 0 at
        /// once without waiting for the user's choice.
        /// </summary>
        int FileTransferOverWriteOptionFromPopup(int nPopupType)
        {
            int lRetVal = 0;

            ShowShadowWindow();

            PopUpWindow lPopUp = new PopUpWindow(this, nPopupType, true);
            lPopUp.Owner = Application.Current.MainWindow;
            lPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lPopUp.Show();

            return lRetVal;
        }

        /// <summary>
        /// Finds the first list entry whose second TextBlock text equals the given string, clears
        /// the remembered selection if it pointed at that entry, removes it from the history data,
        /// saves the history, and removes it from the list box.
        /// </summary>
        private void RemoveGivenIPDeviceFromList(string strIPToBeRemoved)
        {
            for (int i = 0; i < PCListBox.Items.Count; i++)
            {
                StackPanel _CurrentStackPanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                // Each entry is expected to be a StackPanel whose first child is a TextBlock tag
                // and whose second child is a TextBlock label; header rows (History, Discovered,
                // No device) are skipped by their tag text.
                TextBlock _TagTxtBlock = _CurrentStackPanel.Children[0] as TextBlock;
                //Ignore the History, Discovered and device not available tag in listbox for other IPs.
                if (_TagTxtBlock.Text == Dual_Controller_2._0.Properties.Resources.History
                    || _TagTxtBlock.Text == Dual_Controller_2._0.Properties.Resources.Discovered
                    || _TagTxtBlock.Text == Dual_Controller_2._0.Properties.Resources.NoDevice)
                {
                    continue;
                }
                TextBlock _LabelTxtBlock = _CurrentStackPanel.Children[1] as TextBlock;

                string strIPValue = _TagTxtBlock.Text;
                string strIPLabel = _LabelTxtBlock.Text;
                if (strIPToBeRemoved == strIPLabel)
                {
                    // Resets the remembered selection index to -1 when the removed entry was the
                    // selected one, so it no longer refers to an entry that has been removed.
                    if (m_nPrevSelectedIndex == i)
                    {
                        m_nPrevSelectedIndex = -1;
                    }

                    string strCorrespondingLabelName = "";
                    // The history list is updated before SaveSubPCMobileHistoryDataToConfigFile
                    // writes it out, so the saved file already leaves out this entry.
                    UpdateListToDeleteDataFromHistoryConfigFile(strIPToBeRemoved, ref strCorrespondingLabelName);

                    //Update the history data to config file.
                    SaveSubPCMobileHistoryDataToConfigFile();

                    // The loop stops right after RemoveAt, so later indexes, which would shift
                    // down by one, are never visited.
                    PCListBox.Items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Closing the authentication popup counts as a rejection: the status is set, the rejection
        /// ack is sent using pSubPCInfo, and only after that is pSubPCInfo cleared, so the ack
        /// still carries the sub PC's details. The control state, key info and authentication flag
        /// are reset last.
        /// </summary>
        public void SubPCAuthenticationPopUpwindowClosed()
        {
            UIStatusManager.pSubPCInfo.eConnRequestStatus = T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_REJECTED;
            m_objConnectionManager.SendAckMessageOnMasterPCRequest(ref UIStatusManager.pSubPCInfo, T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_REJECTED);
            m_objConnectionManager.SetCurrentControlledSubPCState(false);
            UIStatusManager.pSubPCInfo.Clear();
            m_objConnectionManager.ClearCurrentKeyInfo();
            UIStatusManager.m_bIsAuthenticationInProgress = false;
        }
        /// <summary>
        /// Hands control to the mobile device only when the cursor stays at the same X for
        /// m_nMouseDelayDuration milliseconds; it returns at once if control has already been
        /// handed over.
        /// </summary>
        private void SetDelayForMouseEdgeDetection()
        {
            if (m_bIsMouseTransferedToMobileDevice == true)
            {
                return;
            }

            Win32API.Win32Point globalPtOriginal = new Win32API.Win32Point(); // variable to store mouse position
            Win32API.GetCursorPos(ref globalPtOriginal); //get the global position of mouse
            // The calling thread is blocked for the whole delay; the two cursor samples around it
            // decide whether the pointer stopped or kept moving.
            Thread.Sleep(m_nMouseDelayDuration); //Delay to cross the edge.
            Win32API.Win32Point globalPt = new Win32API.Win32Point(); // variable to store mouse position
            Win32API.GetCursorPos(ref globalPt); //get the global position of mouse

            // Only X is compared, so vertical movement along the edge still counts as staying put.
            if ((globalPt.X == globalPtOriginal.X) && (m_bIsMouseTransferedToMobileDevice == false))
            {
                ////////////////////////////////////////////////////////
                m_hMouseDelayCS.WaitOne();
                // The flag is checked again after taking the mutex because another caller may have
                // completed the hand-over while this one waited; in that case the mutex is
                // released and nothing more is done.
                if (m_bIsMouseTransferedToMobileDevice == true)
                {
                    m_hMouseDelayCS.ReleaseMutex();
                    return;
                }
                else
                {
                    ShiftKMToMobile();

                    // After the switch, the clipboard text is compared with the last text sent;
                    // only changed text starts a text transfer to the mobile device, so the same
                    // text is never sent twice in a row.
                    string sClipBoardText = System.Windows.Clipboard.GetText(TextDataFormat.Text);

                    if (m_strClipBoradTextForApplication != sClipBoardText)
                    {
                        m_strClipBoradTextForApplication = sClipBoardText;
                        SendMobileToStartFileTextTransfer(true);
                    }


                }
                // Released on the normal path here; the early-return path above releases it before
                // returning, so each WaitOne is matched by exactly one release.
                m_hMouseDelayCS.ReleaseMutex();
                /////////////////////////////////////////////////////////
            }
        }
    }
}
