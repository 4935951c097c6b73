/*
 * Sizes the main window from stored layout values, decides whether the window shows or stays
 * hidden at launch, and builds the one-shot dispatcher timers, tray icon and tray menu. It also
 * restarts the controller in the mode saved in settings. All mode work reads and writes the shared
 * UIStatusManager.m_stDCCurrentModeInformation. LaunchDCInPrevMode loads the saved mode into
 * ePreviousMode and calls the matching Start method, which acts only while eCurrentMode differs
 * from eCurrentSelectedMode. The monitor-config UI helpers branch on ePreviousMode and use
 * m_ePreviousMonitorConfig so the main-PC page is not rebuilt for a configuration it already
 * shows. LoadSystemTrayMenu subscribes to the NotifyIcon that LoadSystemTrayIcon creates.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using Dual_Controller_2._0.UIConstants;


namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Main Window Layout
        /// <summary>
        /// Reads the stored width and height and replaces any value below the minimum. The
        /// replacement is the max constant on large screens and the min constant otherwise. The
        /// result goes into the static MonitorDPIConstants.m_nConfigWindowWidth/Height so other
        /// code can read it.
        /// </summary>
        private void GetMainWindowLayoutFromConfig()
        {
            int nConfigWidth = 0, nConfigHeight = 0;
            double dblPrimaryScreenWidth = SystemParameters.PrimaryScreenWidth;
            double dblPrimaryScreenHeight = SystemParameters.PrimaryScreenHeight;

            // Multiplies the primary screen size by m_ScaleFactor so it is in the same scaled
            // units as the stored config and the UHD threshold. For example, 1920 at a factor of
            // 2.0 gives 3840.
            dblPrimaryScreenWidth = dblPrimaryScreenWidth * m_ScaleFactor;
            dblPrimaryScreenHeight = dblPrimaryScreenHeight * m_ScaleFactor;

            nConfigWidth = m_objInstForMainWndLayout.GetWindowLayoutConfigWidth();
            nConfigHeight = m_objInstForMainWndLayout.GetWindowLayoutConfigHeight();

            // A stored width under the minimum, such as 0, is not used. Only the replacement size
            // depends on the screen.
            if (nConfigWidth < Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinWidth)
            {
                if ((int)dblPrimaryScreenWidth >= Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_unUHD_RESOLUTION)
                {
                    nConfigWidth = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMaxWidth;
                }
                else
                {
                    nConfigWidth = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinWidth;
                }
                 
            }

            if (nConfigHeight < Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinHeight)
            {

                // The height branch also tests the scaled screen width, so width and height always
                // move to the max pair or the min pair together.
                if ((int)dblPrimaryScreenWidth >= Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_unUHD_RESOLUTION)
                {
                    nConfigHeight = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMaxHeight;
                }
                else
                {
                    nConfigHeight = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinHeight;
                }
            }

            // Both values are written even when neither was replaced, so the static fields always
            // hold the result of the latest read.
            Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nConfigWindowWidth = nConfigWidth;
            Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nConfigWindowHeight = nConfigHeight;

        }

        /// <summary>
        /// On a display change, refreshes the scale factor and shrinks the window to the minimum
        /// size, then saves that size. Dividing by the factor and then multiplying it back in
        /// SetMainWindowLayoutToConfig stores the minimum itself. For example, a minimum of 1200 at
        /// factor 1.5 gives Width 800, and 800 × 1.5 = 1200 is saved.
        /// </summary>
        private void SetMainWindowWidthAndHeightOnDisplayChange()
        {
            m_ScaleFactor = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.GetScaleFactor();
            Application.Current.MainWindow.Height = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinHeight / m_ScaleFactor;
            Application.Current.MainWindow.Width = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowMinWidth / m_ScaleFactor;

            SetMainWindowLayoutToConfig();

        }

        /// <summary>
        /// Saves the current window size in scaled units. The size is cut to an int before scaling
        /// and again after. For example, Width 800.7 becomes 800, then 800 × 1.25 = 1000 is stored.
        /// </summary>
        private void SetMainWindowLayoutToConfig()
        {
            int nConfigWidth = 0, nConfigHeight = 0;
            nConfigWidth = (int)Application.Current.MainWindow.Width;
            nConfigHeight = (int)Application.Current.MainWindow.Height;
            // The factor is fetched again here so the stored size uses the current display's scale
            // even when called outside a display change.
            m_ScaleFactor = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.GetScaleFactor();
            nConfigWidth = (int)(nConfigWidth * m_ScaleFactor);
            nConfigHeight = (int)(nConfigHeight * m_ScaleFactor);

            m_objInstForMainWndLayout.SetWindowLayoutConfigWidth(nConfigWidth);
            m_objInstForMainWndLayout.SetWindowLayoutConfigHeight(nConfigHeight);
        }

        #endregion

        /// <summary>
        /// Turns the stored maximize and launch flags into the in-memory maximize state that
        /// LaunchApp reads.
        /// </summary>
        private void VerifyApplicationLaunchMode()
        {
            string strMaximizeState = "";
            string strNotFirstLaunch = "";
            Dual_Controller.SettingsWindow.Settings objSettings = new Dual_Controller.SettingsWindow.Settings();
            // Both settings arrive as strings. Any value other than "1" or "0", including an empty
            // string, falls to the final else.
            objSettings.GetMaximizeSettingsParameterValue(ref strMaximizeState);
            objSettings.GetFirstLaunchSettingsParameterValue(ref strNotFirstLaunch);

            // When both flags are "1", the window is shown and both stored flags are cleared. The
            // next start then goes to the else branch unless something sets them again.
            if (("1" == strMaximizeState) && ("1" == strNotFirstLaunch))
            {
                m_objUIStatusManager.SetMaximizeState(true);
                // Every branch writes the maximize setting back as false, so a stored maximize
                // request affects only one launch.
                objSettings.SetFirstLaucnhSettingsParameterValue(false);
                objSettings.SetMaximzeSettingsParameterValue(false);
            }
            else if (("1" == strMaximizeState) && ("0" == strNotFirstLaunch))
            {
                m_objUIStatusManager.SetMaximizeState(false);
                objSettings.SetMaximzeSettingsParameterValue(false);
                m_objUIStatusManager.SetMaximizeState(false);
            }
            else
            {
                strMaximizeState = "0";
                m_objUIStatusManager.SetMaximizeState(true);
                objSettings.SetMaximzeSettingsParameterValue(false);
            }
        }

        /// <summary>
        /// Must run after VerifyApplicationLaunchMode, because the maximize state it reads is set
        /// there. The grid is made visible in both cases. Only the window's own visibility depends
        /// on the state.
        /// </summary>
        private void LaunchApp()
        {
            Main_Grid.Visibility = Visibility.Visible;
            if (!m_objUIStatusManager.GetMaximizeState())
            {
                // With the state false, the window stays hidden.
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                // Show() is called before setting Visibility, so the window is created and
                // displayed when the state is true.
                Show();
                this.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Intsall dispatch event
        /// </summary>
        private void InstallDispatchEvent()
        {
            // Creates the timers without starting them, so they do nothing until started
            // elsewhere. TimeSpan(d, h, m, s, ms) is used, so this one is 100 ms.
            m_objSystemTrayMenuTimer = new System.Windows.Threading.DispatcherTimer();
            m_objSystemTrayMenuTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            m_objSystemTrayMenuTimer.Tick += new EventHandler(SystemTray_Dispatch_Timer);

            m_objNonLGMonitorPopupTimer = new System.Windows.Threading.DispatcherTimer();
            m_objNonLGMonitorPopupTimer.Interval = new TimeSpan(0, 0, 0, 0, 800);
            m_objNonLGMonitorPopupTimer.Tick += new EventHandler(NonLGMonitorPopup_Dispatch_Timer);

            m_objRefreshButtonTimer = new System.Windows.Threading.DispatcherTimer();
            // The refresh-button delay is 3 s, since the fourth argument is seconds.
            m_objRefreshButtonTimer.Interval = new TimeSpan(0, 0, 0, 3, 0);
            m_objRefreshButtonTimer.Tick += new EventHandler(RefreshBtn_Dispatch_Timer);


            m_objSwitchKMTimerToMobile = new System.Windows.Threading.DispatcherTimer();
            // The interval is taken from m_nMouseDelayDuration as it is now. A later change to
            // that field does not reach this timer unless the interval is set again.
            m_objSwitchKMTimerToMobile.Interval = new TimeSpan(0, 0, 0, 0, m_nMouseDelayDuration);
            m_objSwitchKMTimerToMobile.Tick += new EventHandler(SwitchKM_FromPCToMobile_Timer);

            m_objValidateIPAddress = new System.Windows.Threading.DispatcherTimer();
            m_objValidateIPAddress.Interval = new TimeSpan(0, 0, 0, 0, 10);
            m_objValidateIPAddress.Tick += new EventHandler(ValidateIPAddress);

            m_objSubPCIPAddress = new System.Windows.Threading.DispatcherTimer();
            // Both address-validation timers tick every 10 ms while they run.
            m_objSubPCIPAddress.Interval = new TimeSpan(0, 0, 0, 0, 10);//10 ms
            m_objSubPCIPAddress.Tick += new EventHandler(ValidateSubPCIP);

            m_objDisplayChangeTimer = new System.Windows.Threading.DispatcherTimer();
            // The display-change handler waits 10 s after the timer is started.
            m_objDisplayChangeTimer.Interval = new TimeSpan(0, 0, 0, 10, 0);
            m_objDisplayChangeTimer.Tick += new EventHandler(HandleDisplayChangeEventTimer);

            m_objMonitorSub_PCResponse = new System.Windows.Threading.DispatcherTimer();
            // This overload is (hours, minutes, seconds), so the sub-PC response window is 7 s.
            m_objMonitorSub_PCResponse.Interval = new TimeSpan(0, 0, 7);
            m_objMonitorSub_PCResponse.Tick += new EventHandler(HandleSubPC_No_Response);

            m_PCConfigToggleButtonTimer = new System.Windows.Threading.DispatcherTimer();
            m_PCConfigToggleButtonTimer.Interval = new TimeSpan(0, 0, 3);
            m_PCConfigToggleButtonTimer.Tick += new EventHandler(RemovePCConfigTitleBarBackground);
        }
        /// <summary>
        /// Dispatcher event for Refresh button in Main PC page
        /// </summary>
        private void RefreshBtn_Dispatch_Timer(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot. Three seconds after a start, the Main PC
            // page refresh button is enabled again.
            m_objRefreshButtonTimer.Stop();
            EnableDisableMainPCPageRefreshButton(true);
        }
        /// <summary>
        /// Dispatcher event for system tray
        /// </summary>
        private void SystemTray_Dispatch_Timer(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot. The tray menu events and the WndProc hook
            // are added once for each start of this timer.
            m_objSystemTrayMenuTimer.Stop();
            LoadSystemTrayMenu();

            // WindowInteropHelper.Handle is zero until the native window exists, and
            // HwndSource.FromHwnd then returns null. The handle is read here at tick time, after
            // startup.
            m_Handle = new WindowInteropHelper(this).Handle;

            // The handle is published in a static field so ConnectionManager can reach the main
            // window.
            Dual_Controller.ConnecManager.ConnectionManager.m_hMainWndHandle = m_Handle;
            // Adds WndProc as a message hook, so window messages reach this class from this point.
            HwndSource.FromHwnd(m_Handle).AddHook(WndProc);
        }

        /// <summary>
        /// Dispatcher event for Nom SELSALIO Monitor Popup
        /// </summary>
        private void NonLGMonitorPopup_Dispatch_Timer(object sender, EventArgs e)
        {
            // One-shot: stops first, so the check below runs once for each start of the 800 ms
            // timer.
            m_objNonLGMonitorPopupTimer.Stop();
            CheckAndLaunchNonLGMonitorPopup();
        }
        /// <summary>
        /// Shows the warning popup only when the restored mode is Main PC or Mobile and the
        /// IsLGMonitor check fails. A Sub PC or home-page start never shows it.
        /// </summary>
        private void CheckAndLaunchNonLGMonitorPopup()
        {
            if ((UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
                || (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode))
            {
                if (!IsLGMonitor())
                {
                    // The shadow window is shown first, so the modal popup appears over it.
                    ShowShadowWindow();
                    Dual_Controller_2._0.PopUpWindow.PopUpWindow objPopUpWindow = new Dual_Controller_2._0.PopUpWindow.PopUpWindow(this, 9, true,"");
                    objPopUpWindow.Owner = Application.Current.MainWindow;
                    objPopUpWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // ShowDialog blocks here until the popup is closed. Its owner is the main
                    // window, and it is centered over it.
                    objPopUpWindow.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Registers the keyboard and mouse hotkeys from config. The bool returned by the hotkey
        /// option read becomes bSettingKeyState. RegisterHotKeys gets false here and true in the
        /// file-transfer version. Each call uses new Settings and HotKeyHandler objects.
        /// </summary>
        public void SetKMHotKeysSettingsFromConfig()
        {
            Dual_Controller.SettingsWindow.Settings objSettings = new Dual_Controller.SettingsWindow.Settings();
            Dual_Controller.KeyHandler.HotKeyHandler objHotKeyhandler = new Dual_Controller.KeyHandler.HotKeyHandler(this);
            string strValue = "";
            bool bValue = false;
            DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES objRegisterHotKeyValues = new DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES();

            bool bGetSettingKeyState = objSettings.GetHotkeyOptionParameterValue(ref strValue);
            // The stored key combinations fill the struct by ref. The option flag is written in
            // afterwards, so it is not lost to this read.
            objSettings.GetSwitchHotKeyStatusFromConfig(ref objRegisterHotKeyValues);
            objRegisterHotKeyValues.bSettingKeyState = bGetSettingKeyState;

            objHotKeyhandler.RegisterHotKeys(objRegisterHotKeyValues, bValue);
        }

        /// <summary>
        /// Same steps as SetKMHotKeysSettingsFromConfig, but with the file-transfer option and key
        /// status. It passes true to RegisterHotKeys.
        /// </summary>
        public void SetFileTransferHotKeysSettingsFromConfig()
        {
            Dual_Controller.SettingsWindow.Settings objSettings = new Dual_Controller.SettingsWindow.Settings();
            Dual_Controller.KeyHandler.HotKeyHandler objHotKeyhandler = new Dual_Controller.KeyHandler.HotKeyHandler(this);
            string strValue = "";
            bool bValue = true;
            DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES objRegisterHotKeyValues = new DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES();


            // The return value of the file-transfer option read becomes the enabled flag for these
            // hotkeys.
            bool bGetSettingKeyState = objSettings.GetFileTransferOptinParameterValue(ref strValue);

            objSettings.GetFileHotKeyStatusFromConfig(ref objRegisterHotKeyValues);
            objRegisterHotKeyValues.bSettingKeyState = bGetSettingKeyState;

            objHotKeyhandler.RegisterHotKeys(objRegisterHotKeyValues, bValue);
        }

        #region System Tray functions
        /// <summary>
        /// Load system tray icon
        /// </summary>
        public void LoadSystemTrayIcon()
        {
            // Creates the tray icon from the packed resource and makes it visible at once. It must
            // exist before LoadSystemTrayMenu, which subscribes to its events.
            m_notifySystemTrayIcon = new System.Windows.Forms.NotifyIcon();

            //adding icon
            string strIconPaht = "/Resources/Images/Dualcontrol.ico";
            // The relative URI is resolved against the application's resources, and the icon is
            // built from that stream.
            System.IO.Stream iconStream = Application.GetResourceStream(new Uri(strIconPaht, UriKind.Relative)).Stream;
            // The Icon object is kept in m_icoTrayIcon for as long as the tray icon uses it.
            m_icoTrayIcon = new System.Drawing.Icon(iconStream);
            m_notifySystemTrayIcon.Icon = m_icoTrayIcon;
            m_notifySystemTrayIcon.Text = "Dual Controller";
            m_notifySystemTrayIcon.Visible = true;
        }

        /// <summary>
        /// Load system tray Menu
        /// </summary> 
        public void LoadSystemTrayMenu()
        {
            // Wire-up the MouseClick handler
            m_notifySystemTrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(TrayIconEvent_MouseUp);

            // Double clicks have their own handler, separate from the MouseClick handler above.
            m_notifySystemTrayIcon.DoubleClick += new EventHandler(TrayIconEvent_MouseDoubleClick);

            // The handler gets a back-reference to this window and the context menu before
            // MenuEventManager is called. That call comes last so both fields are set when it
            // runs.
            m_MenuTrayMenuHadler = new DualController.TrayContextMenu.TrayMenuHandle();
            m_MenuTrayMenuHadler.m_obInstMainWindow = this;

            // FindResource throws if the key is not found. The "as" cast yields null if the
            // resource is not a ContextMenu.
            m_MenuTrayMenuHadler.m_SystemTrayMenu = this.FindResource("DualControllerSystemTrayConextMenu") as ContextMenu;
            m_MenuTrayMenuHadler.MenuEventManager();
        }

        #endregion

        #region InitializeLaunchMode

        /// <summary>
        /// Restores the mode saved in settings and starts the matching stack. It also registers the
        /// hotkeys that mode uses and refreshes the mode display.
        /// </summary>
        private void LaunchDCInPrevMode()
        {
            // The stored integer is cast straight to the enum, so a value outside the defined
            // modes reaches the default case.
            UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode = (DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo)m_objModeInfo.GetModeSelectionSettingsParameterValue();
            switch (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode)
            {
                // The home-page mode clears the saved mode data and starts nothing.
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eModeHomePage:
                    {
                        // Clear the Previous Mode and latest found subPC information
                        UIStatusManager.m_stDCCurrentModeInformation.Clear();
                    } break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode:
                    {
                        // The main PC location is read before the start, so
                        // StartDualControllerInMainPCMode and the UI helpers it calls see the
                        // stored value.
                        UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation = m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToPCMode();
                        StartDualControllerInMainPCMode();
                        // Main PC mode registers both the keyboard/mouse and the file-transfer
                        // hotkeys, after the stack start.
                        SetKMHotKeysSettingsFromConfig();
                        SetFileTransferHotKeysSettingsFromConfig();
                    }
                    break;
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode:
                    {
                        // Sub PC mode registers only the file-transfer hotkeys.
                        StartDualControllerInSubPCMode();
                        SetFileTransferHotKeysSettingsFromConfig();
                    } break;
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode:
                    {
                        // Mobile mode reads its own stored location and registers no hotkeys.
                        UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation = m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToMobileMode();
                        StartDualControllerInMobileMode();
                    } break;

                default: break;
            }
            // Runs for every case, including the default. It passes ePreviousMode as the switch
            // left it, and in the home-page case that is whatever Clear leaves.
            UpdateDCModeInfoInUI(UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode);

        }

        #endregion

        #region Start DC in MainPCMode
        /// <summary>
        /// Switches into main PC (server) mode. The guard skips all work when eCurrentMode already
        /// equals eCurrentSelectedMode.
        /// </summary>
        private void StartDualControllerInMainPCMode()
        {
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode != UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode)//Dual Controller is not yet started in MainPC Mode
            {
                // DDC/CI and the sub PC stack are torn down before the new mode is recorded, so
                // nothing from the previous mode keeps running.
                m_objDDCCICommunication.UnInitializeDDCCI();
                StopSubPCStackOnModeChange();
                UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode = DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eServerMode;
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode = DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode;
                // The clone mode flag and the EDID monitor check are stored in shared state for
                // the branches below and for later UI updates.
                UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled = m_objTopologyManager.IsCloneModeDetected();
                UIStatusManager.m_stDCCurrentModeInformation.bIsLGMonitor = Dual_Controller.EDID.ExtractEDIDInformation.IsLGMonitor();

                if (!UIStatusManager.m_stDCCurrentModeInformation.bIsLGMonitor)
                {
                    // If the EDID check fails, the main PC UI is shown in its reduced form. No
                    // stack, multicast server or pinger is started.
                    UpdateMainPCUI(false, "", false);
                }
                else
                {
                    // In clone mode the configuration is not evaluated again. eMonitorConfig keeps
                    // its earlier value and is passed on unchanged.
                    if (!UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled)
                    {
                        UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = IsMonitorConfigValid();
                    }
                    UpdateDC_UI_Based_On_MonitorConfig(UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig, UIStatusManager.m_stDCCurrentModeInformation.bIsCloneModeEnabled);

                    string strAttributeName = "";
                    // The stored on/off toggle decides whether the master stack starts. The same
                    // value is shown in the on/off check box.
                    bool bToggleStatus = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref strAttributeName);
                    UpdateMainPCConnOnOffCheckBoxStatus(bToggleStatus);

                    if (true == bToggleStatus)
                    {
                        // Toggle on: the connection stack is initialized as master.
                        InitializeDualControlStackAsMaster(false, true);
                    }
                    else
                    {
                        // Toggle off: the multicast server stops, refresh and PC-name entry are
                        // disabled, and the shadow overlay covers the PC configuration area.
                        m_objConnectionManager.StopMulticastServer();
                        EnableDisableMainPCPageRefreshButton(false);
                        UpdateEnterPCNameStatus(false);
                        PCConfigShadowBackground.Visibility = Visibility.Visible;
                    }
                    UpdateLastControlledSubPCInfo();

                    // The pinger starts in both toggle states once the EDID check has passed.
                    m_objConnectionManager.StartPinger();                    
                }
            }
        }

        /// <summary>
        /// Chooses the main PC page layout for a monitor configuration. Clone mode takes precedence
        /// over the configuration value.
        /// </summary>
        private void UpdateDC_UI_Based_On_MonitorConfig(DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG i_eCurrentConfig, bool i_bIsCloneModeEnabled)
        {
            // The monitor settings are offered only for a supported configuration.
            Btn_MonitorSettings.IsEnabled = !i_bIsCloneModeEnabled && i_eCurrentConfig == DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eMonitor_Supported_Config;
            if (false == i_bIsCloneModeEnabled)
            {
                // A configuration value outside these four cases leaves the UI unchanged apart
                // from the button state above.
                switch (i_eCurrentConfig)
                {
                    case DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor:
                        {                            
                            UpdateUIFor_eNotSupported_Monitor();
                        }
                        break;
                    case DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor:
                        {
                            UpdateUIFor_eNoUSB_Monitor();
                        }
                        break;
                    case DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eUSBMonitor_More_Than_One:
                        {
                            UpdateUIFor_eUSBMonitor_More_Than_One();
                        }
                        break;
                    case DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eMonitor_Supported_Config:
                        {
                            UpdatUIFor_eMonitor_Supported_Config();
                        }
                        break;
                }
            }
            else
            {
                UpdateUIFor_CloneModeTrue();
            }
        }

        /// <summary>
        /// Shows the page without connection controls and heading 3. Unlike the other cases, it
        /// runs in every mode, and it always records the configuration as not supported.
        /// </summary>
        private void UpdateUIFor_eNotSupported_Monitor()
        {
            npsLogger.Logger.Tracer_Log("UpdateUIFor_eNotSupported_Monitor Entering.......");
            
            UpdateMainPCConnectionPage(false);            
            UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading3);            
            npsLogger.Logger.Tracer_Log("UpdateUIFor_eNotSupported_Monitor Exiting.......");
            UIStatusManager.m_ePreviousMonitorConfig = DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNotSupported_Monitor;
        }

        /// <summary>
        /// Main PC mode rebuilds the page only when the recorded configuration is not already
        /// NoUSB, so repeated calls leave it unchanged. Mobile mode forces the toggle off on every
        /// call and does not record the configuration. Sub PC mode does nothing.
        /// </summary>
        private void UpdateUIFor_eNoUSB_Monitor()
        {
            string strToggleButtonParam = "";
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                if (UIStatusManager.m_ePreviousMonitorConfig != DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor)
                {
                    npsLogger.Logger.Tracer_Log(" Main PC Mode UpdateUIFor_eNoUSB_Monitor Entering.......");
                   
                    UpdateMainPCConnectionPage(true);
                    // The check box is restored from the stored toggle rather than forced off, so
                    // a connection switched on earlier stays on.
                    MainPCSubPC_OnOff_ChkBtn.IsChecked = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref strToggleButtonParam);
                    ShowSubPCMobileListInfo();
                    UpdateMainPCUI(true, "",true);
                    
                    npsLogger.Logger.Tracer_Log("Main PC Mode UpdateUIFor_eNoUSB_Monitor Exiting.......");
                    UIStatusManager.m_ePreviousMonitorConfig = DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor;
                }
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                npsLogger.Logger.Tracer_Log(" Mobile PC Mode UpdateUIFor_eNoUSB_Monitor Entering.......");
                UpdateMainPCConnectionPage(false);
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading3);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = false;                
                // IsChecked was set to false on the line before, so .Value has a value. The stored
                // toggle is turned off to match.
                m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(MainPCSubPC_OnOff_ChkBtn.IsChecked.Value);
                npsLogger.Logger.Tracer_Log("Mobile PC Mode UpdateUIFor_eNoUSB_Monitor Exiting.......");
            }
        }

        /// <summary>
        /// Changes nothing in main PC mode. In mobile mode it shows the connection page with the
        /// toggle forced off and saved, then heading 6.
        /// </summary>
        private void UpdateUIFor_eUSBMonitor_More_Than_One()
        {
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                return;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                npsLogger.Logger.Tracer_Log("Mobile PC mode UpdateUIFor_eUSBMonitor_More_Than_One Entering.......");
                UpdateMainPCConnectionPage(true);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = false;                
                m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(MainPCSubPC_OnOff_ChkBtn.IsChecked.Value);
                // The location comes from the value LaunchDCInPrevMode read for mobile mode.
                UpdateMainPCLocationInMainPCConnectionPage(UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation);                
                UpdateMainPCToMobileUI(true, "", true);
                ShowSubPCMobileListInfo();
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading6);
                npsLogger.Logger.Tracer_Log("Mobile PC mode UpdateUIFor_eUSBMonitor_More_Than_One Exiting.......");
            }
        }

        /// <summary>
        /// Changes nothing in main PC mode. In mobile mode it shows the connection page with the
        /// toggle restored from settings, then heading 5.
        /// </summary>
        private void UpdatUIFor_eMonitor_Supported_Config()
        {
            string strToggleButtonParam = "";
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                return;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                npsLogger.Logger.Tracer_Log("Mobile PC mode UpdatUIFor_eMonitor_Supported_Config Entering.......");
                UpdateMainPCConnectionPage(true);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref strToggleButtonParam);
                UpdateMainPCLocationInMainPCConnectionPage(UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation);
                int nTemp = 1;
                nTemp = Dual_Controller.EdgeHandler.AutoEdgeHandler.m_listAvilableDisplayIDs.Count();
                UpdateMainPCToMobileUI(true, "", true);
                ShowSubPCMobileListInfo();
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading5);
                npsLogger.Logger.Tracer_Log("Mobile PC mode UpdatUIFor_eMonitor_Supported_Config Exiting.......");
            }
        }

        /// <summary>
        /// Main PC mode rebuilds the page unless the recorded configuration is NoUSB, then records
        /// NoUSB. Moving between clone mode and the NoUSB case therefore does not rebuild it again.
        /// </summary>
        private void UpdateUIFor_CloneModeTrue()
        {
            string strToggleButtonParam = "";
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                if (UIStatusManager.m_ePreviousMonitorConfig != DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor)
                {
                    UpdateMainPCConnectionPage(true);
                    MainPCSubPC_OnOff_ChkBtn.IsChecked = m_objToggleButtonMgr.GetMainPCToggleButtonParameterValue(ref strToggleButtonParam);
                    UpdateMainPCLocationInMainPCConnectionPage(UIStatusManager.m_stDCCurrentModeInformation.nMainPCLocation);                    
                    ShowSubPCMobileListInfo();
                    UpdateMainPCUI(true, "", true);
                    UIStatusManager.m_ePreviousMonitorConfig = DualDual_Controller.Common.DualControllerCommon.T_E_DC_SUPPORTED_MONITOR_CONFIG.eNoUSB_Monitor;
                }
            }           
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {               
                // In mobile mode, clone mode hides the connection controls, shows heading 4, and
                // saves the toggle as off.
                UpdateMainPCConnectionPage(false);
                UpdateMainPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.MainPCConnectionPageHeading4);
                MainPCSubPC_OnOff_ChkBtn.IsChecked = false;                
                m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(MainPCSubPC_OnOff_ChkBtn.IsChecked.Value);
            }
        }

        #endregion

        #region Start DC in SubPCMode

        /// <summary>
        /// Switches into sub PC (multicast server) mode. It closes any file transfer, disconnects
        /// the previous server role, gathers this machine's details and, when a network adapter
        /// exists, starts the slave stack.
        /// </summary>
        private void StartDualControllerInSubPCMode()
        {
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode != UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode)//Dual Controller is not yet started in SubPC Mode
            {
                // The previous selected mode is saved before it is overwritten, because the
                // disconnect below depends on it.
                DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo eLastSelectedMode = UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode;
                UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode = DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode;
                // An active file transfer is closed only while the app manager is running, and its
                // flag is cleared so it is not closed twice.
                if (UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus && m_objConnectionManager.IsAppManagerInitialized())
                {
                    m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                    UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                }
                if ((DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eServerMode == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode) && m_objConnectionManager.IsAppManagerInitialized())
                {
                    // When coming from server mode, a previous mobile session is explicitly
                    // toggled off. Otherwise connected sub PCs are sent through the master-mode
                    // disconnect routine.
                    if (eLastSelectedMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
                    {
                        /* Explicitlty tOGGLE OFF Main PC*/
                        SendMainPCToggleOffToMobile();
                    }
                    else
                    {
                        m_objConnectionManager.ProcessSubPCDisconnectRoutineOnMasterModeChange(DualDual_Controller.Common.DualControllerCommon.T_E_DISCONNECT_EVENT_TYPE.eDisconnect_None);
                    }
                }
                m_objConnectionManager.GetSystemOSInfo(ref UIStatusManager.m_stDCCurrentModeInformation.OSName);
                UIStatusManager.m_stDCCurrentModeInformation.IPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                // The host name is looked up with the IP address read on the line before, so these
                // two steps must keep this order.
                m_objConnectionManager.GetSystemHostName(ref UIStatusManager.m_stDCCurrentModeInformation.strHostName, UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                SubPCPage_SubPCName.Text = UIStatusManager.m_stDCCurrentModeInformation.strHostName;
                UpdateSubPCDetailsInSubPCConnectionPage();
                // Setting the mode here, before InitializeDualControlStackAsSlave, means a running
                // app manager sees a mode other than eUnInitialized and is uninitialized first.
                UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode = DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer;
                SetSubPCOnOffStatus(true);

                // With no network adapter, the stack is not started. The network flag is cleared
                // and a no-network balloon message is shown instead.
                if (0 == m_objDCNetworkCardInfo.GetAdapterCount())
                {
                    UpdateToggleButtonStatus(false);
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = false;
                    DisplayBalloonMessage(DualDual_Controller.Common.DualControllerCommon.T_E_BALLOON_MESSAGE.e_MSG_No_NetworkConnection);
                }
                else
                {
                    UpdateToggleButtonStatus(true);
                    UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = true;
                    UpdateConnOnOffCheckBoxStatusForSubPC();
                    InitializeDualControlStackAsSlave(false);
                    m_objConnectionManager.StartPinger();
                    // The on/off status is read again after the check box update. Only a false
                    // result reaches ToggleMulticastServerFunctionality, with false as its
                    // argument.
                    bool bValue = GetSubPCOnOffStatus();
                    if (bValue == false)
                    {
                        ToggleMulticastServerFunctionality(bValue);
                    }

                }

                UpdateSubPCConnectionHeadingText(Dual_Controller_2._0.Properties.Resources.SubPCConnectionPageHeading);

            }
            else
            {
                // Already running in sub PC mode: the method returns here and skips the monitor
                // and culture steps below.
                npsLogger.Logger.Tracer_Log("Dual Controller is already running in Sub-PC mode");
                return;
            }

            // The monitor configuration is refreshed for both network outcomes, because both
            // continue past the mode block.
            UIStatusManager.m_stDCCurrentModeInformation.eMonitorConfig = IsMonitorConfigValid();
            string strCurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture.EnglishName;
            char[] delimiterChars = { '(', ',', ')' };
            string[] words = strCurrentCulture.Split(delimiterChars);
            // EnglishName looks like "Russian (Russia)". Splitting on '(', ',' and ')' gives
            // "Russian " first, and Trim makes it "Russian". Split always returns at least one
            // element, so words[0] exists.
            string strCulture = words[0].Trim();
            if (strCulture == "Russian")
            {
                // Only a Russian culture changes the label size. For other cultures the font size
                // is left as it was, not reset.
                SubPCSideSubPCLabel.FontSize = 14;
            }
        }

        private void UpdateToggleButtonStatus(bool i_bStatus)
        {
        }

        /// <summary>
        /// Puts the connection stack into multicast-server (slave) mode and marks the main PC stack
        /// as not initialized.
        /// </summary>
        private void InitializeDualControlStackAsSlave(bool bvalue)
        {
            UIStatusManager.bIsMainPCStackInitialized = false;

            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                // A running stack is uninitialized only when the shared connection mode is
                // something other than eUnInitialized.
                if (UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode != DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eUnInitialized)
                {
                    UninitializeDualControlSppStack();
                }
            }

            DualDual_Controller.Common.DualControllerCommon.T_S_CONNECTION_CONFIGURATION objConnectionSettingsConfig = new DualDual_Controller.Common.DualControllerCommon.T_S_CONNECTION_CONFIGURATION();
            // Clear resets the other configuration fields before the connection mode is set.
            objConnectionSettingsConfig.Clear();
            objConnectionSettingsConfig.eConncetionMode = DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer;

            // The stack is initialized only if IsAppManagerInitialized reports false at this
            // point. It uses the IP address stored in shared state, which
            // StartDualControllerInSubPCMode sets before calling this.
            if (!m_objConnectionManager.IsAppManagerInitialized())
                m_objConnectionManager.InitializeDualControlStackForMasterSlaveMode(objConnectionSettingsConfig, "", UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
        }
        #endregion
    }
}
