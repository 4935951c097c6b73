using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;       // Marshal
using System.Windows.Interop;               // WindowInteropHelper
using System.Threading;                     // Need for threads
using System.Windows.Threading;
using System.Net;
using System.Net.Sockets;
using Dual_Controller.SubPCListInfo;
using System.IO.IsolatedStorage;
using npsLogger;
using Dual_Controller_2._0.Properties;
using Dual_Controller_2._0.UIConstants;
using DualDual_Controller.Common;


namespace DualController
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void UpdateMobileLocationImageAndTextForMobileMode(int i_nMPCLocation)
        {
        }

        private void UpdateMainPCAtLeftSideStatus(int i_nLocMainPC)
        {
        }

        private void UpdateMainPCAtRightSideStatus(int i_nLocMainPC)
        {
        }
        /// <summary>
        /// Date        : May 11th 2010
        /// Description : Swap PC Button Handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainPCSubPC_Conn_SwapBtn_Click(object sender, RoutedEventArgs e)
        {
            int ToggleLocation = (-1);
            int ToggleLocation1 = 1;
            int ToggleLocation2 = 0;

            // Toggles the main PC between location 0 and 1. Any value other than 0, including a
            // negative one, flips to 0.
            if (UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation == 0)
            {
                ToggleLocation = ToggleLocation1;
            }
            else
            {
                ToggleLocation = ToggleLocation2;
            }
            
            // The page is redrawn for the new location before the shared mode state is updated.
            // The location is then written to the file for the current mode and passed to the auto
            // edge handler.
            UpdateMainPCLocationInMainPCConnectionPage(ToggleLocation);
            UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation = ToggleLocation;

            // Store the MainPCLocation Parameter value in PCConfiguration.ini File.
            // It will be used when we are changing to main PC mode.

            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                // The location is saved only for main PC mode or mobile mode. In any other mode
                // nothing is written to file, but the in-memory value has already changed.
                m_objModeInfo.SetMainPCLocationParameterValueInFileForPCToPCMode(ToggleLocation);
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                m_objModeInfo.SetMainPCLocationParameterValueInFileForPCToMobileMode(ToggleLocation);
            }
            
            // call auto edge hander and pass the Main and Sub PC Location flag .

            Dual_Controller.EdgeHandler.AutoEdgeHandler.UpdatePCLocationForAutoEdge(ToggleLocation);

            // Sub PC positions are pushed only after the app manager has started. Before that, the
            // swap only changes the UI, the file and the auto edge location.
            if (true == Dual_Controller.ConnecManager.ConnectionManager.g_bIsAppManagerInitialized)
            {
                int ToggleLocationMAIN = 1;
                int ToggleLocationSUB = 0;

                DualControllerCommon.T_E_SUBPC_POSITION e_LeftRight = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;

                // Location 0 puts the sub PC on the right and location 1 puts it on the left. Only
                // those two values map to a side. Any other value gives eSubPCIsNoSide.
                if (ToggleLocation == ToggleLocationSUB)
                {
                    e_LeftRight = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInRightSide;
                }
                else if (ToggleLocation == ToggleLocationMAIN)
                {
                    e_LeftRight = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCInLeftSide;
                }
                else
                {
                    e_LeftRight = DualControllerCommon.T_E_SUBPC_POSITION.eSubPCIsNoSide;
                }

                // The position is always set on the connection manager. It then goes out either to
                // the mobile device as an edge position or to the connected sub PC, depending on
                // the current selected mode.
                m_objConnectionManager.SetConnSubDevicePosition(e_LeftRight);

                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                {
                    // Update mobile edge position.
                    SendMobileEdgePositionToMobile();
                }
                else
                {
                    m_objConnectionManager.SetConnectedSubPCPosition(e_LeftRight);
                }
            }

            // This only hides the progress area when no transfer is in progress, so a swap during
            // a transfer leaves the progress bar showing.
            HidePCProgressBarStatus();
        }
        /// <summary>
        /// Date        : May 31 2011
        /// Description : Handled Window Size Changed Event. Added this Handler for windows transparency and hence
        /// background change issue for the script tags.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) // comes in UI thread
        {
            // Each sub PC canvas is expected to hold a name TextBlock, a connect CheckBox and a
            // remove Button, in that order, at children 0, 1 and 2. If the order changes, the "as"
            // casts give null and the Background assignments throw.
            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST subPCEntity in m_lstSubPCControls)
            {
                // Refresh the sub PC list;
                Canvas canvasControls = subPCEntity.objSubPCCanvas as Canvas;
                TextBlock subPCDeviceName = canvasControls.Children[0] as TextBlock;
                CheckBox chkBoxConnectBtn = canvasControls.Children[1] as CheckBox;
                Button removeBtn = canvasControls.Children[2] as Button;

                // change the controls transparentcy.
                subPCDeviceName.Background = new SolidColorBrush(Colors.Transparent);
                chkBoxConnectBtn.Background = new SolidColorBrush(Colors.Transparent);
                removeBtn.Background = new SolidColorBrush(Colors.Transparent);
            }
        }
        /// <summary>
        /// Date        : May 13th 2010
        /// Description : Refresh Button Handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainPCConnPage_RefreshBtn_Click(object sender, RoutedEventArgs e)
        {
            // The switch is on the previous mode, not the current selected mode. Any other mode
            // does nothing except the progress-bar hide below.
            switch (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode)
            {
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode:
                    ProcessDualControllerRefresh(DualControllerCommon.T_E_DCModeInfo.eMainPCMode);
                    // The master IP is broadcast after the lists are rebuilt, so discovery replies
                    // land in the refreshed list.
                    m_objConnectionManager.BroadMasterIPAddress();
                    break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode:
                    ProcessDualControllerRefresh(DualControllerCommon.T_E_DCModeInfo.eMobileMode);
                    m_objConnectionManager.BroadMasterIPAddress();
                    break;
            }

            HidePCProgressBarStatus();
        }
        /// <summary>
        /// Date        : May 24th 2011
        /// Description : Get PC History List Return it as a List of PCList.
        /// </summary>
        /// <returns></returns>
        public static List<Dual_Controller.SubPCListInfo.HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY> GetSubPCHistoryList()
        {
            // Returns the shared static list itself, not a copy. Callers that change it change the
            // history for the whole window.
            return m_lstSubPCHistoryData;
        }
        /// <summary>
        /// Date        : Sep 1st 2010
        /// Description : Process the Dual Controller Refresh Button
        /// </summary>
        /// <returns></returns>
        private void ProcessDualControllerRefresh(DualControllerCommon.T_E_DCModeInfo i_eCurrebtSelectedMode)
        {
            // if on the sub PC, going for normal PC mode, first we must close all ongoing FIle Transfer and Remote Control.
            // To avoid this you need to broadcast DISCONNECT WITHOUT DISCOVERY
            // Diconnect some or all FILE TRANSFER sesesion
            // Disconnect Remote COntrl.
            // Clear All LIST

            if (DualControllerCommon.T_E_DCModeInfo.eMainPCMode == i_eCurrebtSelectedMode)
            {
                // stop the completed stack.
                m_objConnectionManager.ProcessSubPCDisconnectRoutineOnMasterModeChange(DualControllerCommon.T_E_DISCONNECT_EVENT_TYPE.eDisconnect_Refresh);
                // Marked disconnected, as the toggle going off marks them, so that their next
                // announcement reconnects them.
                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST subPCInfo in m_lstSubPCControls)
                {
                    ModifyConnectionStatusValueInPCConfigurationList(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                    UpdateDimmedImageForSubPCBackground(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, true);
                }
            }

            // clear the list.
            m_objConnectionManager.ClearSubPConnectionList();

            // GET ALL THE SUB PC LIST FROM PCCONIFIGURATIONINFO.INI FILE. then use normal FLOW.
            List<Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> lstSubPCPCConfigurationList = new List<Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION>();
            // The new list is replaced by the returned list on the next line, so this Clear has no
            // effect on the result.
            lstSubPCPCConfigurationList.Clear();
            lstSubPCPCConfigurationList = GetSubPCPCConfigurationList();

            foreach (Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION subPC in lstSubPCPCConfigurationList)
            {
                // The configuration entry for this machine's own IP address is skipped, so the
                // main PC is never added as its own client.
                if (subPC.strSubPCIPAddr != UIStatusManager.m_stDCCurrentModeInformation.IPAddress)
                {
                    // Add the manual entered IP to the List
                    DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION c_objConnectionInfo = new DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION();
                    c_objConnectionInfo.Clear();

                    // Connection Initiated.
                    c_objConnectionInfo.bApplyBtnStatus = 0;
                    c_objConnectionInfo.bConnStatus = 0;
                    c_objConnectionInfo.eOSType = (DualControllerCommon.T_E_OS_TYPE)subPC.eSubPCOSType;
                    c_objConnectionInfo.iCount = 0;
                    c_objConnectionInfo.strIPAddress = subPC.strSubPCIPAddr;
                    c_objConnectionInfo.strSubPCDomainName = subPC.strSubPCName;
                    c_objConnectionInfo.strSubPCUniqueID = subPC.strSubPCUniqueAddr;
                    // Entries loaded from configuration are added with the connected state and
                    // zero count and status flags. This matches how last-connected clients are
                    // restored.
                    c_objConnectionInfo.bIsState = DualControllerCommon.T_E_SUBPC_STATE.eCONNECTEDSTATE;
                    // Add the Details to the Client Connection Array
                    m_objConnectionManager.AddLastConnectedClientToList(c_objConnectionInfo);
                }
            }

            //Remove all the discovered devices in the subPC GUI List
            RemoveDiscoveredDevicesOnMainPCToggleButtonOff();

            // disable the REFRESH button.
            m_objRefreshButtonTimer.Start();
            // The refresh button stays disabled until m_objRefreshButtonTimer fires, which limits
            // how often a refresh can be repeated.
            EnableDisableMainPCPageRefreshButton (false);
        }
        /// <summary>
        /// Date        : May 24th 2011
        /// Description : Handle Window Preview KeyDown Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // It Handles Alt + F4 and F4 events.
            if ((Keyboard.Modifiers == (ModifierKeys.Alt) && e.SystemKey == System.Windows.Input.Key.F4))
            {
                // A key is marked handled, and so swallowed, only when Alt is the sole
                // modifier and the system key is F4. Other keystrokes pass through.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Main PC Progress Bar Show.
        /// </summary>
        /// <param name="i_nOnGoingFileNumber"></param>
        /// <param name="i_nTotalNumberOfFiles"></param>
        public void ShowPCProgressBarStatus(int i_nOnGoingFileNumber, int i_nTotalNumberOfFiles)
        {
            MainPCFTProgressBar.Visibility = Visibility.Visible;
            MainPCFileTransferLabel.Visibility = Visibility.Visible;

            // When the total is 0, the "(n/total)" label is hidden but its text is still set
            // below.
            if (i_nTotalNumberOfFiles == 0)
            {
                MainPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                MainPCFileTransferPercentageLabel.Visibility = Visibility.Visible;
            }

            MainPCFileTransfer_CancelBtn.Visibility = Visibility.Visible;
            MainPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Collapsed;
            MainPCFTCompletedFileNumber_TxtBlk.Visibility = Visibility.Collapsed;
            MainPCFTDownloadedLocation_TxtBlk.Visibility = Visibility.Collapsed;
            
            // make the progress bar value empty.
            MainPCFTProgressBar.Value = 0;
            // For example, file 2 of 5 shows "(2/5)".
            MainPCFileTransferPercentageLabel.Content = "(" + i_nOnGoingFileNumber + "/" + i_nTotalNumberOfFiles + ")";
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Main PC File Transfer Progress Bar Hide.
        /// </summary>
        public void HidePCProgressBarStatus()
        {
            // if the transfer is not in progress and no transferr capleted, take back to the previous mode
            if (0 == m_nFileTransferInPtogress)
            {
                MainPCFTProgressBar.Visibility = Visibility.Collapsed;
                MainPCFileTransferLabel.Visibility = Visibility.Collapsed;
                MainPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
                MainPCFileTransfer_CancelBtn.Visibility = Visibility.Collapsed;

                //  make the progress bar value empty.
                MainPCFTProgressBar.Value = 0;
                MainPCFileTransferPercentageLabel.Content = "";
                MainPCFTCompletedFileNumber_TxtBlk.Visibility = Visibility.Collapsed;
                MainPCFTDownloadedLocation_TxtBlk.Visibility = Visibility.Collapsed;
                MainPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Show Main PC File Transfer Compelted.
        /// </summary>
        /// <param name="i_nTotalFileCount"></param>
        public void ShowMainPCFileTransferCompletedText(int i_nTotalFileCount)
        {
            MainPCFTProgressBar.Visibility = Visibility.Collapsed;
            MainPCFileTransferLabel.Visibility = Visibility.Collapsed;
            MainPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
            MainPCFileTransfer_CancelBtn.Visibility = Visibility.Collapsed;

            //  make the progress bar value empty.
            MainPCFTProgressBar.Value = 0;
            MainPCFileTransferPercentageLabel.Content = "";
            MainPCFileTransferCompleted_TxtBlk.Content = "";

            String fileTransferCompletedString = Dual_Controller_2._0.Properties.Resources.ConnectionPageFTComplete;

            // The completion text is the PC name pair from GetFileTransferPCNamePair followed by
            // the localized completion string.
            MainPCFileTransferCompleted_TxtBlk.Content = GetFileTransferPCNamePair() + fileTransferCompletedString;
            MainPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Visible;

            // When the count is 0, the "(n/n)" text is hidden but still set. For example, 3 files
            // shows "(3/3)".
            if (0 == i_nTotalFileCount)
            {
                MainPCFTCompletedFileNumber_TxtBlk.Visibility = Visibility.Collapsed;
            }
            else
            {
                MainPCFTCompletedFileNumber_TxtBlk.Visibility = Visibility.Visible;
            }
            
            MainPCFTDownloadedLocation_TxtBlk.Visibility = Visibility.Visible;
            
            MainPCFTCompletedFileNumber_TxtBlk.Text = "(" + i_nTotalFileCount + "/" + i_nTotalFileCount + ")";

            // The download location text is set only in main PC mode or mobile mode. In any other
            // mode the previous text stays.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                MainPCFTDownloadedLocation_TxtBlk.Text = Dual_Controller_2._0.Properties.Resources.ConnectionPageMainPCFTDownloadLocation;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                MainPCFTDownloadedLocation_TxtBlk.Text = Dual_Controller_2._0.Properties.Resources.ConnectionPagePCMobileFTDownloadLocation;
            }
         }
        /// <summary>
        /// Date        : Apr 16th 2012 
        /// Description : Set the progress of the Progress bar via file transfer
        /// </summary>
        /// <param name="i_npercentage"></param>
        public void SetMainPCFTProgress(int i_npercentage)
        {
            // Values outside 0 to 100 are ignored, so the bar keeps its last valid value.
            if ((i_npercentage >= 0) && (i_npercentage <= 100))
            {
                MainPCFTProgressBar.Value = (int)i_npercentage;
            }
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Sub PC Progress Bar Show.
        /// </summary>
        /// <param name="i_nOnGoingFileNumber"></param>
        /// <param name="i_nTotalNumberOfFiles"></param>
        public void ShowSubPCProgressBarStatus(int i_nOnGoingFileNumber, int i_nTotalNumberOfFiles)
        {
            SubPCFTProgressBar.Visibility = Visibility.Visible;
            SubPCFileTransferLabel.Visibility = Visibility.Visible;

            // This mirrors the main PC version: a total of 0 hides the count label.
            if (i_nTotalNumberOfFiles == 0)
            {
                SubPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
            }
            else
            {
                SubPCFileTransferPercentageLabel.Visibility = Visibility.Visible;
            }
            
            SubPCFileTransfer_CancelBtn.Visibility = Visibility.Visible;
            SubPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Collapsed;
            SubPCFTCompletedFileCount_TxtBlk.Visibility = Visibility.Collapsed;
            SubPCFTCompletedLocation_TxtBlk.Visibility = Visibility.Collapsed;

            // make the progress bar value empty.
            SubPCFTProgressBar.Value = 0;
            SubPCFileTransferPercentageLabel.Content = "(" + i_nOnGoingFileNumber + "/" + i_nTotalNumberOfFiles + ")";
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Sub PC Progresss Bar Hide .
        /// </summary>
        public void HideSubPCProgressBarStatus()
        {
            // if the transfer is not in progress and no transferr capleted, take back to the previous mode
            if (0 == m_nFileTransferInPtogress)
            {
                SubPCFTProgressBar.Visibility = Visibility.Collapsed;
                SubPCFileTransferLabel.Visibility = Visibility.Collapsed;
                SubPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
                SubPCFileTransfer_CancelBtn.Visibility = Visibility.Collapsed;
                SubPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Collapsed;
                SubPCFTCompletedFileCount_TxtBlk.Visibility = Visibility.Collapsed;
                SubPCFTCompletedLocation_TxtBlk.Visibility = Visibility.Collapsed;

                // make the progress bar value empty.
                SubPCFTProgressBar.Value = 0;
                SubPCFileTransferPercentageLabel.Content = "";
            }
        }
        /// <summary>
        /// Date        : Mar 23rd 2012
        /// Description : Show Sub PC File Transfer Completed.
        /// </summary>
        /// <param name="i_nTotalFileCount"></param>
        public void ShowSubPCFileTransferCompletedText(int i_nTotalFileCount)
        {
            SubPCFTProgressBar.Visibility = Visibility.Collapsed;
            SubPCFileTransferLabel.Visibility = Visibility.Collapsed;
            SubPCFileTransferPercentageLabel.Visibility = Visibility.Collapsed;
            SubPCFileTransfer_CancelBtn.Visibility = Visibility.Collapsed;

            // make the progress bar value empty.
            SubPCFTProgressBar.Value = 0;
            SubPCFileTransferPercentageLabel.Content = "";
            SubPCFileTransferCompleted_TxtBlk.Content = "";


            String fileTransferCompletedString = Dual_Controller_2._0.Properties.Resources.ConnectionPageFTComplete;
            SubPCFileTransferCompleted_TxtBlk.Content = GetFileTransferPCNamePair() + fileTransferCompletedString;
            SubPCFileTransferCompleted_TxtBlk.Visibility = Visibility.Visible;

            if (0 == i_nTotalFileCount)
            {
                SubPCFTCompletedFileCount_TxtBlk.Visibility = Visibility.Collapsed;
            }
            else
            {
                SubPCFTCompletedFileCount_TxtBlk.Visibility = Visibility.Visible;
            }
            
            // The text is cleared and then set to the sub PC download location. There is no mode
            // check here, unlike the main PC version.
            SubPCFTCompletedLocation_TxtBlk.Text = "";
            SubPCFTCompletedLocation_TxtBlk.Text = Dual_Controller_2._0.Properties.Resources.ConnectionPageSubPCFTDownloadLocation;
            SubPCFTCompletedLocation_TxtBlk.Visibility = Visibility.Visible;
            SubPCFTCompletedFileCount_TxtBlk.Text = "(" + i_nTotalFileCount + "/" + i_nTotalFileCount + ")";
        }
        /// <summary>
        /// Date        : Apr 16th 2012 
        /// Description : Set the progress of the Progress bar via file transfer
        /// </summary>
        /// <param name="percentage"></param>
        public void SetSubPCFTProgress(int percentage)
        {
            // Values outside 0 to 100 are ignored, as in SetMainPCFTProgress.
            if ((percentage >= 0) && (percentage <= 100))
            {
                SubPCFTProgressBar.Value = (int)percentage;
            }
        }
        /// <summary>
        /// Date        : Aug 3rd, 2010
        /// Description : Cancel the Main PC File Transfer
        /// </summary>
        private void MainPCFileTransfer_CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Set a FLAG indicating that the file transfer is cancelled
            m_bFileTransferCancelButtonPressed = true;
            // Cancel the FT
            CancelMainPCFileTransfer();
        }
        /// <summary>
        /// Date        : May 4th 2011
        /// Description : Close the Main PC File Transfer for cancel button.
        /// </summary>
        public void CancelMainPCFileTransfer()
        {
            {
                IntPtr hWndFTSession = IntPtr.Zero;

                // The file transfer server window is found by its exact title. The delete message
                // is sent first, and the close message after it.
                hWndFTSession = Dual_Controller.Win32APIPorting.Win32API.FindWindow(null, "DualControlFileTransferApp_SERVER_{307F8E3E-6A75-4350-AB30-5172D62949BA}");
                Dual_Controller.Win32APIPorting.Win32API.SendMessage(hWndFTSession, (int)Dual_Controller.WindowsMsg.DCWinMsg.WM_DELETE_FILE_FROM_FILE_TRANSFER_SESSION_MESSAGE, IntPtr.Zero, (IntPtr)IntPtr.Zero);
                Dual_Controller.Win32APIPorting.Win32API.SendMessage(hWndFTSession, (int)Dual_Controller.WindowsMsg.DCWinMsg.WM_CLOSE_FILE_TRANSFER_SESSION_MESSAGE, IntPtr.Zero, (IntPtr)IntPtr.Zero);

                // The flag and counter are reset before HidePCProgressBarStatus, because that
                // method hides nothing while m_nFileTransferInPtogress is not 0.
                CloseAnyPopUpWindow();

                // Reset the flag
                g_bFileTransferStatus = false;
                m_nFileTransferInPtogress = 0;

                HidePCProgressBarStatus();

                // The shared-data handler is called with wParam 1 and lParam 5. These values are
                // the same in both cancel paths.
                int wParam = 1;
                int lParam = 5;

                // Send message to ConnectedPCAppManger
                OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage(
                    (System.IntPtr)wParam,
                    (System.IntPtr)lParam);
            }
        }
        /// <summary>
        /// Date        : Aug 3rd, 2010
        /// Description : Cancel the Sub PC File Transfer through cancel button.
        /// </summary>
        private void SubPCFileTransfer_CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Set a FLAG indicating that the file transfer is cancelled
            m_bFileTransferCancelButtonPressed = true;
            // Cancel the FT
            CancelSubPCPCFileTransfer();
        }
        /// <summary>
        /// Date        : May 4 2011
        /// Description : Cancel the Sub PC File Transfer only for cancel button.
        /// </summary>
        public void CancelSubPCPCFileTransfer()
        {
            {
                IntPtr hWndFTSession = IntPtr.Zero;
                hWndFTSession = Dual_Controller.Win32APIPorting.Win32API.FindWindow(null, "DualControlFileTransferApp_SERVER_{307F8E3E-6A75-4350-AB30-5172D62949BA}");
                Dual_Controller.Win32APIPorting.Win32API.SendMessage(hWndFTSession, (int)Dual_Controller.WindowsMsg.DCWinMsg.WM_DELETE_FILE_FROM_FILE_TRANSFER_SESSION_MESSAGE, IntPtr.Zero, (IntPtr)IntPtr.Zero);
                // The sub PC path waits 200 ms between the delete and close messages. This blocks
                // the calling thread, which is the UI thread when it comes from the button.
                System.Threading.Thread.Sleep(200);                   // Add few mili second delay befoure posting close message.
                Dual_Controller.Win32APIPorting.Win32API.SendMessage(hWndFTSession, (int)Dual_Controller.WindowsMsg.DCWinMsg.WM_CLOSE_FILE_TRANSFER_SESSION_MESSAGE, IntPtr.Zero, (IntPtr)IntPtr.Zero);

                CloseAnyPopUpWindow();

                // Reset the flag
                g_bFileTransferStatus = false;
                m_nFileTransferInPtogress = 0;

                HideSubPCProgressBarStatus();

                int wParam = 1;
                int lParam = 5;

                // Send message to ConnectedPCAppManger
                OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage(
                    (System.IntPtr)wParam,
                    (System.IntPtr)lParam);
            }
        }
        /// <summary>
        /// Date        : June 2nd 2011
        /// Description : Balloon Tip Manager.
        /// </summary>
        /// <param name="i_eMessageType"></param>
        private void DisplayBalloonMessage(DualControllerCommon.T_E_BALLOON_MESSAGE i_eMessageType)
        {
            // Every listed message type returns early when the previous mode is main PC mode.
            // Otherwise the method does nothing further.
            switch (i_eMessageType)
            {
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_No_NetworkConnection:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_NetworkConnection:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_UnSupported_Monitor:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_SUB_PC_No_Main_PC_Description:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_SUB_PC_Launch_Success:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_MAIN_PC_Launch_Success:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_MAIN_PC_TO_MOBILE_Launch_Success:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_NW_Same_IP_Address:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_MAIN_PC_UnSupported_Monitor:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_FILE_Transfer_Cancelled:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_SubPCConnectionIsDisconnected:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_MasterPCConnectionRetry:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_DirectConnectionToSubFailed:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.eBallonMultipleMainPCConnectionIsRejected:
                case DualControllerCommon.T_E_BALLOON_MESSAGE.eBallonMultipleMainPCConnectionIsAccepted:
                    {
                        if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
                        {
                            return;
                        }
                    }
                    break;
            }
        }

        private void StartPollingforConnectedIPStatus()
        {
        }
        /// <summary>
        /// Date        : May 27, 2011
        /// Description : Update the Connected IP Status
        /// </summary>
        /// <param name="bNWConnection"></param>
        public void UpdateConnectedIPConnectionStatus(bool bNWConnection)
        {
            //if IP Changed Event while TCP Connection is exchanging Data -> Delayed Update of Current IP
            //---------------------------------------------------------------------------------------------------
            m_NetworkDisConnectonCriticalSection.WaitOne();

            // On disconnect, the status is cleared first so that a second disconnect event skips
            // all teardown.
            if (!bNWConnection)
            {
                // set the status variable false
                if (UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus == true)
                {
                    // reset the status variable.
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = false;
                    npsLogger.Logger.Tracer_Log("UpdateConnectedIPConnectionStatus ------------------> False");

                    // Dual Controller changed to MainPCMode
                    if ((DualControllerCommon.T_E_DCModeInfo.eMainPCMode == UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode) || (DualControllerCommon.T_E_DCModeInfo.eMobileMode == UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode))
                    {
                        // Diable the toggle button
                        MainPCSubPC_OnOff_ChkBtn.IsEnabled = false;

                        // Cancel the existing File transfer - Added on Aug 24th 2010
                        // Clear the dictionary containing the Sending Information for diabled client ip
                        m_DictonaryFileTransferInfo.Clear();
                        // The transfer state is read before CancelMainPCFileTransfer resets it to
                        // 0. A value of 1 means a transfer was running, so the failed-transfer
                        // balloon is shown.
                        int nFileTransFerStatus = m_nFileTransferInPtogress;

                        CancelMainPCFileTransfer();

                        if (1 == nFileTransFerStatus)
                        {
                            String strFileTransferFailed = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                            ShowBalloonMessage(strFileTransferFailed, "Dual Controller", 1000);
                        }

                        // Get the previous status.
                        bool bPreviousHotKeyStatus = Dual_Controller.ConnecManager.ConnectionManager.GetPreviousHotKeyControlState();
                        // Set the edge icons disable
                        if (bPreviousHotKeyStatus)
                        {
                            // Update the Hot Key Status.
                            // Delete the Sub PC Image
                            // Remove the converyence cursor
                            // LEFT
                            SetOpacityWindow(false, Dual_Controller.EdgeHandler.AutoEdgeHandler.m_iDualMonitorXPos, Dual_Controller.EdgeHandler.AutoEdgeHandler.m_finaloriginy, Dual_Controller.EdgeHandler.AutoEdgeHandler.m_totalwidthOpacity, Dual_Controller.EdgeHandler.AutoEdgeHandler.m_totalheight);
                            // reset the Active Sub PC id
                            Dual_Controller.DCStackAPI.DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", false, DualControllerCommon.T_E_OS_TYPE.eNOOS);
                            // Reset the mouse position
                            SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter, true);
                            // Set the previous mode flag to false.
                            Dual_Controller.ConnecManager.ConnectionManager.SetPreviousHotKeyControlState(false);
                        }

                        // remove all the IP from the ping send Thread list.
                        m_objConnectionManager.RemoveAllIPFromPingerList();

                        // Handle Pending connection Request List - Changes
                        foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST subPCEntity in m_lstSubPCControls)
                        {
                            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST subPCInfo = subPCEntity;
                           
                            // Stop the TCP Clinet for all those sub PC IP in Authentication State - Shared comman
                            // Stop the respective Client for the subPC.
                            // Updated on the MainPC Connection Page.
                            // Change the connection status in the configuration list.
                            // Entity - UnAvailable/Available, TCP Client - Registered or not

                            m_objConnectionManager.StopNetworkConnectionTCPClientManager(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);

                            ModifyConnectionStatusValueInPCConfigurationList(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                            UpdateDimmedImageForSubPCBackground(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, true);

                            // IF DISCOVERY-ACK Not Received : No need to post Disconnection request TCP Client will be closed and for the DiscoveryEntity will be erased
                            // IF DISCOVERY-ACK  Received    : Disconnection Request - Using the TCPIPInterface
                            RemoveIPFromTCPClientArray(subPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 9, 0);
                        }

                        // clear the auto connect list
                        m_lstSubPCAutoConnList.Clear();

                        // Remove the discovered PC List from Main PC Group.
                        RemoveDiscoveredDevicesOnMainPCToggleButtonOff();
                        // Update the History devices on Main PC Group.
                        UpdateDisabledImageForHistoryDevicesOnToggleButtonOff();

                        // make the pc list disable.
                        PCListBox.IsEnabled = false;

                        // reset the connected sub PC count.
                        ResetCurrentConnectedSubPCCount();

                        // clear the dictionary
                        m_objConnectionManager.ClearDictionary();

                        // disable the refresh button.
                        EnableDisableMainPCPageRefreshButton(false);

                        // Disable Enter PC Name in Main PC Group
                        UpdateEnterPCNameStatus(false);

                        // save all of the SubPC details - Save 'Sub PC List Information'
                        SaveSubPCDetailsAndCanvasPositionDataInConfigFile();

                        // Make the shadow border true
                        PCConfigShadowBackground.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // In sub PC mode the state is likewise read before cancelling, so the
                        // failed-transfer balloon still reflects a transfer that was running.
                        int nFileTransFerStatus = m_nFileTransferInPtogress;
                        // Cancel the file transfer.
                        CancelSubPCPCFileTransfer();

                        if (1 == nFileTransFerStatus)
                        {
                            String strFileTransferFailed = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                            ShowBalloonMessage(strFileTransferFailed, "Dual Controller", 1000);
                        }

                        UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;

                        // Disconnect the Main PC connection.
                        // Update the ControlledState Information in DCCurrentModeInfo Details
                        if (m_objConnectionManager.IsControlledbyMainPC())
                        {
                            m_objConnectionManager.ResetControlledMainPConnection();
                            m_objConnectionManager.UpdateControlledStateInfo(false);
                            UpdateConnectedDisconnectedStatusForSubPC(false);
                            m_objConnectionManager.CloseTCPClientConnection();
                            pStatus.Clear();
                        }

                        // Dual Controller switched to SubPcMode
                        UpdateSubPCDetailsInSubPCConnectionPage();
                    }

                    // In the main PC branch the shared FileTransferStatus is never cleared, so any
                    // leftover transfer server or client processes are closed here.
                    if (UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus == true)
                    {
                        // Cancel the Client and Server Processes
                        UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                        m_objConnectionManager.CloseExistingFileTransferServerProcess();
                        m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                        
                        // reset the flag corresponding to Clinet.
                         m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);
                    }

                    //Self IP Change. Close NIC window if open
                    Window objNetworkCardWindow = IsNetworkCardWindowOpen();
                    if (objNetworkCardWindow != null)
                    {
                        objNetworkCardWindow.Close();
                        CollapseShadowBackgroudVisibility();
                    }
                }//if((true == UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus) 
            }
            else // NW Connected.
            {
                // On reconnect, the network adapter is set up again only when the previous state
                // was disconnected.
                if (UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus == false)
                {
                    npsLogger.Logger.Tracer_Log("UpdateConnectedIPConnectionStatus ------------------> TRUE");
                    //Self IP Change. Close NIC window if open
                    Window objNetworkCardWindow = IsNetworkCardWindowOpen();
                    if (objNetworkCardWindow != null)
                    {
                        objNetworkCardWindow.Close();
                        CollapseShadowBackgroudVisibility();
                    }

                    // The stack timer is stopped before the adapter and stack are rebuilt.
                    m_objDualControllerStackTimer.Stop();

                    // Reinitialize adapater
                    InitializeNWAdapter();

                    // Multicast server mode and client mode both restart the stack as a slave,
                    // broadcast the reinit, and drop all known master PCs.
                    if (UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode == DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer
                        || UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode == DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eClientMode)
                    {
                        // resart the socket stack.
                        InitializeDualControlStackAsSlave(false);

                        // Current socket is successfully NW Connected, send BR using DCSTackdeclaration as a slave
                        // Eventhandler will be called on "BR - Receipt" 
                        m_objConnectionManager.BroadcastSubPC_Network_ReInIt();
                        m_objConnectionManager.RemoveAllMasterPCInfo();

                        UpdateSubPCDetailsInSubPCConnectionPage();
                    }
                    else if (UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode == DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eServerMode)
                    {
                        // uninitialize skt,TCP CLient Company
                        UninitializeDualControlSppStack();
                        // send the Main PC NW re-configuration message
                        // resart the socket stack - send BR.

                        String toggleButtonStatus = "";

                        // check the MainPClocation.
                        bool mainPcToggleButtonStatus = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref toggleButtonStatus);

                        if (mainPcToggleButtonStatus)
                        {
                           // The master stack is created only when the app manager is not running.
                           // The first argument is true for mobile mode and false otherwise.
                           if (m_objConnectionManager.IsAppManagerInitialized() == false)
                           {
                               if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                               {
                                     InitializeDualControlStackAsMaster(true, true);
                                }
                               else
                               {
                                     InitializeDualControlStackAsMaster(false, true);
                               }
                            }
                            PCConfigShadowBackground.Visibility = Visibility.Collapsed;
                            // resart the socket stack.
                            // BR posting will be there.
                            m_objConnectionManager.BroadcastMainPC_Network_ReInIt();
                            ReInitializeDCOnDisplayChange(true);
                            UpdateEnabledImageForSubPCInPCConfigurationArea();
                            EnableDisableMainPCPageRefreshButton(true);
                            UpdateEnterPCNameStatus (true);
                            PCListBox.IsEnabled = true;
                            UpdateEnabledImageForHistoryDevicesOnToggleButtonOff(); // updated on 11jun'12                        
                        }
                        MainPCSubPC_OnOff_ChkBtn.IsEnabled = true;
                    }
                }
            }

            
            m_NetworkDisConnectonCriticalSection.ReleaseMutex();
        }
    }
}
