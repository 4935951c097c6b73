/*
 * Handles several MainWindow jobs: timing the key and mouse switch, rebuilding connections after a
 * display change, tooltips, removing PCs that have left the network, closing popups, window size
 * queries, and messages to helper native windows. Most methods read the shared mode in
 * UIStatusManager.m_stDCCurrentModeInformation to choose between a Main PC or Mobile path and a
 * Sub PC path, and hand network work to m_objConnectionManager. ReInitializeDCOnDisplayChange and
 * HandleConnectedSubPCDisconnection tear down a sub PC in the same order: stop its TCP client,
 * mark it uncontrolled and dimmed, drop it from the pinger, disconnect it, clear its direction and
 * TCP entries, then save the configuration. The two Notify methods pass a T_S_DRAGDROP_INFO to
 * another window through WM_COPYDATA. RunFileTransferThread resolves the transfer destination
 * before it messages the file transfer server.
 */
using System;
using Dual_Controller_2._0;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Dual_Controller.ConnecManager;
using Dual_Controller.MonitorDPISetting;
using System.Runtime.InteropServices;
using Dual_Controller.Win32APIPorting;
using System.Windows.Interop;
using DualController.DDCCISDKCommand;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Drawing;
using Dual_Controller.DCNetworkCardInfo;
using Dual_Controller;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.SettingsWindow;
using Dual_Controller_2._0.UIConstants;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using System.Threading;
using Dual_Controller.DCStackAPI;
using npsLogger;

using Dual_Controller_2._0.MonitorSettingPopUp;
using DualDual_Controller.Common;

using Dual_Controller.EdgeHandler;

