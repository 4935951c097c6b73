/*
 * A settings dialog that shows stored preferences as check boxes, shows the current network name,
 * IP address and connection state, and saves changes through a Settings object. The hotkey and
 * file-transfer check boxes take effect at once: each click saves the option, reloads that hotkey
 * set from config and registers or unregisters it through one HotKeyHandler. Auto-start and
 * auto-update are only kept in fields until the close button saves them and writes or removes the
 * startup registry value. Other code refreshes the network text by calling the static
 * UpdateNetworkConnectionStatus, which posts a custom message to the handle captured shortly after
 * construction. The WndProc hook added in OnSourceInitialized catches that message and re-reads
 * the adapter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Dual_Controller.Win32APIPorting;
using DualController;
using DualDual_Controller.Common;
using Dual_Controller.MonitorDPISetting;
using Dual_Controller.KeyHandler;
using System.Windows.Threading;

namespace Dual_Controller.SettingsWindow
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        /// <summary>
        /// Owning window: it receives this instance and the open flag, is handed to the
        /// HotKeyHandler, and has its shadow overlay hidden on close.
        /// </summary>
        private MainWindow m_objMainWindow;
        private Settings objSettings = new Settings();
        /// <summary>
        /// Scratch buffer passed by ref to each Get...ParameterValue call, so each call may
        /// overwrite what the previous one left.
        /// </summary>
        private string strSettingsParamValue = "";
        /// <summary>
        /// Auto-start and auto-update are held here from check box clicks until the close button
        /// persists them; the two option flags below are persisted on every click instead.
        /// </summary>
        private Boolean bIsAutoStart;
        private Boolean bIsAutoUpdate;
        private Boolean bIsHotKeyOptionEnabled;
        private Boolean bIsFileTransferOptionEnabled;
        /// <summary>
        /// Refilled from config on each hotkey check box click, before bSettingKeyState is set and
        /// the set is registered or unregistered.
        /// </summary>
        private DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES m_stSwitchHotKeySettings                          = new DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES();
        private DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES m_stFileTransferHotKeySettings                     = new DualDual_Controller.Common.DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES();
        private double                                                                       m_ScaleFactor;
        private Dual_Controller.KeyHandler.HotKeyHandler                                     m_objHotKeyHandlerRegister;
        DispatcherTimer                                                                      m_objSettingWndHandlerTimer;
        DCNetworkCardInfo.DCNetworkcardInfo                                                  objDCCardInfo = new DCNetworkCardInfo.DCNetworkcardInfo(null);
        /// <summary>
        /// Static, so the adapter info and handle are shared by every instance and keep the last
        /// written values after a window closes.
        /// </summary>
        private static DualDual_Controller.Common.DualControllerCommon.DCNetworkAdapterInformation m_strCurSelAdapter = new DualDual_Controller.Common.DualControllerCommon.DCNetworkAdapterInformation();
        /// <summary>
        /// Stays zero until the timer tick stores the real handle; a post made before then does not
        /// reach this window's hook.
        /// </summary>
        private static IntPtr m_Handle = IntPtr.Zero;

        public SettingsWindow(DualController.MainWindow i_objMainwindow)
        {
            InitializeComponent();
            m_objMainWindow = i_objMainwindow;
            // This window's own network check thread ends with it, however it closes.
            Closed += (sender, e) => objDCCardInfo.StopNWConnCheckThread();
            // Base pixel sizes are divided by the DPI scale, e.g. a base height of 600 at scale
            // 1.5 gives 400.
            m_ScaleFactor   = MonitorDPIConstants.GetScaleFactor();

            this.Height = MonitorDPIConstants.m_nSettingsWindowHeight / m_ScaleFactor;
            this.Width  = MonitorDPIConstants.m_nSettingsWindowWidth  / m_ScaleFactor;

            //Rszing the window based on screen resolution.
            this.Width  = DualController.MainWindow.GetMainWindowWidth()  * this.Width  / MonitorDPIConstants.m_nMainWindowWidth;
            this.Height = DualController.MainWindow.GetMainWindowHeight() * this.Height / MonitorDPIConstants.m_nMainWindowHeight;

             // Wireless adapters show their SSID; when SSID is null the adapter's friendly name is
             // used instead.
             m_strCurSelAdapter = objDCCardInfo.GetLastSelectedAdapterInfo();
            // Shows "connected" only when at least one adapter exists and the last selected
            // adapter reports a connection; otherwise it shows N/A.
            if(true == (objDCCardInfo.GetAdapterCount() > 0) && m_strCurSelAdapter.bNetworkConnectionsStatus == true)
            {
                if(m_strCurSelAdapter.SSID == null)
                {
                    NetworkNameIP_Txtblk.Text = m_strCurSelAdapter.strUserFriendlyName + " : " + m_strCurSelAdapter.strNetworkIPAddress;
                }
                else
                {
                    NetworkNameIP_Txtblk.Text = m_strCurSelAdapter.SSID + " : " + m_strCurSelAdapter.strNetworkIPAddress;
                }
                ConnStatus_Txtblk.Text    = Dual_Controller_2._0.Properties.Resources.SettingsConnected;
            }
            else
            {
                NetworkNameIP_Txtblk.Text = "N/A";
                ConnStatus_Txtblk.Text    = Dual_Controller_2._0.Properties.Resources.SettingsDisconnected;
            }
            // Created after the main window reference is set, since it is built from it.
            m_objHotKeyHandlerRegister = new HotKeyHandler(m_objMainWindow);

            //Autostart setting
            bIsAutoStart = objSettings.GetAutoStartSettingsParameterValue(ref strSettingsParamValue);
            Pref_AutoStart_ChkBoxClick.IsChecked = bIsAutoStart;

            //AutoUpdate setting
            bIsAutoUpdate = objSettings.GetAutoUpdateSettingsParameterValue(ref strSettingsParamValue);
            Pref_AutoUpdate_ChkBoxClick.IsChecked = bIsAutoUpdate;

            //Hotkey Option setting
            bIsHotKeyOptionEnabled = objSettings.GetHotkeyOptionParameterValue(ref strSettingsParamValue);
            HotKey_ChkBoxClick.IsChecked = bIsHotKeyOptionEnabled;
            // 0.4 is the dimmed opacity for disabled hotkey images and matches the value the
            // Disable methods use.
            if(bIsHotKeyOptionEnabled == false)
            {
                SetControlDeviceHotKeyImageOpacity(0.4);
            }

            //File Transfer Option setting
            bIsFileTransferOptionEnabled = objSettings.GetFileTransferOptinParameterValue(ref strSettingsParamValue);
            FileTransfer_ChkBoxClick.IsChecked = bIsFileTransferOptionEnabled;
            if (bIsFileTransferOptionEnabled == false)
            {
                SetFileTransferHotKeyImageOpacity(0.4);
            }

            // One-shot: the tick handler stops the timer, so the handle is read once, about 100 ms
            // after construction.
            m_objSettingWndHandlerTimer = new DispatcherTimer();
            m_objSettingWndHandlerTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            m_objSettingWndHandlerTimer.Tick += SettingWindow_Dispatch_Timer;
            m_objSettingWndHandlerTimer.Start();

            //To add the dcsoftware current version in settings window
            string softwareVerion = DCCurrentVerText.Text;
            softwareVerion += " " + SoftwareDownload.CURRENT_SOFTWARE_VERSION;

            DCCurrentVerText.Text = softwareVerion;
            // Marks the dialog as open on the main window and hands it this instance; only the
            // close button handler clears the flag.
            m_objMainWindow.m_bAppSettingWindow = true;
            m_objMainWindow.m_objAppSettingWindow = this;
        }

       private void SettingWindow_Dispatch_Timer(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire only once.
            m_objSettingWndHandlerTimer.Stop();
            m_Handle = new WindowInteropHelper(this).Handle;
        }

        /// <summary>
        /// Only this handler saves auto-start and auto-update and clears m_bAppSettingWindow; the
        /// Closed handler only stops the network thread.
        /// </summary>
        private void SettingWindow_ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            objSettings.SetAutoStartSettingsParameterValue(bIsAutoStart);
            objSettings.SetAutoUpdateSettingsParameterValue(bIsAutoUpdate);

            // The program starts with Windows through its value under the user's Run key.
            const string strRunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
            string strErrorMsg = "";
            DualController.FileIOHadlerImpl.FileIOHandler objFileIOHandler = new DualController.FileIOHadlerImpl.FileIOHandler();
            // The executable path is quoted so a path containing spaces is read as a single
            // command.
            if (bIsAutoStart)
                objFileIOHandler.WriteRegistrykeyValue(DualController.FileIOHadlerImpl.FileIOHandler.eREGPATH.eCURRENTUSER, strRunKeyPath, "DualController", "\"" + System.Reflection.Assembly.GetExecutingAssembly().Location + "\"", ref strErrorMsg);
            else
                objFileIOHandler.DeleteRegistrykeyValue(DualController.FileIOHadlerImpl.FileIOHandler.eREGPATH.eCURRENTUSER, strRunKeyPath, "DualController", "", ref strErrorMsg);

            m_objMainWindow.CollapseShadowBackgroudVisibility();
            m_objMainWindow.m_bAppSettingWindow = false;
            this.Close();
        }

        private void Pref_AutoStart_ChkBoxClick_Click(object sender, RoutedEventArgs e)
        {
            // Only records the choice; nothing is written until the close button.
            bIsAutoStart = Pref_AutoStart_ChkBoxClick.IsChecked.Value;
        }

        private void Pref_AutoUpdate_ChkBoxClick_Click(object sender, RoutedEventArgs e)
        {
            bIsAutoUpdate = Pref_AutoUpdate_ChkBoxClick.IsChecked.Value;
        }

        /// <summary>
        /// Opens the page through the shell. Only the three listed exception types are caught; any
        /// other exception leaves the handler.
        /// </summary>
        private void SWUpdate_Homepage_Btn_Click(object sender, RoutedEventArgs e)
        {
            String        strLogText;
            const string  s_strLGWebsiteURI = "http://www.vendor.example/common/index.jsp";
            
            try
            {
                Process.Start(s_strLGWebsiteURI);
            }
            catch (System.ComponentModel.Win32Exception exception)
            {
                strLogText = "Error occurred when opening the associated file.:[{0}]";
                string.Format(strLogText, exception.Message);
            }
            catch (System.ObjectDisposedException exception)
            {
                strLogText = "Process object has already been disposed:[{0}]";
                string.Format(strLogText, exception.Message);
            }
            catch (System.IO.FileNotFoundException exception)
            {
                strLogText = "File Not Found:[{0}]";
                string.Format(strLogText, exception.Message);
            }
        }

        /// <summary>
        /// Order matters: the option is saved, the switch hotkey set is reloaded from config, then
        /// its state flag is set before register or unregister. The false flag here and true in the
        /// file-transfer handler tell the HotKeyHandler calls which set is meant.
        /// </summary>
        private void HotKey_ChkBoxClick_Click(object sender, RoutedEventArgs e)
        {
            bIsHotKeyOptionEnabled = HotKey_ChkBoxClick.IsChecked.Value;
            Boolean fSwitchKeyHotKey = false;

            objSettings.SetHotKeyOptionSettingsParameterValue(bIsHotKeyOptionEnabled);
            objSettings.GetSwitchHotKeyStatusFromConfig(ref m_stSwitchHotKeySettings);

            if(bIsHotKeyOptionEnabled == true)
            {
                //Enable the control and device hotkey images.
                SetControlDeviceHotKeyImageOpacity(1.0);
                
                m_stSwitchHotKeySettings.bSettingKeyState = true;
                m_objHotKeyHandlerRegister.RegisterHotKeys(m_stSwitchHotKeySettings, fSwitchKeyHotKey);
            }
            else
            {
                //Disble the control and device hotkey images.
                SetControlDeviceHotKeyImageOpacity(0.4);
                
                m_stSwitchHotKeySettings.bSettingKeyState = false;
                m_objHotKeyHandlerRegister.UnRegisterHotKeys(fSwitchKeyHotKey);
            }
        }

        private void FileTransfer_ChkBoxClick_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the hotkey handler, using the file-transfer hotkey set and a true flag.
            bIsFileTransferOptionEnabled = FileTransfer_ChkBoxClick.IsChecked.Value;

            Boolean fFileTransferKeyHotKey = true;

            objSettings.SetFileTransferOptionSettingsParameterValue(bIsFileTransferOptionEnabled);
            objSettings.GetFileHotKeyStatusFromConfig(ref m_stFileTransferHotKeySettings);

            if (bIsFileTransferOptionEnabled == true)
            {
                //Enable the control and device hotkey images.
                SetFileTransferHotKeyImageOpacity(1.0);
                
                m_stFileTransferHotKeySettings.bSettingKeyState = true;
                m_objHotKeyHandlerRegister.RegisterHotKeys(m_stFileTransferHotKeySettings, fFileTransferKeyHotKey);
            }
            else
            {
                //Disble the control and device hotkey images.
                SetFileTransferHotKeyImageOpacity(0.4);
                
                m_stFileTransferHotKeySettings.bSettingKeyState = false;
                m_objHotKeyHandlerRegister.UnRegisterHotKeys(fFileTransferKeyHotKey);
            }
        }

        /// <summary>
        /// Restores only the panel; the hotkey images keep whatever opacity the check box handlers
        /// last set.
        /// </summary>
        public void EnableHotKeySettings()
        {
            Stk_Hotkey_Setting_Panel.IsEnabled = true;
            Stk_Hotkey_Setting_Panel.Opacity   = 1.0;
        }

        /// <summary>
        /// Dims the panel and its images alike, whatever the check box state.
        /// </summary>
        public void DisableHotKeySettings()
        {
            Stk_Hotkey_Setting_Panel.IsEnabled = false;
            Stk_Hotkey_Setting_Panel.Opacity   = 0.4;

            SetControlDeviceHotKeyImageOpacity(0.4);
        }

        public void EnableFileTransferSettings()
        {
            Stk_FileTransfer_Setting_Panel.IsEnabled = true;
            Stk_FileTransfer_Setting_Panel.Opacity   = 1.0;
        }

        public void DisableFileTransferSettings()
        {
            Stk_FileTransfer_Setting_Panel.IsEnabled = false;
            Stk_FileTransfer_Setting_Panel.Opacity   = 0.4;

            SetFileTransferHotKeyImageOpacity(0.4);
        }

        /// <summary>
        /// Shows caller-supplied strings as given, joined with " : ", with no null or SSID
        /// handling.
        /// </summary>
        public void UpdateNetworkNameandIPInSettingPage(String i_strNetworkName, String i_IPAddress, String i_ConnStatus)
        {
            NetworkNameIP_Txtblk.Text = i_strNetworkName + " : " + i_IPAddress;
            ConnStatus_Txtblk.Text    = i_ConnStatus;
        }

        /// <summary>
        /// Static and non-blocking, so any thread can call it without an instance; the refresh
        /// itself then runs in WndProc on the window's thread.
        /// </summary>
        public static void UpdateNetworkConnectionStatus()
        {
            Win32API.PostMessage(m_Handle, (int)Win32API.WM_Msgs.WM_NETWORK_CONNECTION_STATUS, IntPtr.Zero, IntPtr.Zero);
        }        

        /// <summary>
        /// The HwndSource exists only from this point on, so the hook cannot be added in the
        /// constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(WndProc);
        }

        /// <summary>
        /// Unlike the constructor, connection here is decided by the static IsConnectedToNW, not by
        /// adapter count and the adapter's status flag. It returns zero and leaves handled false,
        /// so every message still reaches normal processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)Win32API.WM_Msgs.WM_NETWORK_CONNECTION_STATUS)
            {
                m_strCurSelAdapter = objDCCardInfo.GetLastSelectedAdapterInfo();
                if (DCNetworkCardInfo.DCNetworkcardInfo.IsConnectedToNW())
                {
                    if (m_strCurSelAdapter.SSID == null)
                    {
                        NetworkNameIP_Txtblk.Text = m_strCurSelAdapter.strUserFriendlyName + " : " + m_strCurSelAdapter.strNetworkIPAddress;
                    }
                    else
                    {
                        NetworkNameIP_Txtblk.Text = m_strCurSelAdapter.SSID + " : " + m_strCurSelAdapter.strNetworkIPAddress;
                    }
                    ConnStatus_Txtblk.Text = Dual_Controller_2._0.Properties.Resources.SettingsConnected;
                }
                else
                {
                    NetworkNameIP_Txtblk.Text = "N/A";
                    ConnStatus_Txtblk.Text    = Dual_Controller_2._0.Properties.Resources.SettingsDisconnected;
                }
            }
            return IntPtr.Zero;
        }

        private void Window_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus is dropped whenever any element gets it, so no control holds keyboard focus.
            Keyboard.ClearFocus();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is marked handled here, so it does not route further.
            e.Handled = true;
        }

        /// <summary>
        /// Sets the same opacity on all three switch-hotkey images.
        /// </summary>
        private void SetControlDeviceHotKeyImageOpacity(Double i_nOpacityValue)
        {
            HotKey_Control_Image.Opacity     = i_nOpacityValue;
            HotKey_Plus_Image.Opacity        = i_nOpacityValue;
            HotKey_RightArrow_Image.Opacity  = i_nOpacityValue;
        }
        
        /// <summary>
        /// Sets the same opacity on all three file-transfer hotkey images.
        /// </summary>
        private void SetFileTransferHotKeyImageOpacity(Double i_nOpacityValue)
        {
            FileTransfer_Control_Image .Opacity = i_nOpacityValue;
            FileTransfer_Plus_Image.Opacity     = i_nOpacityValue;
            FileTransfer_F7_Image.Opacity       = i_nOpacityValue;
        }
    }
}
