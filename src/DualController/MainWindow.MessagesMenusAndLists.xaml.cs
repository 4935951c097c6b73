/*
 * Routes the window messages posted by the Dual Control stack, the edge handler, hot keys and the
 * network check to handler methods of the main window. It also drives the UI parts those handlers
 * and the user touch: the dialogs, the tray menu, the PC list and the PC configuration canvas. The
 * PC list is a ListBox of StackPanel rows, and the code treats a row with more than one child as a
 * device row: child 0 is the name, child 1 the address and child 2 the delete icon. Header and "no
 * device" rows are found by their text instead. Canvas tiles live in three collections
 * (m_lstSubPCControls, m_lstAllControls and m_lstPCConfigurationSubPCData) that tile code keeps in
 * step, and the last one is what is written to the canvas position file. Display changes are
 * debounced through a timer, and each control request to a sub PC is paired with a response timer
 * whose tick drops the request if no answer came.
 */
namespace DualController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Dual_Controller.EdgeHandler;
    using Dual_Controller.KeyHandler;
    using Dual_Controller.SettingsWindow;
    using Dual_Controller.SubPCCanvasPosition;
    using Dual_Controller.SubPCListInfo;
    using Dual_Controller.WindowsMsg;
    using Dual_Controller_2._0.MonitorSettingPopUp;
    using Dual_Controller_2._0.NetworkCardSelectWindow;
    using Dual_Controller_2._0.PopUpWindow;
    using Dual_Controller_2._0.UIConstants;
    using DualController.Opacity;
    using DualDual_Controller.Common;
    using static DualDual_Controller.Common.DualControllerCommon;
    using T_S_PCMOBILE_HISTORY = Dual_Controller.SubPCListInfo.HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY;
    using T_S_SUBPCCANVASPOSITION = Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION;

    /// <summary>
    /// The window messages of the stack, the windows the main window opens, the tray menu, the
    /// PC list and the PC configuration canvas.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Win32 message sent to top-level windows after the display resolution changes; WndProc
        /// answers it by restarting a debounce timer rather than relaying out at once.
        /// </summary>
        private const int WM_DISPLAYCHANGE = 0x007E;

        /// <summary>
        /// A second launch sends this to bring the running window forward.
        /// </summary>
        private const int WM_DC_ACTIVATE_RUNNING_INSTANCE = 1027;

        #region Window messages
        /// <summary>
        /// Hands the messages the Dual Control stack, the edge handler and the network check post
        /// to this window over to their handlers.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Checked first so that a second launch only brings this window forward through
            // TrayMenuDCStart, which also restores it from the minimized state.
            if (msg == WM_DC_ACTIVATE_RUNNING_INSTANCE)
            {
                TrayMenuDCStart();
                handled = true;
                return IntPtr.Zero;
            }
            // Each WM_DISPLAYCHANGE stops and restarts the timer, so a burst of changes ends in a
            // single HandleDisplayChangeEventTimer tick after the last one, and both flags stay
            // true until then. handled is not set here, so the message also goes on to default
            // processing.
            if (msg == WM_DISPLAYCHANGE)
            {
                m_bIsDisplayChangeIsInProgress = true;
                m_bIsDisplayChangeEventReceived = true;
                m_objDisplayChangeTimer.Stop();
                m_objDisplayChangeTimer.Start();
                return IntPtr.Zero;
            }
            // wParam carries the id of the registered hot key. The file transfer id goes to the
            // file transfer handler and any other id to the general hot key handler, both called
            // with zero arguments instead of this message's parameters.
            if (msg == HotKeyHandler.WM_HOTKEY)
            {
                if ((int)wParam == HotKeyHandler.HOTKEY_ID_FILETRANSFER)
                    OnReceiveFileTransferHotKeyPressRegistredMessage(IntPtr.Zero, IntPtr.Zero);
                else
                    OnRecieveHotKeyPressedRegisteredMessage(IntPtr.Zero, IntPtr.Zero);
                handled = true;
                return IntPtr.Zero;
            }

            // handled is set to true up front so that every matched case counts as handled. Only
            // the default case resets it to false, which lets WPF and other hooks see messages
            // this window does not know. The message number is cast to the DCWinMsg enum, and
            // lResult is returned as the message result.
            long lResult = 0;
            handled = true;
            switch ((DCWinMsg)msg)
            {
                case DCWinMsg.WM_DUALCONTROL_AUTO_EDGE_HANDLER: lResult = OnRecievedAutoEdgeHandlerRegisteredMessageNew(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_AUTO_EDGE_HANDLER_FOR_SUBPC_MOUSE_MOVE: lResult = OnRecievedAutoEdgeHandlerRegisteredMessageForSubPCMouseMove(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_AUTO_EDGE_HANDLER_EXCEPTIONAL_CASE: lResult = OnRecievedAutoEdgeHandlerExceptionalCaseRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_DRAW_OPACITY_WINDOW: lResult = OnRecievedDrawOpacityWindowMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_HOT_KEY_PRESSED: lResult = OnRecieveHotKeyPressedRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_HOT_KEY_STATUS_CHANGE: lResult = OnRecievedHotKeyStatusChangeRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SPECIAL_KEY_STATUS: lResult = OnReceiveSpecialKeyStatusRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SHOW_CURSOR_STATUS: lResult = OnReceiveShowCursorStatusRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SET_MOUSE_POSITION_ON_AUTO_EDGE: lResult = OnReceiveSetMousePoistionOnAutoEdgeRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_MOUSE_MOVE: lResult = OnRecieveMouseMoveRegisteredMessage(wParam, lParam); break;
                // The two network check cases leave lResult at 0 and only update the card info
                // object.
                case DCWinMsg.WM_DUALCONTROL_CHECK_NETWORK_CONNECTION_TRUE: m_objDCNetworkCardInfo.CheckDCNetworkStatus_Update_True(); break;
                case DCWinMsg.WM_DUALCONTROL_CHECK_NETWORK_CONNECTION_FALSE: m_objDCNetworkCardInfo.CheckDCNetworkStatus_Update_False(); break;
                case DCWinMsg.WM_DUALCONTROL_SUB_AND_MASTER_PC_CONNECTION: lResult = OnReceiveSubAndMasterPCConnectionRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_MULTIPLE_MASTER_ACKNOWLEDGE: lResult = OnReceiveMultipleMasterAcknoldgeRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_MULTIPLE_MASTER_CONNECTION_REQUEST: lResult = OnReceiveMultipleMasterConnectionRequestRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_MULTIPLE_MASTER_TCP_CONNECTION_STATUS: lResult = OnReceiveMultipleMasterTCPConnectionStatusRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SUBPC_TO_MASTERPC_NETWORK_CONNECTION_STATUS: lResult = OnReceiveSubPCToMasterPCNetworkConnectionStatus(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SUBPC_DIRECT_TCP_CONNECT_STATUS: lResult = OnRecievedSubPCDirectTCPConnectStatusRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_MASTERPC_LOCATION_IN_SUBPC: lResult = OnRecievedMasterPCLocationInSubPCRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_DRAG_DROP_EVENT_SEND_MASTERPC_LOCATION_WND_MSG: lResult = OnRecievedDagAndDropToSendMasterPCLocationWndRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_DRAG_DROP_NOTIFY_SUBPC_FOR_FILE_TRANSFER: lResult = OnRecievedDagAndDropNotifySubPCForFileTransferWndRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_DRAG_DROP_NOTIFY_MASTERPC_FOR_FILE_TRANSFER: lResult = OnRecievedDagAndDropNotifyMasterPCForFileTransferWndRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_DRAG_DROP_TO_DRAW_WND: lResult = OnRecievedDagAndDropToDrawWndRegisteredMessage(wParam, lParam); break;
                // The drop handling returns 0 at once. RunFileTransferThread runs on a thread-pool
                // thread, and only after it returns is
                // StartFileTransferBetweenSourceAndDestination queued back onto the UI dispatcher,
                // so the window procedure never waits for the transfer preparation.
                case DCWinMsg.WM_DUALCONTROL_DRAG_DROP_FILES_DROPPED:
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        RunFileTransferThread();
                        Dispatcher.BeginInvoke(new Action(StartFileTransferBetweenSourceAndDestination));
                    });
                    break;
                case DCWinMsg.WM_DUALCONTROL_MASTERPC_FILE_TRANSFER_TO_SUBPC: lResult = OnRecievedMasterPCFileTransferToSubPCRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SUBPC_FILE_TRANSFER_TO_MASTERPC: lResult = OnRecievedSubPCFileTransferToMasterPCRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_DUALCONTROL_SEND_FILE_TRANSFER_SHARED_DATA_TO_CONNECTED_PC: lResult = OnRecievedSendFileTransfeSharedDataToConnectedPCWndRegisteredMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_HOT_KEY_PRESSED: lResult = OnReceiveFileTransferHotKeyPressRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_HOT_KEY_STATUS: lResult = OnReceiveFileTransferHotKeyStatusRegistredMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_SESSION_MODE: lResult = OnReceiveFileTransferSessionModeMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_UPDATE_UI: lResult = OnReceiveFileTransferUpdateUIMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_TOTAL_FILE_COUNT: lResult = OnReceiveFileTransferTotalFileCountMessage(wParam, lParam); break;
                case DCWinMsg.WM_FILEMANAGER_FILE_TRANSFER_BALLOON_MESSAGE: lResult = OnReceiveFileTransferBallonMessage(wParam, lParam); break;
                // Unlike the other cases, this one passes wParam as an int together with the
                // shared transfer info field instead of lParam.
                case DCWinMsg.WM_FILEMANAGER_RECEIVE_PASTE_CLIPBOARD_MESSAGE_FROM_TCP_QUEUE: lResult = OnReceiveClipboardPasteRegistredMessage((int)wParam, m_stFileTransferSharedInfo); break;
                case DCWinMsg.WM_FILEMANAGER_RECEIVE_FILE_TRANSFER_STATUS_MESSAGE: lResult = OnReceiveFileStatusRegistredMessage(wParam, lParam); break;
                default: handled = false; break;
            }
            return (IntPtr)lResult;
        }

        /// <summary>
        /// Display changes are handled once they have settled: the window layout is fitted to the
        /// new displays and the edge switching may go on.
        /// </summary>
        private void HandleDisplayChangeEventTimer(object sender, EventArgs e)
        {
            // Stopping first makes the debounce fire once per burst. The layout is refitted before
            // the two flags are cleared, so code that checks them keeps waiting until the window
            // matches the new displays.
            m_objDisplayChangeTimer.Stop();
            SetMainWindowWidthAndHeightOnDisplayChange();
            m_bIsDisplayChangeEventReceived = false;
            m_bIsDisplayChangeIsInProgress = false;
        }

        /// <summary>
        /// The sub PC asked for control gave no answer in time: the request is dropped.
        /// </summary>
        private void HandleSubPC_No_Response(object sender, EventArgs e)
        {
            // The timer is stopped at once so it fires only once per request. If the sub PC
            // answered in the meantime, which sets m_bIsSubPCResponded, nothing is undone.
            m_objMonitorSub_PCResponse.Stop();
            if (UIStatusManager.m_bIsSubPCResponded)
            {
                return;
            }
            // Clears both guards that PCListBox_PreviewMouseLeftButtonUp checks, so another row
            // can be clicked again, and marks the tile's entry as Red in the configuration list.
            UIStatusManager.bIsControllingPCInProgress = false;
            m_nControlMouseUpEventInProgressInPCList = 0;
            UpdateEnterPCNameStatus(true);
            ModifyConnectionStatusValueInPCConfigurationList(m_strSubPCstrIPAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
            RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
            // As the other failure paths do: the silent sub PC leaves the auto-connect queue and
            // the next one is asked.
            m_lstSubPCAutoConnList.RemoveAll(x => x.strIPAddress == m_strSubPCstrIPAddress);
            // OnStartControlSubPC starts the response timer again for the new head of the queue.
            // As each sub PC times out it is removed, so the queue is walked one entry at a time
            // until it is empty.
            if (m_lstSubPCAutoConnList.Count > 0)
            {
                OnStartControlSubPC(m_lstSubPCAutoConnList[0]);
            }
        }
        #endregion

        #region Windows opened from the main window
        /// <summary>
        /// Decrements the shadow reference count without going below zero, and hides the shadow and
        /// re-enables resizing only when the count reaches zero. With a count of 2 the first call
        /// leaves the shadow up at 1; the second collapses it. A call made at 0 still collapses it.
        /// </summary>
        public void CollapseShadowBackgroudVisibility()
        {
            if (m_nShadowWndRefCount > 0)
            {
                m_nShadowWndRefCount--;
            }
            if (m_nShadowWndRefCount == 0)
            {
                ShadowBackground.Visibility = Visibility.Collapsed;
                EnableResizingOfMainWindow();
            }
        }

        private void Btn_AppSettings_Click(object sender, RoutedEventArgs e)
        {
            // Only one settings window is kept. When the flag and the instance are both set, the
            // existing window is activated and no shadow is shown; the shadow is raised only on
            // the path that builds a new window.
            if (m_bAppSettingWindow && m_objAppSettingWindow != null)
            {
                m_objAppSettingWindow.Activate();
                return;
            }
            ShowShadowWindow();
            // Show is modeless, so the main window keeps processing stack messages while settings
            // are open. Setting Owner keeps the dialog above the main window and lets CenterOwner
            // place it.
            SettingsWindow objSettingsWindow = new SettingsWindow(this);
            objSettingsWindow.Owner = this;
            objSettingsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            objSettingsWindow.Show();
        }

        private void Btn_MonitorSettings_Click(object sender, RoutedEventArgs e)
        {
            if (m_bPBPWnd && m_objPBPWnd != null)
            {
                m_objPBPWnd.Activate();
                return;
            }
            ShowShadowWindow();
            MonitorSettingPopUp objMonitorSettingPopUp = new MonitorSettingPopUp(this);
            objMonitorSettingPopUp.Owner = this;
            objMonitorSettingPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            objMonitorSettingPopUp.Show();
        }

        private void Btn_NetworkCard_Click(object sender, RoutedEventArgs e)
        {
            LaunchNetworkAdapterDialog();
        }

        /// <summary>
        /// Lets the user pick the network card when the PC has more than one.
        /// </summary>
        private void LaunchNetworkAdapterDialog()
        {
            // Instead of a flag field, the open application windows are scanned by type, so a
            // second click while the dialog is open returns before any shadow or second dialog
            // appears.
            foreach (Window objWindow in Application.Current.Windows)
            {
                if (objWindow is NetworkCardSelect)
                {
                    return;
                }
            }
            ShowShadowWindow();
            NetworkCardSelect objNetworkCardSelect = new NetworkCardSelect(this);
            objNetworkCardSelect.Owner = this;
            objNetworkCardSelect.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            objNetworkCardSelect.Show();
        }

        /// <summary>
        /// With auto update on, a newer version is announced in the tray; a click on the
        /// announcement downloads it. The check runs off the UI thread, since it asks the update
        /// server.
        /// </summary>
        private void IsSoftwareUpdateAvailable()
        {
            // Returns before any network work when GetAutoUpdateSettingsParameterValue returns
            // false; the text passed back in strAutoUpdate is not examined here.
            string strAutoUpdate = "";
            if (!new Settings().GetAutoUpdateSettingsParameterValue(ref strAutoUpdate))
            {
                return;
            }
            System.Threading.Tasks.Task.Run(() =>
            {
                // The status starts as eNoHigherVersion, so if the check leaves it unchanged no
                // balloon is shown and no handler is added.
                UIStatusManager.TE_SOFTWARE_UPDATE_ERROR eStatus = UIStatusManager.TE_SOFTWARE_UPDATE_ERROR.eNoHigherVersion;
                string strDownloadURL = "";
                new SoftwareDownload().CheckSoftwareUpdateAvailability(ref eStatus, ref strDownloadURL);
                if (eStatus == UIStatusManager.TE_SOFTWARE_UPDATE_ERROR.eHigherVersionAvailbale)
                {
                    // The formatted announcement serves both as the balloon text and as the key
                    // the click handler compares against.
                    string strAnnouncement = string.Format(Dual_Controller_2._0.Properties.Resources.SoftwareUpdateAvailable, strDownloadURL);
                    // The tray icon event and the balloon are touched only on the UI thread, which
                    // is why they are queued through Dispatcher.BeginInvoke from the pool thread.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The handler compares the icon's current balloon text with this
                        // announcement, so clicks on any other balloon shown later on the same
                        // icon do not start a download.
                        m_notifySystemTrayIcon.BalloonTipClicked += (sender, e) =>
                        {
                            if (m_notifySystemTrayIcon.BalloonTipText == strAnnouncement)
                            {
                                new SoftwareDownload().DownloadLatestSoftwareVersion(strDownloadURL);
                            }
                        };
                        ShowBalloonMessage(strAnnouncement);
                    }));
                }
            });
        }

        /// <summary>
        /// Shows or hides the see-through window laid over the main PC's screen while a sub PC
        /// has the keyboard and mouse.
        /// </summary>
        private void SetOpacityWindow(bool bShow, int nX, int nY, int nWidth, int nHeight)
        {
            // Hiding keeps the window instance, so the next show reuses it and only the first show
            // creates it.
            if (!bShow)
            {
                if (m_wndOpacityWindow != null)
                {
                    m_wndOpacityWindow.Hide();
                }
                return;
            }
            if (m_wndOpacityWindow == null)
            {
                m_wndOpacityWindow = new OpacityWnd();
            }
            // The values passed in are divided by m_ScaleFactor before they become WPF Left, Top,
            // Width and Height. With a factor of 1.5, nX 1920 and nWidth 300 become Left 1280 and
            // Width 200.
            m_wndOpacityWindow.Left = nX / m_ScaleFactor;
            m_wndOpacityWindow.Top = nY / m_ScaleFactor;
            m_wndOpacityWindow.Width = nWidth / m_ScaleFactor;
            m_wndOpacityWindow.Height = nHeight / m_ScaleFactor;
            m_wndOpacityWindow.Show();
        }
        #endregion

        #region Tray menu
        /// <summary>
        /// Show and Visible bring the window back after it was hidden to the tray. A minimized
        /// window is restored before the state manager is told it is maximized, and Activate comes
        /// last to give the window focus.
        /// </summary>
        public void TrayMenuDCStart()
        {
            Show();
            Visibility = Visibility.Visible;
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            m_objUIStatusManager.SetMaximizeState(true);
            Activate();
        }

        public void TrayMenuPcToPC_MainPCMode()
        {
            // Mode switches from the tray are ignored until the user agreement status is eAgree.
            if (m_nUserAgreementStatus != (int)E_BUTTON_MODE.eAgree)
            {
                return;
            }
            TrayMenuDCStart();
            // Setting IsChecked in code does not raise Click, so the click handler is called
            // directly to run the same path as a user click.
            Chk_PCtoPC_MainPC.IsChecked = true;
            Chk_PCtoPC_MainPC_Click(Chk_PCtoPC_MainPC, new RoutedEventArgs());
        }

        public void TrayMenuPcToPC_SubPCMode()
        {
            if (m_nUserAgreementStatus != (int)E_BUTTON_MODE.eAgree)
            {
                return;
            }
            TrayMenuDCStart();
            Chk_PCtoPC_SubPC.IsChecked = true;
            Chk_PCtoPC_SubPC_Click(Chk_PCtoPC_SubPC, new RoutedEventArgs());
        }

        public void TraymenuDCExit()
        {
            // The layout is saved before anything shuts down. The stack is uninitialized only when
            // its app manager reports itself initialized. The tray icon is hidden before it is
            // disposed so it does not stay in the notification area, and the threads are stopped
            // before Shutdown is called.
            SetMainWindowLayoutToConfig();
            if (m_objConnectionManager.IsAppManagerInitialized())
            {
                m_objConnectionManager.UnInititializeDualControlStackAppManager();
            }
            m_notifySystemTrayIcon.Visible = false;
            m_notifySystemTrayIcon.Dispose();
            StopThreadsAndTrayHook();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// The network check and pinger threads are foreground loops: the process ends only once
        /// they are asked to stop.
        /// </summary>
        private void StopThreadsAndTrayHook()
        {
            m_objDCNetworkCardInfo.StopNWConnCheckThread();
            m_objConnectionManager.StopPinger();
            DualController.TrayMenuMouseHook.TrayMenuMouseHookImpl.UnInstallMouseHook();
        }
        #endregion

        /// <summary>
        /// The main PC's ON/OFF switch: on starts the main PC stack and enables the page, as the
        /// network's return does; off disconnects the sub PCs, stops the stack and dims the page.
        /// </summary>
        private void MainPCSubPC_OnOff_ChkBtn_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, and only true counts as on, so an indeterminate value
            // is handled as off. The toggle state is stored before the stack is started or
            // stopped.
            bool bIsOn = MainPCSubPC_OnOff_ChkBtn.IsChecked == true;
            m_objToggleButtonMgr.SetMainPCToggleButtonParameterValue(bIsOn);
            if (bIsOn)
            {
                // The first argument is true only when the current mode is the mobile mode.
                InitializeDualControlStackAsMaster(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMobileMode, true);
                PCConfigShadowBackground.Visibility = Visibility.Collapsed;
                UpdateEnabledImageForHistoryDevicesOnToggleButtonOff();
            }
            else
            {
                // The sub PCs are disconnected while the stack is still running, and only then is
                // the stack uninitialized.
                m_objConnectionManager.ProcessSubPCDisconnectRoutineOnMasterModeChange(T_E_DISCONNECT_EVENT_TYPE.eDisconnect_ToggleOff);
                UninitializeDualControlSppStack();
                PCConfigShadowBackground.Visibility = Visibility.Visible;
                RemoveDiscoveredDevicesOnMainPCToggleButtonOff();
                UpdateDisabledImageForHistoryDevicesOnToggleButtonOff();
            }
            // These three lines run in both directions, enabling or disabling the refresh button,
            // name entry and list together with the switch.
            EnableDisableMainPCPageRefreshButton(bIsOn);
            UpdateEnterPCNameStatus(bIsOn);
            PCListBox.IsEnabled = bIsOn;
        }

        #region PC list
        /// <summary>
        /// A header row has one child, which is the text block. Device rows hold more children, and
        /// other code uses Children.Count &gt; 1 to tell the two kinds apart.
        /// </summary>
        public void AddHeaderToList(string strHeaderName)
        {
            StackPanel stackpanel = new StackPanel();
            stackpanel.Width = 252d;
            TextBlock textBlockHeader = new TextBlock();
            textBlockHeader.FontSize = 14d;
            textBlockHeader.Margin = new Thickness(10d, 6d, 0d, 6d);
            textBlockHeader.Text = strHeaderName;
            stackpanel.Children.Add(textBlockHeader);
            PCListBox.Items.Add(stackpanel);
        }

        /// <summary>
        /// Fills the list with the History section (from the history file, for the current
        /// mode) and an empty Discovered section.
        /// </summary>
        private void ShowSubPCMobileListInfo()
        {
            string strError = "";
            List<T_S_PCMOBILE_HISTORY> lstHistoryData = new List<T_S_PCMOBILE_HISTORY>();
            // The error text is not checked; the two lists are built from whatever the call left
            // in lstHistoryData.
            m_objHistoryDiscoveredSubPCInfo.GetSubPCHistoryInfoFromConfigFile(ref lstHistoryData, ref strError);
            // Sub PC and mobile entries share one file and are split by their key. Both kinds stay
            // in memory even though only one is shown, so SaveSubPCMobileHistoryDataToConfigFile
            // can write both back.
            m_lstSubPCHistoryData = lstHistoryData.Where(x => x.strSubPCMobileKey == HistoryDiscoveredSubPCInfo.m_strSubPCHistoryKey).ToList();
            m_lstMobileHistoryData = lstHistoryData.Where(x => x.strSubPCMobileKey == HistoryDiscoveredSubPCInfo.m_strMobilePCHistoryKey).ToList();

            PCListBox.Items.Clear();
            m_objHistoryDiscoveredSubPCInfo.AddHistoryHeaderToSubPCList(Dual_Controller_2._0.Properties.Resources.History);
            // The section shown depends on the previous mode, not the current one.
            List<T_S_PCMOBILE_HISTORY> lstShown = (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == T_E_DCModeInfo.eMobileMode) ? m_lstMobileHistoryData : m_lstSubPCHistoryData;
            // The newest entry is the last one of the list and is shown at the top.
            foreach (T_S_PCMOBILE_HISTORY stHistory in lstShown)
            {
                // Every entry is inserted at position 1, just under the History header, so each
                // one pushes the earlier ones down. Entries A, B and C appear as C, B, A.
                InsertConnectedSubPCOrMobileAtPosition(stHistory.strSubPCMobileIPAddress, stHistory.strSubPCMobileName, 1, false);
            }
            AddNoDeviceTextUnderHistoryLabel();
            m_objHistoryDiscoveredSubPCInfo.AddDiscoveredHeaderToSubPCList(Dual_Controller_2._0.Properties.Resources.Discovered);
            AddNoDeviceTextUnderDiscoveryLabel();
        }

        private void SaveSubPCMobileHistoryDataToConfigFile()
        {
            string strError = "";
            // The file is rewritten with the sub PC entries first and then the mobile entries,
            // taken only from the two in-memory lists. Any change must be made in those lists
            // before this is called.
            List<T_S_PCMOBILE_HISTORY> lstHistoryData = new List<T_S_PCMOBILE_HISTORY>(m_lstSubPCHistoryData);
            lstHistoryData.AddRange(m_lstMobileHistoryData);
            m_objHistoryDiscoveredSubPCInfo.SaveSubPCListInfoInHistoryConfigFile(lstHistoryData, ref strError);
        }

        private bool IsPresentUnderHistoryList(string strIPAddress)
        {
            return m_lstSubPCHistoryData.Any(x => x.strSubPCMobileIPAddress == strIPAddress)
                || m_lstMobileHistoryData.Any(x => x.strSubPCMobileIPAddress == strIPAddress);
        }

        /// <summary>
        /// Drops the history entry of the address; its name is passed back.
        /// </summary>
        private void UpdateListToDeleteDataFromHistoryConfigFile(string strIPAddress, ref string strLabelName)
        {
            // Both lists are searched, and only the first match in each is removed. When the
            // address is absent, strLabelName keeps its incoming value. When the address is in
            // both lists, the name from the mobile list wins because that list is visited second.
            foreach (List<T_S_PCMOBILE_HISTORY> lstHistory in new[] { m_lstSubPCHistoryData, m_lstMobileHistoryData })
            {
                int nIndex = lstHistory.FindIndex(x => x.strSubPCMobileIPAddress == strIPAddress);
                if (nIndex >= 0)
                {
                    strLabelName = lstHistory[nIndex].strSubPCMobileName;
                    lstHistory.RemoveAt(nIndex);
                }
            }
        }

        /// <summary>
        /// A sub PC found on the network goes under Discovered, once.
        /// </summary>
        private void AddDeviceToDiscoveredList(string strDeviceName, string strIPAddress, string strUniqueID, bool bNeedSelectedImage)
        {
            // The address in child 1 is compared across every row, History included, so an address
            // already listed anywhere is not added again.
            foreach (object objItem in PCListBox.Items)
            {
                StackPanel stackpanel = objItem as StackPanel;
                if (stackpanel.Children.Count > 1 && (stackpanel.Children[1] as TextBlock).Text == strIPAddress)
                {
                    return;
                }
            }
            RemoveNoDeviceTextUnderDiscoveryLabel();
            // Inserting at Items.Count appends the row at the end of the list, where the
            // Discovered section sits.
            InsertConnectedSubPCOrMobileAtPosition(strIPAddress, strDeviceName, PCListBox.Items.Count, bNeedSelectedImage);
        }

        /// <summary>
        /// A sub PC that left moves to the bottom of the History section.
        /// </summary>
        private void PlaceTheSubPCAtTheBottomOfHistoryDevices(T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stSubPC)
        {
            // ucarrMacAddress holds the address that is compared with each row's child 1, as it
            // does throughout this file; DrawSavedPCConfiguration fills it from strSubPCIPAddr.
            string strIPAddress = stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress;
            // The loop walks backwards so that RemoveAt does not shift rows that have not been
            // visited yet. Every row carrying this address is removed, whatever its section.
            for (int i = PCListBox.Items.Count - 1; i >= 0; i--)
            {
                StackPanel stackpanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                if (stackpanel.Children.Count > 1 && (stackpanel.Children[1] as TextBlock).Text == strIPAddress)
                {
                    PCListBox.Items.RemoveAt(i);
                }
            }
            RemoveNoDeviceTextUnderHistoryLabel();
            // The row is reinserted just above the Discovered header. If no row has that header
            // text, the device is removed and not added back.
            for (int i = 0; i < PCListBox.Items.Count; i++)
            {
                StackPanel stackpanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                if ((stackpanel.Children[0] as TextBlock).Text == Dual_Controller_2._0.Properties.Resources.Discovered)
                {
                    // The last History row is the one just above the Discovered label.
                    InsertConnectedSubPCOrMobileAtPosition(strIPAddress, stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrHostName, i, false);
                    break;
                }
            }
        }

        private void UpdateDisabledImageForHistoryDevicesOnToggleButtonOff()
        {
            // Applies to every row with more than one child, in either section, while header rows
            // keep full opacity.
            SetHistoryDevicesOpacity(0.4);
        }

        private void UpdateEnabledImageForHistoryDevicesOnToggleButtonOff()
        {
            SetHistoryDevicesOpacity(1.0);
        }

        private void SetHistoryDevicesOpacity(double dOpacity)
        {
            foreach (object objItem in PCListBox.Items)
            {
                StackPanel stackpanel = objItem as StackPanel;
                if (stackpanel.Children.Count > 1)
                {
                    stackpanel.Opacity = dOpacity;
                }
            }
        }

        /// <summary>
        /// A click on a device row asks that sub PC for control.
        /// </summary>
        private void PCListBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The delete icon (the third child of a row) only deletes.
            TextBlock objSource = e.OriginalSource as TextBlock;
            // The pattern match also binds the row the icon sits in, so IndexOf can be checked
            // against that row's children.
            if (objSource != null && objSource.Parent is StackPanel objRow && objRow.Children.IndexOf(objSource) == 2)
            {
                return;
            }
            StackPanel stackpanel = PCListBox.SelectedItem as StackPanel;
            // Header rows have fewer than three children and are ignored. A click is also ignored
            // while an earlier click is still being processed or a control request is in progress.
            if (stackpanel == null || stackpanel.Children.Count < 3 || m_nControlMouseUpEventInProgressInPCList != 0 || UIStatusManager.bIsControllingPCInProgress)
            {
                return;
            }
            // The flag is set to 1 before the timer starts so that further clicks return early.
            // The name and address stored here are read later, for example by
            // HandleSubPC_No_Response, to know which sub PC was asked.
            m_nControlMouseUpEventInProgressInPCList = 1;
            m_nPrevSelectedIndex = PCListBox.SelectedIndex;
            m_SubPCstrHostName = (stackpanel.Children[0] as TextBlock).Text;
            m_strSubPCstrIPAddress = (stackpanel.Children[1] as TextBlock).Text;
            m_objSubPCIPAddress.Start();
        }

        /// <summary>
        /// Marking the press handled keeps it from bubbling on to the list row under the delete
        /// icon.
        /// </summary>
        private void OnDeletetxtBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The delete button of a row forgets that sub PC: its pairing key and its history entry.
        /// </summary>
        private void OnDeletetxtBlockMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so ancestors see no bubbling button-up. The list's preview handler
            // has already run by then and skips the delete icon on its own.
            e.Handled = true;
            StackPanel stackpanel = (sender as TextBlock).Parent as StackPanel;
            string strIPAddress = (stackpanel.Children[1] as TextBlock).Text;
            // The pairing key and the row are both looked up by the row's address, and the key is
            // deleted before the row is removed.
            DeleteOTPInfoOnHistoryDeviceDelete(strIPAddress);
            RemoveGivenIPDeviceFromList(strIPAddress);
            // The "no device" row goes under whichever section became empty.
            RemoveNoDeviceTextUnderHistoryLabel();
            AddNoDeviceTextUnderHistoryLabel();
            // If the last row is the Discovered header, that section has no devices, so its "no
            // device" text is added under it. Deleting the only device A from History, Discovered,
            // A leaves the header last.
            StackPanel objLastRow = PCListBox.Items.GetItemAt(PCListBox.Items.Count - 1) as StackPanel;
            if ((objLastRow.Children[0] as TextBlock).Text == Dual_Controller_2._0.Properties.Resources.Discovered)
            {
                AddNoDeviceTextUnderDiscoveryLabel();
            }
        }

        private void OnDeletetxtBlockMouseEnter(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).Cursor = Cursors.Hand;
        }

        private void OnDeletetxtBlockMouseLeave(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Unlike the other dialogs, this one is opened with ShowDialog and blocks here until the
        /// manual input dialog closes.
        /// </summary>
        private void MainPcSub_AddIPBtn_Click(object sender, RoutedEventArgs e)
        {
            ShowShadowWindow();
            PopUpWindow popUpWindow = new PopUpWindow(this, (int)T_E_DIALOG_BOX_ID.eLaunchManualInputDialog, true, "");
            popUpWindow.Owner = this;
            popUpWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            popUpWindow.ShowDialog();
        }

        /// <summary>
        /// Asks the sub PC for control and waits for its answer. A sub PC already connected is not
        /// asked again.
        /// </summary>
        private void ControlSelectedSubPC(string strIPAddress, string strHostName, int nOption)
        {
            // The responded flag is cleared before the request so that a true value left from an
            // earlier request cannot make the timeout skip its cleanup. For a sub PC already
            // connected, both guards are cleared and no timer is started.
            UIStatusManager.m_bIsSubPCResponded = false;
            if (m_objConnectionManager.IsSubPCConnected(strIPAddress))
            {
                UIStatusManager.bIsControllingPCInProgress = false;
                m_nControlMouseUpEventInProgressInPCList = 0;
                return;
            }
            // The response timer starts after the TCP connection is initiated. Its tick runs
            // HandleSubPC_No_Response, which undoes the request unless the answer arrived first.
            InitiateTCPConnection(strIPAddress, strHostName);
            m_objMonitorSub_PCResponse.Start();
        }

        /// <summary>
        /// Copies the address and name into the fields the timeout handler reads, so an
        /// auto-connect entry is tracked exactly like a clicked row.
        /// </summary>
        private void OnStartControlSubPC(T_S_DUALCONTROL_SUBPC_CONNECTION stSubPCInfo)
        {
            m_strSubPCstrIPAddress = stSubPCInfo.strIPAddress;
            m_SubPCstrHostName = stSubPCInfo.strSubPCDomainName;
            ControlSelectedSubPC(stSubPCInfo.strIPAddress, stSubPCInfo.strSubPCDomainName, 1);
        }

        /// <summary>
        /// Every row with a matching address gets bold text when the sub PC is connected or
        /// controlled; any other status sets normal weight.
        /// </summary>
        private void UpdatedDiscoveredDeviceStatus(string strIPAddress, T_E_Sub_PC_Status eStatus)
        {
            foreach (object objItem in PCListBox.Items)
            {
                StackPanel stackpanel = objItem as StackPanel;
                if (stackpanel.Children.Count > 1 && (stackpanel.Children[1] as TextBlock).Text == strIPAddress)
                {
                    (stackpanel.Children[0] as TextBlock).FontWeight = (eStatus == T_E_Sub_PC_Status.eSubPC_Connected || eStatus == T_E_Sub_PC_Status.eSubPC_Controlled) ? FontWeights.Bold : FontWeights.Normal;
                }
            }
        }
        #endregion

        #region PC configuration canvas
        /// <summary>
        /// Draws each sub PC of the saved arrangement, dimmed until it connects, at its saved
        /// place.
        /// </summary>
        private void DrawSavedPCConfiguration()
        {
            // Entries named "MainPC" are skipped because the main PC tile is the fixed
            // MainPCCanvas and is not built from this file.
            string strError = "";
            List<T_S_SUBPCCANVASPOSITION> lstSavedSubPCData = new List<T_S_SUBPCCANVASPOSITION>();
            m_objSubPCCanvasInfo.GetSubPCCanvasInfoFromConfigFile(ref lstSavedSubPCData, ref strError);
            foreach (T_S_SUBPCCANVASPOSITION stSubPC in lstSavedSubPCData.Where(x => x.strCanvasName != "MainPC"))
            {
                Canvas objSubPCCanvas = CreateSubPCCanvas(stSubPC.strCanvasName, stSubPC.nSubPCPriority);
                (objSubPCCanvas.Children[1] as CheckBox).IsChecked = stSubPC.bToggleButtonStatus;
                Canvas.SetLeft(objSubPCCanvas, stSubPC.nSubPCCanvasLeft);
                Canvas.SetTop(objSubPCCanvas, stSubPC.nSubPCCanvasTop);
                MainCanvas.Children.Add(objSubPCCanvas);

                // Clear resets the record before its fields are filled. The record goes into both
                // m_lstAllControls and m_lstSubPCControls, and the saved data into
                // m_lstPCConfigurationSubPCData, so removing a tile means taking it out of all
                // three, as SubPC_X_PreviewMouseLeftButtonUp does.
                T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stTile = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                stTile.Clear();
                stTile.objSubPCCanvas = objSubPCCanvas;
                stTile.strSubPCCanvasName = stSubPC.strCanvasName;
                stTile.stSubPCInfoForList.stDeviceConfiguration.ucarrHostName = stSubPC.strSubPCName;
                stTile.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress = stSubPC.strSubPCIPAddr;
                stTile.stSubPCInfoForList.stDeviceConfiguration.ucarrUniqueID = stSubPC.strSubPCUniqueAddr;
                stTile.stSubPCInfoForList.stDeviceConfiguration.eOSType = (T_E_OS_TYPE)stSubPC.eSubPCOSType;
                m_lstAllControls.Add(stTile);
                m_lstSubPCControls.Add(stTile);
                m_lstPCConfigurationSubPCData.Add(stSubPC);
                // Every restored tile starts dimmed; its image changes only through a later call
                // such as UpdateEnabledImageForSubPCInPCConfigurationArea.
                UpdateDimmedImageForSubPCBackground(stSubPC.strSubPCIPAddr, true);
            }
        }

        /// <summary>
        /// Returns the list object itself, not a copy, so callers read and change the same data
        /// that is saved to the file.
        /// </summary>
        public static List<T_S_SUBPCCANVASPOSITION> GetSubPCPCConfigurationList()
        {
            return m_lstPCConfigurationSubPCData;
        }

        /// <summary>
        /// Sets the state of a sub PC tile: 1 connected, 2 not connected.
        /// </summary>
        private void ModifyConnectionStatusValueInPCConfigurationList(string strIPAddress, int nStatus)
        {
            // Only the first entry with the address is changed, and an unknown address changes
            // nothing. The entry is read out, changed and written back at the same index, which
            // keeps the change whether the element is a value type or a reference type.
            int nIndex = m_lstPCConfigurationSubPCData.FindIndex(x => x.strSubPCIPAddr == strIPAddress);
            if (nIndex > -1)
            {
                T_S_SUBPCCANVASPOSITION stSubPC = m_lstPCConfigurationSubPCData[nIndex];
                stSubPC.bIsState = nStatus;
                m_lstPCConfigurationSubPCData[nIndex] = stSubPC;
            }
        }

        private void UpdateEnabledImageForSubPCInPCConfigurationArea()
        {
            foreach (T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem in m_lstSubPCControls)
            {
                UpdateDimmedImageForSubPCBackground(stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, false);
            }
        }

        /// <summary>
        /// The lowest free priority numbers the new tile: "SubPC" + priority.
        /// </summary>
        private string GetCorrectSubPCName(List<T_S_SUBPCCANVASPOSITION> lstSubPCData, ref int nPriority)
        {
            // Counts up from 1 until a priority is not used by any entry. Priorities {1, 2, 4}
            // give 3 and the name "SubPC3"; an empty list gives 1 and "SubPC1". The chosen number
            // is passed back through nPriority.
            int nFree = 1;
            while (lstSubPCData.Any(x => x.nSubPCPriority == nFree))
            {
                nFree++;
            }
            nPriority = nFree;
            return "SubPC" + nFree;
        }

        /// <summary>
        /// Keeps the place, size and state of every sub PC tile in the canvas position file.
        /// </summary>
        private void SaveSubPCDetailsAndCanvasPositionDataInConfigFile()
        {
            // Each saved entry is matched to its tile by canvas name and updated with the tile's
            // current Left, Top and switch state, and then the whole list is written at once.
            for (int i = 0; i < m_lstPCConfigurationSubPCData.Count; i++)
            {
                T_S_SUBPCCANVASPOSITION stSubPC = m_lstPCConfigurationSubPCData[i];
                Canvas objCanvas = m_lstSubPCControls.FirstOrDefault(x => x.strSubPCCanvasName == stSubPC.strCanvasName).objSubPCCanvas as Canvas;
                if (objCanvas != null)
                {
                    stSubPC.nSubPCCanvasLeft = Canvas.GetLeft(objCanvas);
                    stSubPC.nSubPCCanvasTop = Canvas.GetTop(objCanvas);
                    stSubPC.bToggleButtonStatus = (objCanvas.Children[1] as CheckBox).IsChecked == true;
                    m_lstPCConfigurationSubPCData[i] = stSubPC;
                }
            }
            string strError = "";
            m_objSubPCCanvasInfo.SaveSubPCCanvasInfoInConfigFile(m_lstPCConfigurationSubPCData, ref strError);
        }

        /// <summary>
        /// Tells the connected sub PCs the main PC location setting, as the stack's drag and drop
        /// request does.
        /// </summary>
        private void SendSubPCDetailstoSubPC()
        {
            m_objConnectionManager.SendSubPCLocationFromMasterPC(UIStatusManager.m_stDCCurrentModeInformation.IPAddress, m_objModeInfo.GetMainPCLocationSettingsParameterValueInPCToPCMode());
        }

        /// <summary>
        /// Fills the list with the tiles linked to the main PC tile, directly or through other
        /// linked tiles.
        /// </summary>
        private void CheckConnectionWithMainPC(ref List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> lstConnectedToMainPC)
        {
            // Repeats passes over the tiles until a pass adds nothing. With the tile list ordered
            // B, A, where only A touches the main PC and B touches only A, pass 1 skips B and adds
            // A, pass 2 adds B, and pass 3 adds nothing. The main PC tile itself is never put in
            // the output list.
            lstConnectedToMainPC.Clear();
            List<object> lstLinked = new List<object> { MainPCCanvas };
            bool bAdded = true;
            while (bAdded)
            {
                bAdded = false;
                foreach (T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem in m_lstSubPCControls)
                {
                    if (!lstLinked.Contains(stItem.objSubPCCanvas) && lstLinked.Any(x => CheckIntersection(stItem.objSubPCCanvas, x)))
                    {
                        lstLinked.Add(stItem.objSubPCCanvas);
                        lstConnectedToMainPC.Add(stItem);
                        bAdded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Membership is decided by comparing tile canvas references.
        /// </summary>
        private bool CheckNearestControlIsAlreadyConnectedToMainPC(T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stNearestControl)
        {
            return m_lstDirectlyConnectedToMainPC.Any(x => x.objSubPCCanvas == stNearestControl.objSubPCCanvas);
        }

        /// <summary>
        /// Snaps every tile not yet linked to the main PC beside its nearest linked tile.
        /// </summary>
        private void AlignNotConnectedSubPC()
        {
            // The set of unlinked tiles is fixed once before the loop. A tile that becomes linked
            // through an earlier snap is therefore still moved.
            CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
            foreach (T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem in m_lstSubPCControls.Except(m_lstDirectlyConnectedToMainPC).ToList())
            {
                // The search starts with the main PC tile and its distance, and only a strictly
                // smaller distance replaces it, so on a tie the tile snaps to the main PC.
                object objNearest = MainPCCanvas;
                double dMinDistance = CalculateDistance(stItem.objSubPCCanvas, MainPCCanvas);
                foreach (T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stLinked in m_lstDirectlyConnectedToMainPC)
                {
                    double dDistance = CalculateDistance(stItem.objSubPCCanvas, stLinked.objSubPCCanvas);
                    if (dDistance < dMinDistance)
                    {
                        dMinDistance = dDistance;
                        objNearest = stLinked.objSubPCCanvas;
                    }
                }
                UpdateArrangementOfControls(objNearest, stItem.objSubPCCanvas);
                // The link set is recomputed after each snap, so a later tile can snap beside the
                // one just moved.
                CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
            }
        }

        private void Canvas_MouseEnter(object sender, MouseEventArgs e)
        {
            Canvas objCanvas = sender as Canvas;
            // The tile is found by its canvas reference, and the tooltip shows its host name and,
            // on a second line, the address held in ucarrMacAddress.
            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem = m_lstSubPCControls.FirstOrDefault(x => x.objSubPCCanvas == objCanvas);
            m_objSubPCCnvTP.Content = stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrHostName + "\n" + stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress;
            m_objSubPCCnvTP.PlacementTarget = objCanvas;
            m_objSubPCCnvTP.IsOpen = true;
        }

        private void Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            m_objSubPCCnvTP.IsOpen = false;
        }

        /// <summary>
        /// Handling the press keeps the CheckBox from toggling itself; the up handler flips it by
        /// hand.
        /// </summary>
        private void SubPCCheckBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The ON/OFF switch of a tile connects or disconnects that sub PC.
        /// </summary>
        private void SubPCCheckBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            CheckBox objCheckBox = sender as CheckBox;
            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem = m_lstSubPCControls.FirstOrDefault(x => x.objSubPCCanvas == objCheckBox.Parent);
            string strIPAddress = stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress;
            // The state is flipped manually here, and the branch follows the new state.
            objCheckBox.IsChecked = objCheckBox.IsChecked != true;
            if (objCheckBox.IsChecked == true)
            {
                m_strSubPCstrIPAddress = strIPAddress;
                m_SubPCstrHostName = stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrHostName;
                // Counted here: the reconnection does not count it again.
                m_IsConnectedFromSubPCCheckButton = true;
                IncrementCurrentConnectedSubPCCount();
                ControlSelectedSubPC(strIPAddress, m_SubPCstrHostName, 1);
            }
            else
            {
                // Turning a tile off disconnects it and then recomputes its neighbours. The file
                // is saved on both branches so the switch state survives a restart.
                HandleConnectedSubPCDisconnection(strIPAddress);
                FindAndSaveNeighboursInPCConfigurationAreaOnSubPCToggleOff();
            }
            SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
        }

        private void SubPC_X_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The X of a tile takes that sub PC off the canvas and disconnects it.
        /// </summary>
        private void SubPC_X_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The sub PC is disconnected while its tile is still in the lists. Then the tile
            // leaves the canvas and all three collections, the count is lowered, the layout is
            // recentred, neighbours and connection lines are rebuilt, and the reduced list is
            // saved.
            Canvas objCanvas = (sender as Button).Parent as Canvas;
            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem = m_lstSubPCControls.FirstOrDefault(x => x.objSubPCCanvas == objCanvas);
            string strIPAddress = stItem.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress;
            HandleConnectedSubPCDisconnection(strIPAddress);
            MainCanvas.Children.Remove(objCanvas);
            m_lstSubPCControls.Remove(stItem);
            m_lstAllControls.RemoveAll(x => x.objSubPCCanvas == objCanvas);
            m_lstPCConfigurationSubPCData.RemoveAll(x => x.strSubPCIPAddr == strIPAddress);
            DecrementCurrentConnectedSubPCCount();
            RepositionCanvasToCentre();
            FindAndSaveNeighboursInPCConfigurationArea();
            UpdateConnectionLinesForPCInPCConfig();
            SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
        }
        #endregion

        /// <summary>
        /// The mobile left: the monitor shows the PC alone again and takes back the keyboard and
        /// mouse.
        /// </summary>
        private void UpdateMobileDisconnectionToMonitor()
        {
            // Sets the monitor PBP mode to the PC-only value first, and then switches the
            // monitor's keyboard and mouse side.
            PBPModeSelected(DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPModeOffPC);
            m_objDDCCICommunication.SetKMMonitorSide();
        }
    }
}