using System.Windows.Threading;
using System.Windows.Media.Effects;
using Dual_Controller.UserGuideForPC;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        # region SwitchKM Timer Handlers

        /// <summary>
        /// One-shot handler: the timer is stopped first so the check below runs once per switch
        /// attempt. Control moves to the mobile side only if the cursor X is unchanged since
        /// m_ptMouseDuringKMSwich was recorded. For example, a recorded X of 1919 with a current X
        /// of 1919 switches, while a current X of 1915 leaves control where it is. Y is not
        /// compared.
        /// </summary>
        private void SwitchKM_FromPCToMobile_Timer(Object sender, EventArgs e)
        {
            //Stop the timer once it is invoked.
            m_objSwitchKMTimerToMobile.Stop();

            //Get Current Cursor Position
            Win32API.Win32Point pt1 = default(Win32API.Win32Point);
            // GetCursorPos fills pt1 by ref with the cursor position in screen coordinates.
            Win32API.GetCursorPos(ref pt1);

            //If mouse x positions are same, then ShiftKMToMobile, otherwise do not switch
            if (pt1.X == m_ptMouseDuringKMSwich.X)
            {
                ShiftKMToMobile();

                //Send Clip Board Data To KMSwitch-Klone PC
                string strDataClipBoardCur = System.Windows.Clipboard.GetText(TextDataFormat.Text);
                // Clipboard text is forwarded only when it differs from the cached copy, so
                // repeated switches with an unchanged clipboard do not resend it. The cache is
                // updated before the send starts.
                if (m_strClipBoradTextForApplication != strDataClipBoardCur)
                {
                    m_strClipBoradTextForApplication = strDataClipBoardCur;
                    SendMobileToStartFileTextTransfer(true);
                }
            }
        }

        #endregion SwitchKM Timer Handlers

        #region Handlers for Process Power Change Messages
        /// <summary>
        /// Updates the UI for the case where more than one USB monitor is connected.
        /// </summary>
        public void ShowUIForMoreThanOneUSBMonitorConnected()
        {
            UpdateUIFor_eUSBMonitor_More_Than_One();
        }
        #endregion Handlers for Process Power Change Messages

        //This is to enable resizing of mainwindow
        private void EnableResizingOfMainWindow()
        {
            // CanResizeWithGrip lets the user resize the window and shows a size grip in its
            // lower-right corner.
            ResizeMode = ResizeMode.CanResizeWithGrip;
        }

        /// <summary>
        /// Looks up the sub PC's unique ID from its IP address, with the result written into
        /// strUniqueAddr by ref, then deletes the stored key under that ID, passing the local
        /// m_strOTPFromDB as the second argument. In Mobile mode the device info for the IP is also
        /// removed from the connection manager.
        /// </summary>
        private void DeleteOTPInfoOnHistoryDeviceDelete(string i_iStrIPAddress)
        {
            string m_strOTPFromDB = "";
            string strUniqueAddr = "";
            m_objConnectionManager.GetSubPCUniqueID(i_iStrIPAddress, ref strUniqueAddr);
            m_objConnectionManager.DeleteKey(strUniqueAddr, m_strOTPFromDB);
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                m_objConnectionManager.RemoveDeviceInfo(i_iStrIPAddress);
            }
        }

        /// <summary>
        /// Rebuilds connection state around a display change. When i_bIsEnable is true, it drops
        /// the current sub PC connections as a toggle-off and re-seeds the last-connected list from
        /// the saved configuration. When it is false, it first tears down every entry in
        /// m_lstSubPCControls one by one, then re-seeds the same list and removes discovered
        /// devices.
        /// </summary>
        private void ReInitializeDCOnDisplayChange(bool i_bIsEnable)
        {
            if (i_bIsEnable)
            {
                //This could have been simplified instead of doing the same opread as Toggle Slider off
                //But there could be cases where we need to do additional things hence keeping the code a little detailed 
                //than putting it in the same called.

               DualControllerCommon.T_S_CONNECTION_CONFIGURATION ConfigInfo = default(DualControllerCommon.T_S_CONNECTION_CONFIGURATION);
                //Wait for 3 seconds to receive the discovery msg
                //Since we are going to start streaming, we want to our discovery phase to complete
                //as soon as possible. Earlier waiting for 10sec made us loose time.
                ConfigInfo.Clear();
                ConfigInfo.unBroadCastDuration = 3000;
                ConfigInfo.eConncetionMode = DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer;
                // Order matters here: the disconnect is requested while the connection list and
                // sub PC count still hold their current values, and both are cleared only
                // afterwards.
                m_objConnectionManager.ProcessSubPCDisconnectRoutineOnMasterModeChange(DualControllerCommon.T_E_DISCONNECT_EVENT_TYPE.eDisconnect_ToggleOff);
                m_objConnectionManager.ClearSubPConnectionList();
                m_objConnectionManager.ResetSubPCCount();
           
                List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> lstSubPCDevicesConnectedInfo = new List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION>();
                lstSubPCDevicesConnectedInfo.Clear();
                // The saved sub PC configuration entries returned here are what get re-added as
                // last-connected clients.
                lstSubPCDevicesConnectedInfo = GetSubPCPCConfigurationList();

                foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION subPC in lstSubPCDevicesConnectedInfo)
                {
                    // The entry whose IP matches this machine's own IP is skipped, so this PC is
                    // not added as its own client.
                    if (subPC.strSubPCIPAddr != UIStatusManager.m_stDCCurrentModeInformation.IPAddress)
                    {
                        DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stUpdateSubPcConn = default(DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION);

                        //Clear the structure
                        stUpdateSubPcConn.Clear();

                        // Each re-seeded entry starts with zero apply status, connection status
                        // and count, but with state eCONNECTEDSTATE. The OS type is cast from the
                        // stored numeric value, and the name and unique ID come from the saved
                        // entry.
                        stUpdateSubPcConn.bApplyBtnStatus = 0;
                        stUpdateSubPcConn.bConnStatus = 0; 
                        stUpdateSubPcConn.eOSType = (DualControllerCommon.T_E_OS_TYPE)subPC.eSubPCOSType;
                        stUpdateSubPcConn.iCount = 0;
                        stUpdateSubPcConn.strIPAddress = subPC.strSubPCIPAddr;
                        stUpdateSubPcConn.strSubPCDomainName = subPC.strSubPCName;
                        stUpdateSubPcConn.strSubPCUniqueID = subPC.strSubPCUniqueAddr;
                        stUpdateSubPcConn.bIsState = DualControllerCommon.T_E_SUBPC_STATE.eCONNECTEDSTATE;
                        m_objConnectionManager.AddLastConnectedClientToList(stUpdateSubPcConn);
                    }
                }

                // bIsPCToPC is set true only in Mobile mode; Main PC and Sub PC modes set it
                // false.
                if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                {
                    (ConfigInfo).bIsPCToPC = true;
                }
                else
                {
                    (ConfigInfo).bIsPCToPC = false;
                }
            }
            else
            {
                // Each controlled sub PC is torn down on its own: the last controlled PC info is
                // cleared, its TCP client is stopped, the active sub PC is reset, and the
                // controlled-disconnected flag is set false before the UI is updated.
                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stMasterConnectionLostInfo in m_lstSubPCControls)
                {
                    DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stMasterInfo = stMasterConnectionLostInfo;
                    m_objConnectionManager.ClearLastControlledPC();
                    UIStatusManager.m_stLastControlledSubPCInfo.Clear();
                    m_objConnectionManager.StopNetworkConnectionTCPClientManager(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                    m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);
                    m_objConnectionManager.SetControlledPCDisconnected(false);

                    // Marks the PC uncontrolled in the discovered list and writes connection
                    // status 2 into the PC configuration list; HandleConnectedSubPCDisconnection
                    // makes the same pair of calls.
                    UpdatedDiscoveredDeviceStatus(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, DualControllerCommon.T_E_Sub_PC_Status.eSubPC_UnControlled);
                    ModifyConnectionStatusValueInPCConfigurationList(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 2);

                    //Dim the image for the IPAddress till PC gets Discovered
                    UpdateDimmedImageForSubPCBackground(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, true);

                    //Reset Opacity Window
                    SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy,
                            AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                    // The address is removed from the pinger list before DisconnectSubPC, and the
                    // log line records the same address field that the disconnect uses.
                    m_objConnectionManager.RemoveParticularPCFromPingerList(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);

                    string strMsg = String.Format("[ReInitailzeDCOnDisplayChange] Calling Disconnect for IP = {0}", stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                    Logger.Tracer_Log(strMsg);
                    m_objConnectionManager.DisconnectSubPC(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 0);

                    RemoveSubPCEntryFromDirectionDictionary(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);

                    // Same arguments as the toggle-slider teardown in
                    // HandleConnectedSubPCDisconnection.
                    RemoveIPFromTCPClientArray(stMasterInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 9, 0); // ToggleSlider

                    // The configuration is saved inside the loop, once per torn-down sub PC, so
                    // the file follows each removal as it happens.
                    SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
                }

                // The connection list and count are reset only after every entry above has been
                // torn down.
                m_objConnectionManager.ClearSubPConnectionList();

                //Clear the SubPC Count for next new session
                m_objConnectionManager.ResetSubPCCount();

                // Same re-seeding as the enable branch: saved entries other than this PC's IP
                // become last-connected clients in eCONNECTEDSTATE.
                List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> lstSubPCDevicesConnectedInfo = new List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION>();
                lstSubPCDevicesConnectedInfo.Clear();
                lstSubPCDevicesConnectedInfo = GetSubPCPCConfigurationList();

                foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION subPC in lstSubPCDevicesConnectedInfo)
                {
                    if (subPC.strSubPCIPAddr != UIStatusManager.m_stDCCurrentModeInformation.IPAddress)
                    {
                        DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stUpdateSubPcConn = default(DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION);

                        //Clear the structure
                        stUpdateSubPcConn.Clear();

                        stUpdateSubPcConn.bApplyBtnStatus = 0;
                        stUpdateSubPcConn.bConnStatus = 0;
                        stUpdateSubPcConn.eOSType = (DualControllerCommon.T_E_OS_TYPE)subPC.eSubPCOSType;
                        stUpdateSubPcConn.iCount = 0;
                        stUpdateSubPcConn.strIPAddress = subPC.strSubPCIPAddr;
                        stUpdateSubPcConn.strSubPCDomainName = subPC.strSubPCName;
                        stUpdateSubPcConn.strSubPCUniqueID = subPC.strSubPCUniqueAddr;
                        stUpdateSubPcConn.bIsState = DualControllerCommon.T_E_SUBPC_STATE.eCONNECTEDSTATE;
                        m_objConnectionManager.AddLastConnectedClientToList(stUpdateSubPcConn);
                    }
                }
                //Forcefully reset the USB Toggle, to make the scenario smooth, For USB Toggle Permission is Checked
                UIStatusManager.bIsControllingPCInProgress = false;
                // Discovered devices are removed only after the progress flag is cleared and the
                // last-connected list has been rebuilt.
                RemoveDiscoveredDevicesOnMainPCToggleButtonOff();
            }
        }

        /// <summary>
        /// Fills the Main PC tooltip before showing it. Host name and current IP are shown only
        /// while DCNetworkcardInfo reports a network connection; otherwise both fields read N/A.
        /// </summary>
        private void MainPCCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            string strPCName = "";
            string strIpAddress = "";
            if (DCNetworkcardInfo.IsConnectedToNW())
            {
                strPCName = UIStatusManager.m_stDCCurrentModeInformation.strHostName; ;
                strIpAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                MainPCOSTextTooltip.Text = strPCName;
                MainPCIPAddressToolTip.Text = strIpAddress;
            }
            else
            {
                MainPCOSTextTooltip.Text = "N/A";
                MainPCIPAddressToolTip.Text = "N/A";
            }

            MainPCNameToolTip.Visibility = Visibility.Visible;
        }

        private void MainPCCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hidden rather than Collapsed, so the tooltip keeps its layout space.
            MainPCNameToolTip.Visibility = Visibility.Hidden;
        }

        private void SubPCPage_SubPCName_MouseEnter(object sender, MouseEventArgs e)
        {
            // An empty sub PC name hides the tooltip instead of showing a blank one; otherwise the
            // tooltip text mirrors the name block.
            if (SubPCPage_SubPCName.Text != "")
            {
                SubPCToolTipSubPCSide.Visibility = Visibility.Visible;
                SubPCSideTextTooltip.Text = SubPCPage_SubPCName.Text;
            }
            else
            {
                SubPCToolTipSubPCSide.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The shared PCNameToolTip is restyled on every enter and then filled with the hovered
        /// TextBlock's text, so the list item entered last owns its content.
        /// </summary>
        private void ListtxtBlock_PCName_MouseEnter(object sender, MouseEventArgs e)
        {
            // Get the txtBlock to attach the tooltip
            TextBlock txtBlk = sender as TextBlock;

            PCNameToolTip.Foreground = System.Windows.Media.Brushes.Black;
            PCNameToolTip.Background = System.Windows.Media.Brushes.White;
            PCNameToolTip.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(164, 164, 164));
            PCNameToolTip.FontSize = 12;
            // The font family is given as a relative path to a .ttf file.
            PCNameToolTip.FontFamily = new System.Windows.Media.FontFamily("./Resources/Font/LGSmHaR.ttf");

            PCNameToolTip.Content = txtBlk.Text;
            PCNameToolTip.IsOpen = true;
        }

        private void ListtxtBlock_PCName_MouseLeave(object sender, MouseEventArgs e)
        {
            PCNameToolTip.IsOpen = false;
        }

        private void ModeSelectionTab_GotFocus(object sender, RoutedEventArgs e)
        {
            // Mobile and Main PC modes share the PC progress bar and Sub PC mode has its own; any
            // other mode hides neither.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode ||
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                HidePCProgressBarStatus();
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
            {
                HideSubPCProgressBarStatus();
            }
        }

        #region Allow Another Client

        public void AllowConnectionToAnotherSubPC()
        {
        }

        //This function restricts to connect to another client, Called During Power Off Case
        public void DoNotAllowConnectionToAnotherSubPC()
        {
            // Clearing the selected PC and both flags means the next connection attempt starts
            // with no selection and no connection in progress.
            UIStatusManager.stCurrentSelectedPC.Clear();
            UIStatusManager.bIsControllingPCInProgress = false;
            UIStatusManager.m_bIsUserPressedSameHistoryDevice = false;
        }
        #endregion Allow Another Client

        #region DragAndDrop File/Text Transfer void

        //Call GetCurrentPBPMode in DDC Communication
        public void GetCurrentSelectedPBPMode(ref int o_nCurPBPMode)
        {
            // The PBP mode comes back through the ref argument as set by the DDC/CI communication
            // object.
            m_objDDCCICommunication.GetCurrentPBPMode(ref o_nCurPBPMode);
        }

        //Helper function to set file encryption flag
        public void SetFileEncryptionFlag(string strFileEncryptionMode)
        {
            // Forwards the mode string unchanged to the connection manager.
            m_objConnectionManager.SetFileEncryptionFlag(strFileEncryptionMode);
        }

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
        }
        #endregion DragAndDrop File/Text Transfer void

        #region Mode-Change Handlings

        //Mode Change Related handlings- Executes when Main PC Mode
        public void RemovePCNotInNetwork(string i_strMainPCIPAddress)
        {
            // Remove File Transfer IP Address Entry From The Dictonary File Transfer Info
            npsLogger.Logger.Tracer_Log("RemovePCNotInNetwork Entering !!!!!!!!!!!!!!!!");

            // The address is logged before any branch runs, so every call is traced whatever the
            // mode.
            string strIPAddressPCForRemove = String.Format("PC IP Address to be removed ==== {0}", i_strMainPCIPAddress);
            npsLogger.Logger.Tracer_Log(strIPAddressPCForRemove);

            // Mobile and Main PC modes purge file transfer bookkeeping and run the sub PC
            // disconnection path; Sub PC mode instead handles losing or removing a master PC.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode ||
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                //Process For MainPC
                string strCurMACAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                string strKeyForRemove = "";
                // m_DictonaryFileTransferInfo maps a key address to a source PC address. Three
                // passes each remove at most one entry: first the key equal to the departing
                // address whose source is this PC's current IP, which also cancels the transfer;
                // then any remaining key equal to it; then the first entry whose source is it.
                // Removal happens after each loop because changing a Dictionary while enumerating
                // it throws InvalidOperationException.
                foreach (string key in m_DictonaryFileTransferInfo.Keys)
                {
                    string strSourcePCIP = m_DictonaryFileTransferInfo[key];
                    if (key == i_strMainPCIPAddress && strSourcePCIP == strCurMACAddress)
                    {
                        strKeyForRemove = key;
                        // The transfer flag is read before CancelMainPCFileTransfer runs, so the
                        // failure balloon depends on whether a transfer was in progress (value 1)
                        // when the cancel started.
                        int nTransferStatus = m_nFileTransferInPtogress;
                        CancelMainPCFileTransfer();
                        if (nTransferStatus == 1)
                        {
                            string strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed as string;
                            ShowBalloonMessage(strMessage, "Dual Controller", 1000);
                        }
                        break;
                    }
                }

                if (strKeyForRemove != "")
                {
                    m_DictonaryFileTransferInfo.Remove(strKeyForRemove);
                }

                // Example: on PC A, with entries B mapped to A and C mapped to B, and B departing:
                // pass one removes B with a cancel, pass two finds no key B, and pass three
                // removes C because its source is B.
                strKeyForRemove = "";
                foreach (string key1 in m_DictonaryFileTransferInfo.Keys)
                {
                    if (key1 == i_strMainPCIPAddress)
                    {
                        strKeyForRemove = key1;
                        break;
                    }
                }

                if (strKeyForRemove != "")
                {
                    m_DictonaryFileTransferInfo.Remove(strKeyForRemove);
                }

                strKeyForRemove = "";
                foreach (string key2 in m_DictonaryFileTransferInfo.Keys)
                {
                    string strSourcePCIP = m_DictonaryFileTransferInfo[key2];
                    if (strSourcePCIP == i_strMainPCIPAddress)
                    {
                        strKeyForRemove = key2;
                        break;
                    }
                }

                if (strKeyForRemove != "")
                {
                    m_DictonaryFileTransferInfo.Remove(strKeyForRemove);
                }
                // CloseExitsingFileTransferClientProcess runs even when no entry was removed, and
                // the departed PC then goes through HandleConnectedSubPCDisconnection.
                m_objConnectionManager.CloseExitsingFileTransferClientProcess();

                HandleConnectedSubPCDisconnection(i_strMainPCIPAddress);
            }
            else
            {
                //Process For SubPC
                bool bIsSMasterValid = m_objConnectionManager.IsAppManagerInitialized();
	
		        // Nothing is done on the Sub PC side unless the app manager is initialised and the
		        // address is non-empty.
		        if (bIsSMasterValid == true)
		        {
			        if (i_strMainPCIPAddress.Length > 0)
			        {		
				        //Check if the Entry is available for Remove in Master PC Data base
				        if (m_objConnectionManager.IsControlledbyMainPC() == true)
				        {
					        // Only the master currently controlling this Sub PC triggers the full
					        // disconnection: its transfer is cancelled,
					        // HandleMasterPCDisconnection is called with force-remove, the
					        // controlled state is cleared and pStatus is reset. Any other master,
					        // or any master while this PC is not controlled, is just removed with
					        // RemoveMasterPC.
					        DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterPCInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();
					        if (stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(i_strMainPCIPAddress) == 0)
					        {
						        //Remove File Transfer IP Address Entry From The Dictonary File Transfer Info
						        int nTransferStatus = m_nFileTransferInPtogress;
						        CancelSubPCPCFileTransfer();
						        if (nTransferStatus == 1)
						        {
							        string strMessage = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed as string;
							        ShowBalloonMessage(strMessage, "Dual Controller", 1000);
						        }

						        HandleMasterPCDisconnection(DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove, i_strMainPCIPAddress);
						        m_objConnectionManager.UpdateControlledStateInfo(false);
						        pStatus.Clear();
					        }
					        else
					        {
						        m_objConnectionManager.RemoveMasterPC(i_strMainPCIPAddress);
					        }
				        }
				        else
				        {
					        m_objConnectionManager.RemoveMasterPC(i_strMainPCIPAddress);
				        }
			        }
		        }
            }
            npsLogger.Logger.Tracer_Log("RemovePCNotInNetwork Exiting !!!!!!!!!!!!!!!!");
        }
        #endregion Mode-Change Handlings

        #region Open And Close PopUP
        private void CloseAllUIPopup()
        {
            // Only the PBP popup is closed here; the settings and user guide windows have their
            // own close methods.
            ClosePBPPopup();
        }

        private void ClosePBPPopup()
        {
            // The window is closed only when both the open flag and the reference are set; both
            // are then reset, so a second call does nothing.
            if (m_bPBPWnd && m_objPBPWnd != null)
            {
                m_objPBPWnd.Close();
                m_bPBPWnd = false;
                m_objPBPWnd = null;
            }
        }

        private void CloseAppSettingWindow()
        {
            // Same pattern as ClosePBPPopup, plus collapsing the shadow background before the
            // window is closed.
            if (m_bAppSettingWindow && m_objAppSettingWindow != null)
            {
                CollapseShadowBackgroudVisibility();
                m_objAppSettingWindow.Close();
                m_bAppSettingWindow = false;
                m_objAppSettingWindow = null;
            }
        }

        private void CloseUserGuideWindow()
        {
            // Mirrors CloseAppSettingWindow for the user guide window.
            if (m_bUserGuideWindow && m_objUserGuideWindow != null)
            {
                CollapseShadowBackgroudVisibility();
                m_objUserGuideWindow.Close();
                m_bUserGuideWindow = false;
                m_objUserGuideWindow = null;
            }
        }
        #endregion Open And Close PopUP

        #region PC toggle button on/off and dependent functions

        public void SetSubPCLocationOnMaterPCConnect()
        {
            m_objConnectionManager.IsAppManagerInitialized();
        }

        /// <summary>
        /// Tears down a connected sub PC, found by address, in Main PC or Mobile mode. It acts only
        /// when the app manager is initialised and the address is found in m_lstSubPCControls. It
        /// hands control back to the Main PC if that sub PC was being driven, then refreshes
        /// history order, neighbours, connection lines and the saved configuration.
        /// </summary>
        private void HandleConnectedSubPCDisconnection(string i_strSubPCIPAddress)
        {
            //Check if the App Managaer is Initialized
            bool bIsManager = m_objConnectionManager.IsAppManagerInitialized();
            if (bIsManager == true)
            {
                DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stConneticonStatus = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                stConneticonStatus.Clear();
                stConneticonStatus = m_lstSubPCControls.Find(x => x.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress.Equals(i_strSubPCIPAddress));
                // List.Find returns the default value when nothing matches, so a null address
                // field here means the sub PC is not in the list and nothing is done.
                if (stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress != null)
                {
                    //Stop Streaming and Update the status and Start Dicovery
                    m_objConnectionManager.StopNetworkConnectionTCPClientManager(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                    // The address starts empty before GetCurrentControlledIP fills the struct by
                    // ref.
                    DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO CurControlledIp = new DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO();
                    CurControlledIp.strCurrentControlledIPAddress = "";

                    //Get Reset The Current Controlled IP
                    DCAppManagerWrapper.GetCurrentControlledIP(ref CurControlledIp);
                    bool bMouseCaptured = ConnectionManager.GetPreviousHotKeyControlState();
                    // Control returns to the Main PC only when the hot-key capture is active and
                    // the departing PC is the one being controlled. In that case the opacity
                    // window is hidden, the active sub PC is cleared with eNOOS, the mouse is
                    // centred on the Main PC and the capture state is reset.
                    if ((true == bMouseCaptured) && (i_strSubPCIPAddress == CurControlledIp.strCurrentControlledIPAddress))
                    {
                        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy,
                                AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                        DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", false, DualControllerCommon.T_E_OS_TYPE.eNOOS);
                        SetMousePositonOnMainPCControl(DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter, true);
                        ConnectionManager.SetPreviousHotKeyControlState(false);
                    }

                    UpdatedDiscoveredDeviceStatus(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, DualControllerCommon.T_E_Sub_PC_Status.eSubPC_UnControlled);
                    ModifyConnectionStatusValueInPCConfigurationList(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 2);

                    //Dim the image for the IPAddress till PC gets Discovered
                    UpdateDimmedImageForSubPCBackground(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, true);

                    // From here the order mirrors the toggle-off teardown in
                    // ReInitializeDCOnDisplayChange, except that the pinger removal uses the
                    // argument address.
                    m_objConnectionManager.RemoveParticularPCFromPingerList(i_strSubPCIPAddress);
                    string strMessage2 = String.Format("[HandleConnectedSubPCDisconnection] Calling Disconnect for IP = {0}", stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                    Logger.Tracer_Log(strMessage2);
                    m_objConnectionManager.DisconnectSubPC(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 0);

                    RemoveSubPCEntryFromDirectionDictionary(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);

                    RemoveIPFromTCPClientArray(stConneticonStatus.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 9, 0); // ToggleSlider

                    // After the disconnect, the entry moves to the bottom of the history devices
                    // and the list item backgrounds are refreshed.
                    PlaceTheSubPCAtTheBottomOfHistoryDevices(stConneticonStatus);

                    UpdateBackgroundImageForPCListBoxItems();

                    // Neighbours are recomputed before the details are sent to sub PCs and the
                    // lines are redrawn. The configuration is saved last, so the file holds the
                    // state after all these updates.
                    FindAndSaveNeighboursInPCConfigurationArea();
                    SendSubPCDetailstoSubPC();
                    UpdateConnectionLinesForPCInPCConfig();

                    SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
                    // Only in Mobile mode is the toggle-off also sent to the mobile device.
                    if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                    {
                        SendMainPCToggleOffToMobile();
                    }
                }
            }
        }
        #endregion PC toggle button on/off and dependent functions

        //Called to get-actual Mainwindow height provided during designing. 
        //The constants declared in MonitorDPISetting.cs will be used.
        public static double GetMainWindowHeight()
        {
            // At scale factor 1, the current height is returned but raised to
            // MonitorDPIConstants.m_nMainWindowHeight if it is smaller. At any other scale, the
            // height is multiplied by m_ScaleFactor with no minimum; for example, height 400 at
            // scale 1.25 gives 500. It reads App.Current.MainWindow, so it must be called on the
            // UI thread.
            double actualWidth = App.Current.MainWindow.Height;
            if (1 == m_ScaleFactor)
            {
                //There is a possibility that the user could have changed the height in case of tool bar.
                if (actualWidth < MonitorDPIConstants.m_nMainWindowHeight)
                {
                    actualWidth = MonitorDPIConstants.m_nMainWindowHeight;
                }
                else
                {
                    actualWidth = App.Current.MainWindow.Height;
                }
            }
            else
            {
                actualWidth *= m_ScaleFactor;
            }

            return actualWidth;
        }

        //Called to get-actual Mainwindow width provided during designing. 
        //The constants declared in MonitorDPISetting.cs will be used.
        public static double GetMainWindowWidth()
        {
            // Same rule as GetMainWindowHeight applied to the width: a floor of m_nMainWindowWidth
            // at scale 1 and plain multiplication otherwise. For example, width 800 at scale 1.5
            // returns 1200.
            double actualWidth = App.Current.MainWindow.Width;
            if (1 == m_ScaleFactor)
            {
                //There is a possibility that the user could have changed the size in case of tool bar.
                if (actualWidth < MonitorDPIConstants.m_nMainWindowWidth)
                {
                    actualWidth = MonitorDPIConstants.m_nMainWindowWidth;
                }
                else
                {
                    actualWidth = App.Current.MainWindow.Width;
                }
            }
            else
            {
                actualWidth *= m_ScaleFactor;
            }

            return actualWidth;
        }

        #region Updating DragDrop Window Status
        /// <summary>
        /// Sends drag-and-drop window show or hide and placement data by WM_COPYDATA to the window
        /// registered with this class name. nShow is sent twice, as the struct's nType and as
        /// dwData; the other arguments become location, position and size. It returns false only if
        /// an exception is thrown.
        /// </summary>
        public bool NotifyToShowHideDragDropWindowForFileTransfer(int nShow, int nWindowLocation, int nX, int nY, int nCX, int nCY)
        {
            //Find WIndow Handle first
            try
            {
                IntPtr hDragDropWindowIntPtr = Win32API.FindWindow("DUAL_CONTROLLER_DROP_WND_{7201CDC4-714D-4E5D-846F-16E36BD83830}", null);

                Win32API.COPYDATASTRUCT cds = default(Win32API.COPYDATASTRUCT);
                Win32API.T_S_DRAGDROP_INFO stDragDropInfo = default(Win32API.T_S_DRAGDROP_INFO);

                int nCurInfoType = nShow;

                stDragDropInfo.nType = nCurInfoType;
                stDragDropInfo.nWindowLocation = nWindowLocation;
                stDragDropInfo.nX = nX;
                stDragDropInfo.nY = nY;
                stDragDropInfo.nWidth = nCX;
                stDragDropInfo.nHeight = nCY;

                // Two unmanaged blocks are built: one holding the T_S_DRAGDROP_INFO payload that
                // lpData points to, and one holding the COPYDATASTRUCT itself, whose address goes
                // in lParam as WM_COPYDATA requires.
                cds.dwData = (IntPtr)nCurInfoType;
                cds.cbData = Marshal.SizeOf(stDragDropInfo);
                cds.lpData = Marshal.AllocHGlobal(cds.cbData);
                Marshal.StructureToPtr(stDragDropInfo, cds.lpData, true);
                IntPtr lpStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, lpStructPtr, false);
                // SendMessage does not return until the target window has handled the message, so
                // both blocks can be freed right after it.
                Win32API.SendMessage(hDragDropWindowIntPtr, Win32API.WM_COPYDATA, IntPtr.Zero, lpStructPtr);

                Marshal.FreeHGlobal(cds.lpData);
                Marshal.FreeHGlobal(lpStructPtr);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion Updating DragDrop Window Status

        #region Updating Opacity Window Status
        /// <summary>
        /// Same WM_COPYDATA exchange as the drag-drop method, aimed at the opacity window class and
        /// reusing T_S_DRAGDROP_INFO as the payload layout.
        /// </summary>
        public bool NotifyToShowHideOpacityWindowForKMSwitch(int nShow, int nWindowLocation, int nX, int nY, int nCX, int nCY)
        {
            //Find WIndow Handle first
            try
            {
                IntPtr hOpacityWindowIntPtr = Win32API.FindWindow("DUAL_CONTROLLER_OPACITYDLG_WND_{7201CDC4-714D-4E5D-846F-16E36BD83830}", null);

                Win32API.COPYDATASTRUCT cds = default(Win32API.COPYDATASTRUCT);
                Win32API.T_S_DRAGDROP_INFO stDragDropInfo = default(Win32API.T_S_DRAGDROP_INFO);

                int nCurInfoType = nShow;

                stDragDropInfo.nType = nCurInfoType;
                stDragDropInfo.nWindowLocation = nWindowLocation;
                stDragDropInfo.nX = nX;
                stDragDropInfo.nY = nY;
                stDragDropInfo.nWidth = nCX;
                stDragDropInfo.nHeight = nCY;

                cds.dwData = (IntPtr)nCurInfoType;
                cds.cbData = Marshal.SizeOf(stDragDropInfo);
                cds.lpData = Marshal.AllocHGlobal(cds.cbData);
                Marshal.StructureToPtr(stDragDropInfo, cds.lpData, true);
                IntPtr lpStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, lpStructPtr, false);
                Win32API.SendMessage(hOpacityWindowIntPtr, Win32API.WM_COPYDATA, IntPtr.Zero, lpStructPtr);

                // Freed only after the synchronous send has returned, as in the drag-drop method.
                Marshal.FreeHGlobal(cds.lpData);
                Marshal.FreeHGlobal(lpStructPtr);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion Updating Opacity Window Status

        #region File Tranfer Drag and Drop Code

        /// <summary>
        /// In Main PC mode the destination is resolved locally: the address is mapped from this
        /// PC's controlled address and m_nDragDropDirection, and the display name is built from the
        /// SubPC resource text and the matching entry's priority. Both are stored in fields. In Sub
        /// PC mode no field is set; a request of type eGET_DESTINATION_PC_IP_ADDRESS is sent to the
        /// Main PC instead. Other modes do nothing after the address query.
        /// </summary>
        public void GetFileTransferDestinationPCNameForSourcePC()
        {
            string strSubPCIPAddr = "";
            string strMainPCIPAddr = "";
            string strMacAddrToBeFiltered = "";

            //Get Controlled IP Address
            m_objConnectionManager.GetControlledMainPCAndSubPCIPAddress(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode, ref strMainPCIPAddr, ref strSubPCIPAddr);

            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                //Fro MainPC Side
                strMacAddrToBeFiltered = strMainPCIPAddr;

                // From the MainPC side, we dont need to pass the display name rather the IPAddress is 
                // only needed by the Destination in case if it is SubPC

                //When it is a Chain Configuration File Transfer Is Not Supported
                string strTargetSubPCIPAddr = GetMappedIPAddressForDestinationPCForDragAndDrop(strMacAddrToBeFiltered, (int)m_nDragDropDirection);
                string strDestPCDisplayName = "";

                // If no configuration entry matches the mapped address, the display name stays
                // empty while the address is still stored. For example, a match with
                // nSubPCPriority 2 gives the resource text followed by a space and 2.
                foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION it in m_lstPCConfigurationSubPCData)
                {
                    if (it.strSubPCIPAddr == strTargetSubPCIPAddr)
                    {
                        strDestPCDisplayName = Dual_Controller_2._0.Properties.Resources.SubPC as string + " " + it.nSubPCPriority.ToString();
                        break;
                    }
                }

                m_strFileTransferMainPCDisplayName = strDestPCDisplayName;
                m_strFileTransferDestinationPCIPAddress = strTargetSubPCIPAddr;
                return;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
            {
                //For SubPCSIde
                //No Cehck for Chain Configuration is required here as Test Configuration Will Take Care Of it
                strMacAddrToBeFiltered = strSubPCIPAddr;
                // The request carries the drag direction, this Sub PC's address as the source, the
                // info type and a start action.
                DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stDragandDropInfo = default(DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO);

                stDragandDropInfo.eDragFileDirection = (int)m_nDragDropDirection;
                stDragandDropInfo.m_szSourceIPAddress = strMacAddrToBeFiltered;
                stDragandDropInfo.m_nFileTransferInfoType = (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eGET_DESTINATION_PC_IP_ADDRESS;
                stDragandDropInfo.m_nFileTranferActionType = (int)DualControllerCommon.T_E_FILE_TRANSFER_STATUS.eFILE_TRANSFER_START;

                //Send Destination PC Request to MainPC

                m_objConnectionManager.SendFileTranferInfoToConnectedPC(strMainPCIPAddr, stDragandDropInfo);
            }
        }

        private void RunFileTransferThread()
        {
            npsLogger.Logger.Tracer_Log("RunFileTransferThread -> Drag & Drop Started...");
            {
                // The order is fixed: the destination lookup runs first, then the file transfer
                // server is messaged. In Main PC mode the lookup has already filled the
                // destination fields by then, while in Sub PC mode it has only sent the request.
                GetFileTransferDestinationPCNameForSourcePC();

                //Start File Transfer
                SendMessageToFileTransferServer();
            }
        }
        #endregion File Tranfer Drag and Drop Code
    }
}
