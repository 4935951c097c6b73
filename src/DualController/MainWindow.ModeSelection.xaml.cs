/*
 * Part of MainWindow that handles choosing between main PC, sub PC and mobile modes, bringing the
 * connection stack up or down, reconnecting the last controlled sub PC, and running the tray icon
 * menu and the borderless window frame. A mode checkbox click goes through UpdateDCModeInfoInUI,
 * which may ask for confirmation in a modal dialog, then switches tabs and checkboxes through the
 * matching EnableAndSet method, and then runs that mode's start routine. All steps read and write
 * the static UIStatusManager records, mainly m_stDCCurrentModeInformation and
 * m_stLastControlledSubPCInfo. Order matters: the old sub PC stack is stopped before
 * eConnectionMode is overwritten, because the stop check reads that field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Windows.Interop;
using System.IO;

using npsLogger;

using System.Security;

using Dual_Controller;
using Dual_Controller.DCModeInfoManager;
using Dual_Controller.DCNetworkCardInfo;
using Dual_Controller.MainPCSubPCToggleBtnMgr;
using Dual_Controller_2._0.PopUpWindow;
using Dual_Controller_2._0.UIConstants;
using Dual_Controller.ConnecManager;
using DualController.DDCCISDKCommand;
using DualController.TrayContextMenu;
using DualController.TrayMenuMouseHook;
using DualDual_Controller.Common;
using Dual_Controller.EDID;
using Dual_Controller_2._0.Properties;
using static Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo;
using QUAROLIX.DisplayTopologyManagement;
using static Dual_Controller.ConnecManager.InformationManager;
using Dual_Controller.Error;
using Dual_Controller.UserGuideForPC;
using Dual_Controller.UserGuideForMobile;

using Application = System.Windows.Application;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using MenuItem = System.Windows.Controls.MenuItem;
using Size = System.Drawing.Size;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;


namespace DualController
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens a TCP link to the sub PC held in the shared last-controlled record, using its
        /// stored address and domain name.
        /// </summary>
        public void InitateCommuWithLastControlledSubPC()
        {
            // An empty address means no autostart entry has been loaded, so there is nothing to
            // connect to.
            if(UIStatusManager.m_stLastControlledSubPCInfo.strIPAddress.Length > 0)
            {
                // Only a disconnected entry is asked again. UpdateLastControlledSubPCInfo sets
                // this state just before calling here, so a freshly loaded entry always passes.
                if (UIStatusManager.m_stLastControlledSubPCInfo.bIsState == DualControllerCommon.T_E_SUBPC_STATE.eDISCONNECTEDSTATE)
                {
                    InitiateTCPConnection(UIStatusManager.m_stLastControlledSubPCInfo.strIPAddress, UIStatusManager.m_stLastControlledSubPCInfo.strSubPCDomainName);
                }              
            }
        }

        /// <summary>
        /// Builds a server-mode connection configuration and starts the main PC stack with the
        /// current adapter's IP address as the source. Returns success without doing anything when
        /// the app manager is already initialized.
        /// </summary>
        private DualControlError.T_E_KM_ERROR InitializeDualControlStackAsMaster(bool i_bIsPCToPC, bool bvalue = false)
        {
            // The flag is set before any check below. UninitializeDualControlSppStack clears it
            // again.
            UIStatusManager.bIsMainPCStackInitialized = true;

            DualControlError.T_E_KM_ERROR eResult = DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;

            // Clear resets the struct before the mode, the broadcast duration of 3000 and the
            // PC-to-PC flag are filled in.
            DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConnectionConfigInfo = new DualControllerCommon.T_S_CONNECTION_CONFIGURATION();
            stConnectionConfigInfo.Clear();
            stConnectionConfigInfo.eConncetionMode = DualControllerCommon.T_E_CONNECTION_MODE.eServerMode;
            stConnectionConfigInfo.unBroadCastDuration = 3000;
            stConnectionConfigInfo.bIsPCToPC = i_bIsPCToPC;

            string strSourceAddress = "";

            // The stack cannot start without a local address, so an empty result ends the call
            // with the source-IP error code.
            strSourceAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
            if (strSourceAddress.Length <= 0)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SOURCE_IP_ADDRESS_IS_NULL;
            }

            // The check keeps a second initialization from running when the stack is already up,
            // for example after a repeated mode start.
            if (!m_objConnectionManager.IsAppManagerInitialized())
            {
                eResult = m_objConnectionManager.InitializeDualControlStackForMasterSlaveMode(stConnectionConfigInfo, "", strSourceAddress);                
            }

            return eResult;
        }

        /// <summary>
        /// The add-by-IP button is turned off while a connection attempt is made. It is turned back
        /// on only when the sub PC turns out to be connected already.
        /// </summary>
        private void InitiateTCPConnection(string i_strIPAddress, string i_strHostName)
        {
            UpdateEnterPCNameStatus(false);

            // Nothing is attempted unless the app manager has been initialized, for instance by
            // InitializeDualControlStackAsMaster.
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                DualControlError.T_E_KM_ERROR eError = m_objConnectionManager.StartNetworkConnectionTCPClientManager(i_strIPAddress, i_strHostName);
                // The request carries the sub PC's saved pairing key: an approval keeps that key.
                if (eError == DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS)
                {
                    // On success the status of the newly controlled sub PC is read into this ack
                    // struct, and its key pair value is copied into m_AuthenticationPin.
                    DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stRequest = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
                    m_objConnectionManager.GetLatestControlledSubPCStatusInfo(ref stRequest);
                    UIStatusManager.m_AuthenticationPin = stRequest.stDeviceConfiguration.iKeyPair;
                }
                // An already-connected sub PC needs no new attempt, so the button is re-enabled
                // and the direct-connection flag is cleared.
                if (eError == DualControlError.T_E_KM_ERROR.eKMERROR_SUBPC_ALREADY_CONNECTED)
                {
                    UpdateEnterPCNameStatus(true);
                    UIStatusManager.g_bDirectConnectionInProgress = false;
                }
            }
            UIStatusManager.g_bDirectConnectionInProgress = true;
        }

        /// <summary>
        /// Enables or disables the button used to add a sub PC by name or IP address.
        /// </summary>
        private void UpdateEnterPCNameStatus(bool i_bStatus)
        {
            MainPcSub_AddIPBtn.IsEnabled = i_bStatus;
        }

        /// <summary>
        /// Tears down the running stack. In server mode, each sub PC row whose status is Green and
        /// that has a non-empty address is removed first, and only then is the app manager
        /// uninitialized.
        /// </summary>
        private void UninitializeDualControlSppStack()
        {            
            UIStatusManager.m_stDCCurrentModeInformation.iDCNWConnectionStatus = false;
            UIStatusManager.bIsMainPCStackInitialized = false;

            if(m_objConnectionManager.IsAppManagerInitialized())
            {                
                // Clients are removed only in server mode. In client or multicast modes the list
                // is left as it is.
                if (DualControllerCommon.T_E_CONNECTION_MODE.eServerMode == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode)
                {
                    //Remove all the clientIDs from the list
                    foreach(var row in m_lstPCConfigurationSubPCData)
                    {
                        // Rows in any other status are skipped, as are Green rows with a null or
                        // empty address.
                        if(row.bIsState == (int)T_CONNECTION_STATUS_VALUE.Green)
                        {
                            if(row.strSubPCIPAddr != null && row.strSubPCIPAddr.Length > 0)
                            {
                                m_objConnectionManager.RemoveClientOnUninitialize(row.strSubPCIPAddr);
                            }
                            
                        }
                    }
                }
                // This runs after the client removals, because those calls go through the same app
                // manager that this call shuts down.
                m_objConnectionManager.UnInititializeDualControlStackAppManager();
            }
        }

        /// <summary>
        /// The sub PC stack still running from sub PC mode is stopped before the main PC stack
        /// starts, as the sub PC path does with the main PC stack, whether or not it has taken a
        /// main PC's address.
        /// </summary>
        private void StopSubPCStackOnModeChange()
        {
            DualControllerCommon.T_E_CONNECTION_MODE eConnectionMode = UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode;
            // The stack counts as a sub PC stack only when eConnectionMode is eMultiCastServer or
            // eClientMode. Server mode, which the main PC and mobile paths use, never matches
            // here.
            bool bIsSubPCStack = eConnectionMode == DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer || eConnectionMode == DualControllerCommon.T_E_CONNECTION_MODE.eClientMode;
            if (bIsSubPCStack && m_objConnectionManager.IsAppManagerInitialized())
            {
                m_objConnectionManager.ProcessMainPCDisconnectRoutineOnClientModeChange();
                UninitializeDualControlSppStack();
            }
        }

        #region Mobile Mode System Init/Uninit Function

        /// <summary>
        /// Starts mobile mode. It stops DDC/CI and any sub PC stack, records server mode and the
        /// mobile selection, and checks clone mode and the monitor. It then updates the UI, starts
        /// or stops networking based on the saved toggle, loads the last controlled sub PC and
        /// starts the pinger.
        /// </summary>
        private void StartDualControllerInMobileMode()
        {
            //If Already Default Mode selected as Mobile then no need to do anything. Return.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode != UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode)
            {
                // DDC/CI communication is shut down before the mode switch. Nothing in this
                // routine restarts it.
                m_objDDCCICommunication.UnInitializeDDCCI();
                StopSubPCStackOnModeChange();
                UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode = DualControllerCommon.T_E_CONNECTION_MODE.eServerMode;
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode = DualControllerCommon.T_E_DCModeInfo.eMobileMode;

                // The clone-mode result decides below whether the monitor configuration is checked
                // again or keeps its earlier value.
                UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled = m_objTopologyManager.IsCloneModeDetected();
                UIStatusManager.m_stDCCurrentModeInformation.bIsLGMonitor =  IsLGMonitor();
                // When IsLGMonitor returns false, the UI is set to its unsupported state and the
                // routine returns. No stack, autostart reconnect or pinger is started on that
                // path.
                if (!UIStatusManager.m_stDCCurrentModeInformation.bIsLGMonitor)
                {
                    UpdateMainPCToMobileUI(false, "", false);
                    return;
                }

                // In clone mode eMonitorConfig is not recomputed, so the UI update below uses
                // whatever value it held before.
                if (!UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled)
                {
                    UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = IsMonitorConfigValid();
                }

                // The monitor configuration and clone flag are applied to the UI before the saved
                // on/off toggle is read and acted on.
                UpdateDC_UI_Based_On_MonitorConfig(UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig, UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled);

                string strOption = "";
                // The saved main PC toggle decides whether networking runs in mobile mode. The
                // checkbox is set from it first, so the UI matches what happens next.
                bool bReturn = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref strOption);
                UpdateMainPCConnOnOffCheckBoxStatus(bReturn);
                // When the toggle is on, the master stack is started with the PC-to-PC flag set to
                // true even in this mobile path. When it is off, the multicast server is stopped
                // instead.
                if(bReturn == true)
                {
                    //Enable KM for Mobile Mode also
                    InitializeDualControlStackAsMaster(true, true);
                }
                else
                {
                    m_objConnectionManager.StopMulticastServer();
                }

                // Loads the autostart entries and may start a TCP attempt to the last sub PC. That
                // attempt needs the stack started above, because InitiateTCPConnection does
                // nothing unless the app manager is initialized.
                UpdateLastControlledSubPCInfo();               

                //Start pinger to knwo Path present or not
                m_objConnectionManager.StartPinger();
            }
        }       

        /// <summary>
        /// Sets the main PC connection page for mobile mode. A false status or a false monitor flag
        /// leads to the unsupported state, and otherwise the local OS name, IP address, host name
        /// and network status are collected. strMessage is not read.
        /// </summary>
        public void UpdateMainPCToMobileUI(bool i_bStatus, string strMessage, bool i_bIsLGMonitor)
        {
            // The unsupported state shows heading 6, disables the page, unchecks the toggle and
            // saves that unchecked value, so the next start reads the toggle as off.
            if (false == i_bIsLGMonitor || false == i_bStatus)
            {
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading6);
                UpdateMainPCConnectionPage(false);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = false;
                m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(MainPCSubPC_OnOff_ChkBtn.IsChecked.Value);
                UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor;
            }
            else
            {
                // The IP address is fetched before the host name, because the host name lookup
                // takes that address as its input.
                m_objConnectionManager.GetSystemOSInfo(ref UIStatusManager.m_stDCCurrentModeInformation.OSName);
                UIStatusManager.m_stDCCurrentModeInformation.IPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                m_objConnectionManager.GetSystemHostName(ref UIStatusManager.m_stDCCurrentModeInformation.strHostName, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                // The network flag is true only when at least one adapter is counted. For example,
                // zero adapters gives false.
                if (m_objDCNetworkCardInfo.GetAdapterCount() == 0)
                {
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = false;
                }
                else
                {
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = true;
                }
            }  
        }

        /// <summary>
        /// Returns the EDID-based result from ExtractEDIDInformation.IsLGMonitor.
        /// </summary>
        public bool IsLGMonitor()
        {
            bool bResult = ExtractEDIDInformation.IsLGMonitor();
            return bResult;
        }

        #endregion

        #region Main PC Mode System Init/Uninit function

        /// <summary>
        /// Same flow as UpdateMainPCToMobileUI, but the failure state shows heading 3 instead of
        /// heading 6.
        /// </summary>
        public void UpdateMainPCUI(bool i_bStatus, string strMessage, bool i_bIsLGMonitor)
        {
            if (false == i_bIsLGMonitor || false == i_bStatus)
            {
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading3);
                UpdateMainPCConnectionPage(false);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = false;
                m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(MainPCSubPC_OnOff_ChkBtn.IsChecked.Value);
                UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor;
            }
            else
            {
                m_objConnectionManager.GetSystemOSInfo(ref UIStatusManager.m_stDCCurrentModeInformation.OSName);
                UIStatusManager.m_stDCCurrentModeInformation.IPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                m_objConnectionManager.GetSystemHostName(ref UIStatusManager.m_stDCCurrentModeInformation.strHostName, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                if (m_objDCNetworkCardInfo.GetAdapterCount() == 0)
                {
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = false;
                }
                else
                {
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = true;
                }
                // Only the success path in this method sets heading 8. The mobile version sets no
                // heading on success.
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading8);
            }
        }


        /// <summary>
        /// Each saved autostart entry overwrites the same shared record and is added to the
        /// connection manager's list. After the loop, only the last entry remains as the last
        /// controlled Sub PC. No link is open at start, so entries are marked disconnected and
        /// InitateCommuWithLastControlledSubPC asks the last one again.
        /// </summary>
        private void UpdateLastControlledSubPCInfo()
        {
            string strOption = "";
            List<T_S_AUTOSTART_INFO> lstAutostartInfo = new List<T_S_AUTOSTART_INFO>();

            lstAutostartInfo.Clear();
            Dual_Controller.ConnecManager.ConnectionManager.m_objInformationMananager.ReadAutoStartSubPCInfo(ref lstAutostartInfo, ref strOption);

            // For example, with saved entries A and then B, both are added to the client list, and
            // B's address and host name are what remain in the shared record.
            foreach (var row in lstAutostartInfo)
            {
                UIStatusManager.m_stLastControlledSubPCInfo.bApplyBtnStatus = 0;
                UIStatusManager.m_stLastControlledSubPCInfo.bConnStatus = 0;

                UIStatusManager.m_stLastControlledSubPCInfo.bIsState = DualControllerCommon.T_E_SUBPC_STATE.eDISCONNECTEDSTATE;
                UIStatusManager.m_stLastControlledSubPCInfo.eOSType = (DualControllerCommon.T_E_OS_TYPE)row.OsType;
                UIStatusManager.m_stLastControlledSubPCInfo.strIPAddress = string.Copy(row.subPCIPAddress);
                UIStatusManager.m_stLastControlledSubPCInfo.strSubPCDomainName = string.Copy(row.strHostName);
                UIStatusManager.m_stLastControlledSubPCInfo.strSubPCUniqueID = row.strUniqueID;

                m_objConnectionManager.AddLastConnectedClientToList(UIStatusManager.m_stLastControlledSubPCInfo);
            }

            // When the list is empty, the loop does not run and the record keeps whatever address
            // it held before, so the check tests that earlier value.
            if (UIStatusManager.m_stLastControlledSubPCInfo.strIPAddress.Length > 0)
            {
                m_objConnectionManager.SetLastControlledSubPC(UIStatusManager.m_stLastControlledSubPCInfo);
                InitateCommuWithLastControlledSubPC();
            }
        }

        #endregion



        #region Tray Icon related with Dual Controller
        /// <summary>
        /// Stores the message in BalloonTipText and shows it as an Info balloon. The title defaults
        /// to "Dual Controller", and the timeout, in milliseconds, defaults to 1000.
        /// </summary>
        public void ShowBalloonMessage(string strMessage, string strTitle = "Dual Controller", int nTimeout = 1000)
        {
            // This overload leaves BalloonTipText alone; a click handler reads it to tell which
            // balloon was clicked.
            m_notifySystemTrayIcon.BalloonTipText = strMessage;
            m_notifySystemTrayIcon.ShowBalloonTip(nTimeout, strTitle, strMessage, ToolTipIcon.Info);
        }

         

        /// <summary>
        /// Reacts only to right-button releases. A monitor configuration of no-USB or not-supported
        /// opens the menu in its reduced form, and any other configuration opens it fully.
        /// </summary>
        private void TrayIconEvent_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig == DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor || UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig == DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor)
                {
                    DisplayTrayPopUpMenu(false);
                }
                else
                {
                    DisplayTrayPopUpMenu(true);
                }
                
                // The mouse hook is installed on every right click, after the menu has been
                // opened.
                TrayMenuMouseHookImpl.InstallMouseHook(TrayMenuMouseHookImpl.MouseHookProc);
            }
        }


        /// <summary>
        /// A double click on the tray icon takes the same path as the tray menu's start item.
        /// </summary>
        private void TrayIconEvent_MouseDoubleClick(object sender, System.EventArgs e)
        {
            TrayMenuDCStart();
        }
        
        /// <summary>
        /// Rebuilds and opens the tray context menu. When disabled, every item except menuExit,
        /// menuMainPC, menuSubPC, menuStartDualController and S1 is greyed and turned off. When
        /// enabled, every item except S1 is recoloured and turned on.
        /// </summary>
        public void DisplayTrayPopUpMenu(bool bEnabled)
        {
            // The menu option is reset and the menu closed before its items are changed, and it is
            // reopened at the end.
            m_nMenuOption = 0;
            m_MenuTrayMenuHadler.m_SystemTrayMenu.IsOpen = false;

            try
            {
                // Each item is cast to MenuItem, and its header is read as a StackPanel whose
                // first child is a TextBlock. An item that does not fit this shape throws, which
                // ends the loop early and leaves later items unchanged.
                foreach (MenuItem objChildMenu in m_MenuTrayMenuHadler.m_SystemTrayMenu.Items)
                {
                    MenuItem objchild = objChildMenu as MenuItem;                                        

                    String strMenuitemName = objchild.Name;
                    // In the reduced form, the five kept items are not touched, so they keep
                    // whatever enabled state and colour they had before.
                    if (false == bEnabled)
                    {                        
                        if (strMenuitemName != "menuExit"
                            && strMenuitemName != "menuMainPC"
                            && strMenuitemName != "menuSubPC"
                            && strMenuitemName != "menuStartDualController"
                            && strMenuitemName != "S1"
                            )
                        {
                            StackPanel stakTextHeaderObj = objchild.Header as StackPanel;
                            TextBlock textBlockObj = stakTextHeaderObj.Children[0] as TextBlock;

                            textBlockObj.Foreground = new SolidColorBrush(m_MenuTrayMenuHadler.m_MenuDisabledBackgroundColor);
                            objchild.IsEnabled = false;    
                        }                        
                    }
                    else
                    {                                                
                        // S1 is skipped on both paths, so its state is never changed here.
                        if (strMenuitemName != "S1")
                        {
                            StackPanel stakTextHeaderObj = objchild.Header as StackPanel;
                            TextBlock textBlockObj = stakTextHeaderObj.Children[0] as TextBlock;

                            textBlockObj.Foreground = new SolidColorBrush(m_MenuTrayMenuHadler.m_MenuNormalTextColor);
                            objchild.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // After an exception the menu is closed, but the code after the catch still
                // refreshes the check marks and opens it.
                m_MenuTrayMenuHadler.m_SystemTrayMenu.IsOpen = false;
            }

            // Check states are refreshed after the enabled states are set and before the menu is
            // shown.
            m_MenuTrayMenuHadler.MenuCheckUncheckStatus();
            m_MenuTrayMenuHadler.CheckMenuItem();
            m_MenuTrayMenuHadler.m_SystemTrayMenu.IsOpen = true;
        }


        #endregion

        #region UI Window Frame related with Dual Controller
        /// <summary>
        /// Any attempt to maximize is turned straight back to Normal, so the window never stays
        /// maximized.
        /// </summary>
        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
                this.WindowState = WindowState.Normal;
        }

        /// <summary>
        /// A left press anywhere that reaches this handler starts a drag of the frameless window.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        /// <summary>
        /// The close button hides the window rather than closing it, so the application keeps
        /// running. It also hides the progress bar for main PC or sub PC mode, and mobile mode has
        /// none to hide.
        /// </summary>
        private void Btn_AppClose_Click(object sender, RoutedEventArgs e)
        {            
            m_objUIStatusManager.SetMaximizeState(false);
           
            // Collapsing the window before the progress bars are hidden means the hiding happens
            // off screen.
            this.Visibility = Visibility.Collapsed;
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                HidePCProgressBarStatus();
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
            {
                HideSubPCProgressBarStatus();
            }
        }

        private void Btn_AppMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        #endregion

        #region Mode Selection
        #region Main PC Mode Selection
        /// <summary>
        /// When enabled, switches from the mode tab to the connectivity tab, checks only the mobile
        /// box, shows the main-to-sub panel and sets the mobile title. When not enabled, it only
        /// unchecks the mobile box.
        /// </summary>
        public void EnableAndSetPCToMobileWindow(bool bNeedToEnable)
        {
            if (true == bNeedToEnable)
            {
                ModeSelectionTab.IsSelected = false;
                ConnectivityTab.IsEnabled = true;                
                ConnectivityTab.IsSelected = true;

                // The three mode checkboxes are set so that only one is checked at a time.
                Chk_PCtoPC_MainPC.IsChecked = false;
                Chk_PCtoPC_SubPC.IsChecked = false;
                Chk_PCtoMobile.IsChecked = true;

                Stk_PCtoPC_SubPCSide_Panel.Visibility = Visibility.Collapsed;
                Stk_MaintoSubPCConn_Panel.Visibility = Visibility.Visible;

                UpdatePCToMobileTitleText(Dual_Controller_2._0.Properties.Resources.AppHeadingPCMobileMode);

                // A stored value of 0 marks the first mobile-mode launch. The guide is shown and 1
                // is saved, so the guide appears only once.
                int nValue = m_objModeInfo.GetPCMobileLaunchFirstTimeSettingsParameterValue();
                if (nValue == 0)
                {
                    
                    ShowShadowWindow();
                    UserGuideForMobile mobileUserGuide = new UserGuideForMobile(this);
                    mobileUserGuide.Owner = Application.Current.MainWindow;
                    mobileUserGuide.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    // The guide opens with Show, which does not block, so the saved value is set
                    // to 1 while the guide is still open.
                    mobileUserGuide.Show();

                    m_objModeInfo.SetPCMobileLaunchFirstTimeSettingsParameterValue(1);
                }
            }
            else
            {
                Chk_PCtoMobile.IsChecked = false;
            }
        }

        /// <summary>
        /// Applies the mobile selection, then reads the saved main PC location for PC-to-mobile
        /// mode before starting, so the start routine sees the stored layout.
        /// </summary>
        private void Chk_PCtoMobile_Click(object sender, RoutedEventArgs e)
        {
            bool bToogleStatusForPCtoMobile = UpdateDCModeInfoInUI(DualControllerCommon.T_E_DCModeInfo.eMobileMode);
            if (true == bToogleStatusForPCtoMobile)
            {
                // UpdateDCModeInfoInUI returns true on every path, so this runs after any click.
                // StartDualControllerInMobileMode then returns early when eCurrentMode equals
                // eCurrentSelectedMode.
                UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation = m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToMobileMode();
                StartDualControllerInMobileMode();
            }
        }
        #endregion

        /// <summary>
        /// Applies a mode selection. With no previous page or the same mode, it is accepted and
        /// saved directly. Otherwise the confirmation dialog sets m_bShouldModeChange through
        /// ShouldModeNeedToBeUpdated. When that dialog accepts, the mode is saved and applied as a
        /// first selection is. When it is declined, the UI is unchecked and eCurrentMode reverts
        /// to the previous mode, yet true is returned.
        /// </summary>
        private bool UpdateDCModeInfoInUI(DualControllerCommon.T_E_DCModeInfo i_eCurrentModeInfo)
        {
            UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode = i_eCurrentModeInfo;
            if (((UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualControllerCommon.T_E_DCModeInfo.eModeNoPage) || (i_eCurrentModeInfo == UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode)))
            {
                m_bShouldModeChange = true;
                //Here also need to save configuration information
                SaveCurrentModeInfoInFile();
            }
            else
            {
                DisplayModeSelctionDlg((int)i_eCurrentModeInfo, (int)UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode);
                EnableTrayMenuItems();

                // The configuration file is written only for an accepted change. A declined change
                // leaves the saved mode as it was.
                if (m_bShouldModeChange)
                {
                    SaveCurrentModeInfoInFile();
                }
            }


            switch (i_eCurrentModeInfo)
            {
                case DualControllerCommon.T_E_DCModeInfo.eMainPCMode:
                    {
                        if (m_bShouldModeChange)
                        {
                            EnableAndSetMainPCWindow(true);
                        }
                        else
                        {
                            EnableAndSetMainPCWindow(false);
                        }
                    }
                    break;
                case DualControllerCommon.T_E_DCModeInfo.eSubPCMode:
                    {
                        if (m_bShouldModeChange)
                        {
                            EnableAndSetSubPCWindow(true);
                        }
                        else
                        {
                            EnableAndSetSubPCWindow(false);
                        }
                    }
                    break;
                case DualControllerCommon.T_E_DCModeInfo.eMobileMode:
                    {
                        if (m_bShouldModeChange)
                        {                            
                            EnableAndSetPCToMobileWindow(true);
                        }
                        else
                        {
                            EnableAndSetPCToMobileWindow(false);
                        }
                    }
                    break;


                case DualControllerCommon.T_E_DCModeInfo.eModeHomePage:                    
                    {
                        
                    }
                    break;

                // Any mode other than the three modes and the home page disables the connectivity
                // tab and recomputes the monitor configuration.
                default:                    
                    {
                        ConnectivityTab.IsEnabled = false;
                        UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = IsMonitorConfigValid();
                    }
                    break;            
            }

            // eCurrentSelectedMode is not changed here. Only eCurrentMode is reverted.
            if (false == m_bShouldModeChange)
            {
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode = UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode;                
            }

            return true;
        }

        #region Main PC Mode
        /// <summary>
        /// Applies the main PC selection, loads the PC-to-PC main PC location, starts main PC mode,
        /// and only then applies the saved key-and-mouse and file-transfer hotkeys.
        /// </summary>
        private void Chk_PCtoPC_MainPC_Click(object sender, RoutedEventArgs e)
        {
            bool bToogleStatusForPCtoPC = UpdateDCModeInfoInUI(DualControllerCommon.T_E_DCModeInfo.eMainPCMode);
            if (true == bToogleStatusForPCtoPC)
            {
                UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation = m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToPCMode();
                StartDualControllerInMainPCMode();
                SetKMHotKeysSettingsFromConfig();
                SetFileTransferHotKeysSettingsFromConfig();
            }
        }

        /// <summary>
        /// Same tab and checkbox switching as the mobile version, but with the main PC box checked
        /// and the PC-to-PC title. No first-launch guide is shown in this mode.
        /// </summary>
        public void EnableAndSetMainPCWindow(bool bNeedToEnable)
        {
            if (true == bNeedToEnable)
            {                                
                ModeSelectionTab.IsSelected = false;
                ConnectivityTab.IsEnabled = true;                
                ConnectivityTab.IsSelected = true;

                Chk_PCtoPC_MainPC.IsChecked = true;
                Chk_PCtoPC_SubPC.IsChecked = false;
                Chk_PCtoMobile.IsChecked = false;

                Stk_PCtoPC_SubPCSide_Panel.Visibility = Visibility.Collapsed;
                Stk_MaintoSubPCConn_Panel.Visibility = Visibility.Visible;
                UpdatePCToMobileTitleText(Dual_Controller_2._0.Properties.Resources.AppHeadingPCPCMode);
            }
            else
            {
                Chk_PCtoPC_MainPC.IsChecked = false;
            }
        }
        #endregion

        #region SubPC Mode

        /// <summary>
        /// Starts sub PC mode and then applies only the file-transfer hotkeys from the
        /// configuration. The key-and-mouse hotkeys are not set on this path.
        /// </summary>
        private void Chk_PCtoPC_SubPC_Click(object sender, RoutedEventArgs e)
        {
            bool bToogleStatusForSubPC;
            bToogleStatusForSubPC = UpdateDCModeInfoInUI(DualControllerCommon.T_E_DCModeInfo.eSubPCMode);
            if(true == bToogleStatusForSubPC)
            {
                StartDualControllerInSubPCMode();
                SetFileTransferHotKeysSettingsFromConfig();
            }            
        }

        /// <summary>
        /// Shows the sub PC side panel instead of the main-to-sub panel, checks only the sub PC box
        /// and, on the first launch, opens the PC user guide.
        /// </summary>
        public void EnableAndSetSubPCWindow(bool bNeedToEnable)
        {
            if (true == bNeedToEnable)
            {
                ModeSelectionTab.IsSelected = false;
                ConnectivityTab.IsEnabled = true;                
                ConnectivityTab.IsSelected = true;

                Chk_PCtoPC_SubPC.IsChecked = true;
                Chk_PCtoPC_MainPC.IsChecked = false;
                Chk_PCtoMobile.IsChecked = false;

                Stk_MaintoSubPCConn_Panel.Visibility = Visibility.Collapsed;
                Stk_PCtoPC_SubPCSide_Panel.Visibility = Visibility.Visible;

                // As in mobile mode, 0 marks the first launch, and saving 1 afterwards stops the
                // guide from opening again.
                int nValue = m_objModeInfo.GetSubPCLaunchFirstTimeSettingsParameterValue();
                if (nValue == 0)
                {
                    // A minimized window is restored first, so the guide, which is owned by the
                    // main window and centred on it, is visible.
                    if (WindowState == WindowState.Minimized)
                    {
                        string strLog = string.Format("Window State was minimized. Making it to normal");
                        Logger.Tracer_Log(strLog);
                        this.WindowState = WindowState.Normal;
                    }                    

                    ShowShadowWindow();
                    UserGuide pcUserGuide = new UserGuide(this);
                    pcUserGuide.Owner = Application.Current.MainWindow;
                    pcUserGuide.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    pcUserGuide.Show();
                    
                    m_objModeInfo.SetSubPCLaunchFirstTimeSettingsParameterValue(1);
                }
            }
            else
            {
                Chk_PCtoPC_SubPC.IsChecked = false;
            }
        }
        #endregion

        /// <summary>
        /// Disables the tray mode-selection menu, shows the shadow window and opens the pop-up as a
        /// modal dialog owned by the main window. The two mode arguments are not passed on.
        /// </summary>
        private void DisplayModeSelctionDlg(int i_SelectedMode, int i_PreviousMode)
        {
            //Disable the tray icon menu
            m_MenuTrayMenuHadler.EnableOrDisableModeSelectionMenu(0);

            // The shadow window is shown before the modal pop-up opens.
            ShowShadowWindow();
            (new PopUpWindow(this, 1, true, ""){
				Owner = Application.Current.MainWindow,
				WindowStartupLocation = WindowStartupLocation.CenterOwner }).ShowDialog();
        }


        /// <summary>
        /// Called with the user's choice in the mode dialog. UpdateDCModeInfoInUI reads the stored
        /// flag after ShowDialog returns.
        /// </summary>
        public void ShouldModeNeedToBeUpdated(bool i_bShouldModeEnabled)
        {
            m_bShouldModeChange = i_bShouldModeEnabled;
        }

        #endregion

        /// <summary>
        /// Cancels any sub PC file transfer, reports a failure when one was running, then refreshes
        /// the sub PC on/off checkbox and turns the multicast server on or off to match it.
        /// </summary>
        private void SubPCSide_Swap_Conn_ChkBtn_Click(object sender, RoutedEventArgs e)
        {
            // The status is read before CancelSubPCPCFileTransfer runs, so the check below sees
            // the state from before the cancel.
            int FileTransferSts = m_nFileTransferInPtogress;
            CancelSubPCPCFileTransfer();
            String FileTransferStrVal;

            // Only a captured value of 1 produces the file-transfer-failed balloon. Any other
            // value skips the message.
            if (FileTransferSts == 1)
            {
                FileTransferStrVal = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                ShowBalloonMessage(FileTransferStrVal, "Dual Controller", 1000);
            }

            // The checkbox is updated before GetSubPCOnOffStatus is read, so the multicast server
            // follows the new on/off state.
            UpdateConnOnOffCheckBoxStatusForSubPC();
            bool bResult = GetSubPCOnOffStatus();
            ToggleMulticastServerFunctionality(bResult);

        }
    }
}
