/*
 * Builds and starts the main window of a dual-PC controller. The constructor keeps the window
 * almost invisible, resets shared static flags, creates helper objects, sizes the window for the
 * monitor's DPI, selects a network adapter and seeds the PC configuration area with the main PC's
 * own entry. Startup then continues on a one-shot dispatcher timer. Its first tick runs the
 * licence check. Only when the licence is accepted does it restore the previous mode, make the
 * window fully visible and launch the app. A refused licence instead schedules a timer that stops
 * background work and shuts the application down.
 */
namespace DualController
{
    using Dual_Controller;
    using Dual_Controller.ConnecManager;
    using Dual_Controller.DCModeInfoManager;
    using Dual_Controller.DCNetworkCardInfo;
    using Dual_Controller.LicenseInfoImpl;
    using Dual_Controller.MainPCSubPCToggleBtnMgr;
    using Dual_Controller.MonitorDPISetting;
    using Dual_Controller_2._0.MonitorSettingPopUp;
    using DualController.Opacity;
    using Dual_Controller.SettingsWindow;
    using Dual_Controller.SubPCCanvasPosition;
    using Dual_Controller.SubPCListInfo;
    using Dual_Controller.UserGuideForPC;
    using Dual_Controller.Win32APIPorting;
    using Dual_Controller_2._0.UIConstants;
    using DualController.DDCCISDKCommand;
    using DualController.FileTransferInfo;
    using DualDual_Controller.Common;
    using static DualDual_Controller.Common.DualControllerCommon;
    using QUAROLIX.DisplayTopologyManagement;
    using Microsoft.Win32;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Threading;
    using Keys = System.Windows.Forms.Keys;
    using Microsoft.VisualBasic;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constants

        const int CONST_AUTO_EXCEPTION_EDGE_POINT = 80;        
        const int m_rotation = 16;
        #endregion

        #region Member Variables
        private int m_nMainPCLeftRightPosition;
        private int m_nMouseDelayDuration;
        private int m_nFileTotalSizeInMB;

        private int m_nFileTotalSizeInKB;

        private int m_nSingleProgressBarSizeInKB;

        private int m_nCurrentFileProgress;

        private int m_nTotalFileCount;

        private int m_nCurrentFileCount;

        private int m_nFileMouseDragDrop;

        private int m_nFileTransferInPtogress;

        private bool m_bPBPSetInProgress;

        private bool m_bFileTransferCancelButtonPressed;

        /// <summary>
        /// UI Status Manager object
        /// </summary>
        private Dual_Controller_2._0.UIConstants.UIStatusManager m_objUIStatusManager;

        /// <summary>
        /// Public, so code outside this class can reach the tray icon directly.
        /// </summary>
        public System.Windows.Forms.NotifyIcon m_notifySystemTrayIcon;

        private System.Drawing.Icon m_icoTrayIcon;

        private DispatcherTimer m_objSystemTrayMenuTimer;

        private DispatcherTimer m_objNonLGMonitorPopupTimer;

        private DispatcherTimer m_objDualControllerStackTimer;

        private DispatcherTimer m_objRefreshButtonTimer;


        private DispatcherTimer m_objValidateIPAddress;

        private DispatcherTimer m_objSubPCIPAddress;

        private DispatcherTimer m_objDCCloseTimer;

        private DispatcherTimer m_objDisplayChangeTimer;

        private DispatcherTimer m_objMonitorSub_PCResponse;

        private OpacityWnd m_wndOpacityWindow;

        private OpacityWnd m_wndOpacityDragDropWindow;

        private int m_nFileDirOverWriteOption;

        private Dual_Controller.DCModeInfoManager.DCModeInfoManager m_objModeInfo;

        private DCNetworkcardInfo m_objDCNetworkCardInfo;

        private MainPCSubPCToggleBtnMgr m_objToggleButtonMgr;

        private DualController.DDCCISDKCommand.DDCCICommand m_objDDCCICommunication;

        private DisplayTopologyManager m_objTopologyManager;


        public bool m_bIsDisplayChangeEventReceived;

        public int m_nShadowWndRefCount;

        private HistoryDiscoveredSubPCInfo m_objHistoryDiscoveredSubPCInfo;

        /// <summary>
        /// Created in InitializeClassObjects, as are the sub PC, network disconnection and main PC
        /// un-control mutexes declared below.
        /// </summary>
        Mutex m_NetworkCriticalSection;

        Mutex m_SubPCDisConnectonCriticalSection;

        Mutex m_NetworkDisConnectonCriticalSection;

        Mutex m_PingPCDisConnectonCriticalSection;

        Mutex m_MainPCUnControlCriticalSection;        

        public bool m_bPBPWnd;

        public MonitorSettingPopUp m_objPBPWnd;        
        
        public bool m_bAppSettingWindow;

        public SettingsWindow m_objAppSettingWindow;

        public bool m_bUserGuideWindow;

        public UserGuide m_objUserGuideWindow;

        public bool m_bIsAuthenticationPopupShown;

        private bool m_bIsAddSubPCInvoked;

        private bool bAbruptMainPCClosed;

        /// <summary>
        /// Static, so the count is shared by every MainWindow instance.
        /// InitializePCconfigurationArea resets it to 0.
        /// </summary>
        private static int m_nCurrentConnectedSubPC;

        /// <summary>
        /// All Controls List
        /// </summary>
        private List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> m_lstAllControls;

        /// <summary>
        /// SubPC Controls List
        /// </summary>
        private List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> m_lstSubPCControls;

        /// <summary>
        /// Main PC Controls List
        /// </summary>
        private List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> m_lstDirectlyConnectedToMainPC;

        private Point pMouseDownLoc;

        // This flag is set on LB-DownLeft and Mouse-Left-Up event
        private bool m_bIsLeftButtonDown;

        /// <summary>
        /// After Drop at location
        /// </summary>
        private UIStatusManager.CanvasPosition m_stPrevDroppedCanvasPosition;

        /// <summary>
        /// Frame position info of all Control.
        /// </summary>
        private SubPCCanvasPositionInfo m_objSubPCCanvasInfo;

        /// <summary>
        /// X button is clicked.
        /// </summary>
        private Canvas m_objCanvasForXBtnClick;

        private double nRelativeX;

        private double nRelativeY;

        /// <summary>
        /// Do not remove control when 
        /// management is in progress in PC List.
        /// </summary>
        public int m_nControlMouseUpEventInProgressInPCList;

        private DispatcherTimer m_PCConfigToggleButtonTimer;

        private T_S_SHARE_DRAG_FILE_TRANSFER_INFO m_stFileTransferSharedInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();

        private IDictionary<string, string> m_DictonaryFileTransferInfo = new Dictionary<string, string>();

        private string m_strFileTransferMainPCDisplayName = string.Empty;

        private string m_strFileTransferSubPCDisplayName = string.Empty;

        private string m_strFileTransferDestinationPCIPAddress = string.Empty;

        private Mutex m_hMouseDelayCS = new Mutex();

        private T_E_FRAME_DIRECTION m_nDragDropDirection = T_E_FRAME_DIRECTION.e_LEFT;

        /// <summary>
        /// Starts at 1 and is overwritten by ShowUserLicenseAgreement from the stored licence
        /// entry. It is public, so the licence window can change it while its dialog is open.
        /// </summary>
        public int m_nUserAgreementStatus = 1;

        private int m_nPrevSelectedIndex = -1;


        private string m_strClipBoradTextForApplication = string.Empty;

        private FileTransfer obj = new FileTransfer();

        private List<HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY> m_lstMobileHistoryData = new List<HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY>();

        /// <summary>
        /// Set in the constructor to the folder of the running executable, keeping the trailing
        /// separator.
        /// </summary>
        public string m_strAppPath = string.Empty;

        private System.Windows.Controls.ToolTip PCNameToolTip = new System.Windows.Controls.ToolTip();

        private string m_strUserEnteredIPAddress = string.Empty;

        private string m_SubPCstrHostName = string.Empty;

        private string m_strSubPCstrIPAddress = string.Empty;

        private UIWindowLayoutSettings m_objInstForMainWndLayout = new UIWindowLayoutSettings();

        private List<int> m_lstSurroundingSubPCEdges = new List<int>();
        #endregion

        #region Constructor
        /// <summary>
        /// The call order matters. InitializeClassObjects creates m_objDCNetworkCardInfo, which
        /// InitializeNWAdapter, the availability event and InitializePCconfigurationArea all use
        /// afterwards.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Keeps the window nearly transparent until DualControllerStack_Dispatch_Timer raises
            // it to 1.0 after the licence is accepted.
            this.Opacity = 0.01;
            m_nShadowWndRefCount = 0;
            m_strClipBoradTextForApplication = "";
            m_nMouseDelayDuration = 100;
            // These g_ flags come from DualControllerCommon through the static using, so resetting
            // them here clears state shared across the application.
            g_bSpecialKeyPressStatus = false;
            g_bFileTransferStatus = false;
            m_nMainPCLeftRightPosition = 0;
            g_eFileTransferMode = T_E_FILE_TRANSFER_PROGRESS_MODE.eNoneMode;

            m_strFileTransferMainPCDisplayName = string.Empty;
            m_strFileTransferSubPCDisplayName = string.Empty;
            m_strFileTransferDestinationPCIPAddress = string.Empty;

            m_bFileTransferCancelButtonPressed = false;
            m_nFileDirOverWriteOption = 0;
            m_nControlMouseUpEventInProgressInPCList = 0;

            // Clears the drag-and-drop transfer record and the file transfer dictionary so no
            // transfer looks in progress at startup.
            m_stFileTransferSharedInfo.InitializeInfo();
            m_DictonaryFileTransferInfo.Clear();

            LoadSystemTrayIcon();

            InitializeClassObjects();

            InitializeDPIValue();

            VerifyApplicationLaunchMode();

            InstallDispatchEvent();
            DualControllerStackTimer();
            InitializeNWAdapter();
            // Subscribed only after InitializeNWAdapter has picked an adapter and recorded the
            // network status.
            m_objDCNetworkCardInfo.InstallNetworkAvailabilityChangedEvent();
            m_objSystemTrayMenuTimer.Start();
            // Removes the length of "DualController.exe" from the end of the assembly path. For
            // example, a path ending in "\\Bin\\DualController.exe" becomes the same path ending
            // in "\\Bin\\".
            String path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            String appName = "DualController.exe";

            m_strAppPath = path.Substring(0, path.Length - appName.Length);

            m_objNonLGMonitorPopupTimer.Start();
            // The stack timer was created by DualControllerStackTimer just above. Its first tick,
            // about 500 ms later, runs the licence check.
            m_objDualControllerStackTimer.Start();

            InitializePCconfigurationArea();
        }
        #endregion

        #region PC Configuration Area related API's
        /// <summary>
        /// Initialize PC Configuration Area variables
        /// </summary>
        public void InitializePCconfigurationArea()
        {
            // Each list is recreated empty, so calling this again drops any previously tracked sub
            // PC controls and canvas positions.
            m_lstSubPCControls = new List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST>();
            m_lstSubPCControls.Clear();

            m_lstDirectlyConnectedToMainPC = new List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST>();
            m_lstDirectlyConnectedToMainPC.Clear();

            m_stPrevDroppedCanvasPosition = new UIStatusManager.CanvasPosition();
            m_stPrevDroppedCanvasPosition.clear();

            m_lstAllControls = new List<T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST>();
            m_lstAllControls.Clear();

            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stMainPCInfo = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            stMainPCInfo.Clear();
            stMainPCInfo.objSubPCCanvas = this.MainPCCanvas;
            stMainPCInfo.strSubPCCanvasName = "MainPC";
            // The current IP address string is stored in the ucarrMacAddress field. Entry 326
            // copies that same value, so both lists identify the main PC by one string.
            stMainPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress
                = m_objDCNetworkCardInfo.GetCurrentIPAddress();
            // Added first, so the main PC is always index 0 of m_lstAllControls.
            m_lstAllControls.Add(stMainPCInfo);

            m_nCurrentConnectedSubPC = 0;

            m_objSubPCCanvasInfo = new SubPCCanvasPositionInfo(this);
            m_objCanvasForXBtnClick = new Canvas();
            nRelativeX = 0;
            nRelativeY = 0;

            // The main PC's own entry, which the hot key and the edge switch look for.
            SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stMainPCEntry = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
            stMainPCEntry.Clear();
            stMainPCEntry.strCanvasName = "MainPC";
            stMainPCEntry.strSubPCIPAddr = stMainPCInfo.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress;
            // The main PC is marked Green, its connected state, from the start.
            stMainPCEntry.bIsState = (int)T_CONNECTION_STATUS_VALUE.Green;
            m_lstPCConfigurationSubPCData.Add(stMainPCEntry);
            // Runs last, after both main PC entries exist, so the saved layout is drawn with the
            // main PC already present.
            DrawSavedPCConfiguration();
        }
        #endregion

        #region Application License confirmation
        /// <summary>
        /// Show the License Agreement Dialog box
        /// </summary>
        public bool ShowUserLicenseAgreement()
        {
            bool bIsUserAgreementStatusReceived = false;
            LicenseInfo objLicenseWindow = new LicenseInfo(this);
            string strFileTransfer = "1";

            List<LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO> lstTransferData = 
                new List<LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO>();

            string strFileValue = string.Empty;

            // Loads the stored key/value entries. The value paired with the licence window's
            // m_strKey holds the agreement status as a number.
            objLicenseWindow.LoadFileTransferData(ref lstTransferData, ref strFileValue);

            foreach (LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO stItem in lstTransferData)
            {
                if (stItem.strFileKey == objLicenseWindow.m_strKey)
                {
                    strFileTransfer = stItem.strFilePath;
                    // Parsed with int.Parse, so a non-numeric stored value raises an exception
                    // here. If no entry matches the key, m_nUserAgreementStatus keeps its current
                    // value.
                    m_nUserAgreementStatus = int.Parse(strFileTransfer);
                    break;
                }
            }

            if (m_nUserAgreementStatus != (int)E_BUTTON_MODE.eAgree)
            {
                // ShowDialog is modal, so the status is re-read only after the dialog closes.
                // Agreement counts only if m_nUserAgreementStatus equals eAgree at that point.
                objLicenseWindow.ShowDialog();

                if(m_nUserAgreementStatus == (int)E_BUTTON_MODE.eAgree)
                {
                    List<LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO> lstAddTransferData =
                        new List<LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO>();

                    LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO stNewInfo =
                        new LicenseInfo.T_S_FILE_TRANSFER_LIST_INFO();

                    stNewInfo.strFileKey = objLicenseWindow.m_strKey;
                    // "2" is stored as the value for the licence key. Only this single new entry
                    // is passed to SavFileTransferData.
                    stNewInfo.strFilePath = "2";
                    lstAddTransferData.Add(stNewInfo);

                    objLicenseWindow.SavFileTransferData(lstAddTransferData, ref strFileValue);
                    bIsUserAgreementStatusReceived = true;
                }
            }
            else
            {
                // The window was built only to read its key and stored data. It is closed without
                // being shown when agreement is already on record.
                if (objLicenseWindow != null)
                    objLicenseWindow.Close();

                bIsUserAgreementStatusReceived = true;
            }

            if (!bIsUserAgreementStatusReceived)
            {
                // Shutdown is deferred to a separate one-second timer tick rather than done inside
                // this method. The caller therefore gets false and can return first.
                m_objDCCloseTimer = new DispatcherTimer();
                m_objDCCloseTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
                m_objDCCloseTimer.Tick += DCClose_Dispatch_Timer;
                m_objDCCloseTimer.Start();
            }

            return bIsUserAgreementStatusReceived;
        }

        private void DCClose_Dispatch_Timer(object sender, EventArgs e)
        {
            // Stopped first so the timer fires only once, before background threads and the tray
            // hook are stopped and the application exits.
            m_objDCCloseTimer.Stop();
            StopThreadsAndTrayHook();
            System.Windows.Application.Current.Shutdown();
        }
        #endregion

        #region Member Function

        /// <summary>
        /// Later code depends on these objects, so this must run before InitializeNWAdapter and
        /// InitializePCconfigurationArea. The network card and history helpers receive this window.
        /// </summary>
        private void InitializeClassObjects()
        {
            m_NetworkCriticalSection = new Mutex();
            m_SubPCDisConnectonCriticalSection = new Mutex();
            m_NetworkDisConnectonCriticalSection = new Mutex();
            m_MainPCUnControlCriticalSection = new Mutex();
            m_objUIStatusManager = new UIStatusManager();
            m_objModeInfo = new DCModeInfoManager();
            m_objDDCCICommunication = new DDCCICommand();            
            m_objToggleButtonMgr = new MainPCSubPCToggleBtnMgr();
            m_objTopologyManager = new DisplayTopologyManager();
            m_objDCNetworkCardInfo = new DCNetworkcardInfo(this);            
            m_objHistoryDiscoveredSubPCInfo = new HistoryDiscoveredSubPCInfo(this);
            
            // Clears the static current-mode and last-controlled sub PC records, and marks no
            // direct connection in progress, before the connection manager initialises.
            UIStatusManager.m_stDCCurrentModeInformation.Clear();
            UIStatusManager.m_stLastControlledSubPCInfo.Clear();
            UIStatusManager.g_bDirectConnectionInProgress = false;
            // The connection manager is initialised before its auto-edge handler.
            m_objConnectionManager.InitializeConnectionManager();
            m_objConnectionManager.InitializeAutoEdgeHandler();
        }

        /// <summary>
        /// With at least one adapter, the first entry in the adapter list is taken without asking
        /// the user. It is logged, saved as the last selected adapter, and its IP address is
        /// recorded in the shared mode information.
        /// </summary>
        public void InitializeNWAdapter()
        {
            m_objDCNetworkCardInfo.ClearInfo();
            if (m_objDCNetworkCardInfo.GetAdapterCount() > 0)
            {
                List<DCNetworkAdapterInformation> lstAdapterList = new List<DCNetworkAdapterInformation>();
                DCNetworkAdapterInformation stAdapterInfo = new DCNetworkAdapterInformation();
                lstAdapterList = m_objDCNetworkCardInfo.GetAdapterList();
                stAdapterInfo = lstAdapterList.ElementAt(0);
                string strMessage = string.Format(">>>>>>>>>>>>>>>> InitializeNWAdapter initialized IP address ==== {0}", stAdapterInfo.strNetworkIPAddress);
                npsLogger.Logger.Tracer_Log(strMessage);
                m_objDCNetworkCardInfo.UpdateLastSelectedAdapterInfo(stAdapterInfo);
                m_objDCNetworkCardInfo.SaveSelectedNetworkInfoinFile();
                UIStatusManager.m_stDCCurrentModeInformation.IPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = true;
            }
            else
            {
                npsLogger.Logger.Tracer_Log("Dual contoller App launched with out network connection");
                // With no adapter, the app still starts but is flagged as having no network
                // connection.
                UIStatusManager.m_stDCCurrentModeInformation.iNetworkConnectionStatus = false;
            }
            // Started in both branches, so the connection-check thread runs even when the app
            // launched without a network.
            m_objDCNetworkCardInfo.StartNWConnCheckThread();
        }

        /// <summary>
        /// Picks an adapter using saved history. With no saved adapter and more than one present,
        /// it saves the first one and opens the adapter dialog. With exactly one, it saves that one
        /// silently. In any other case, such as saved info with several adapters or zero adapters,
        /// it changes nothing.
        /// </summary>
        private void InitializeNWAdapter_OLDCODE()
        {
            bool isPreviousNetworkInfoPresent = false;
            m_objDCNetworkCardInfo.ClearInfo();

            isPreviousNetworkInfoPresent = m_objDCNetworkCardInfo.IsPreviousNWInfoPresent();

            // If there is not previous adapter 
            // equipped and there are more than one 
            // adapter in the system.
            if (!isPreviousNetworkInfoPresent && m_objDCNetworkCardInfo.GetAdapterCount() > 1)
            {
                List<DCNetworkAdapterInformation> lstAdapterList = new List<DCNetworkAdapterInformation>();
                DCNetworkAdapterInformation stAdapterInfo = new DCNetworkAdapterInformation();
                lstAdapterList = m_objDCNetworkCardInfo.GetAdapterList();
                stAdapterInfo = lstAdapterList.ElementAt(0);
                m_objDCNetworkCardInfo.UpdateLastSelectedAdapterInfo(stAdapterInfo);
                m_objDCNetworkCardInfo.SaveSelectedNetworkInfoinFile();
                LaunchNetworkAdapterDialog();
            }
            else if (m_objDCNetworkCardInfo.GetAdapterCount() == 1)
            {
                List<DCNetworkAdapterInformation> lstAdapterList = new List<DCNetworkAdapterInformation>();
                DCNetworkAdapterInformation stAdapterInfo = new DCNetworkAdapterInformation();
                lstAdapterList = m_objDCNetworkCardInfo.GetAdapterList();
                stAdapterInfo = lstAdapterList.ElementAt(0);
                m_objDCNetworkCardInfo.UpdateLastSelectedAdapterInfo(stAdapterInfo);
                m_objDCNetworkCardInfo.SaveSelectedNetworkInfoinFile();
            }
        }
        
        /// <summary>
        /// Only creates and configures the 500 ms timer. The constructor starts it later, after the
        /// network adapter and tray timer are set up.
        /// </summary>
        private void DualControllerStackTimer()
        {
            m_objDualControllerStackTimer = new DispatcherTimer();
            m_objDualControllerStackTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            m_objDualControllerStackTimer.Tick += this.DualControllerStack_Dispatch_Timer;
        }

        private void DualControllerStack_Dispatch_Timer(object sender, EventArgs e)
        {
            // Stopped before the modal licence dialog opens. The dispatcher keeps pumping during
            // ShowDialog, so a running timer could tick again and open a second dialog.
            m_objDualControllerStackTimer.Stop();
            // Nothing starts until the licence agreement has been accepted.
            if (!ShowUserLicenseAgreement())
            {
                return;
            }
            // These steps run in order only after acceptance. Update check, encryption flag "1"
            // and previous-mode restore all happen before the window becomes visible and LaunchApp
            // runs.
            IsSoftwareUpdateAvailable();
            SetFileEncryptionFlag("1");
            LaunchDCInPrevMode();
            this.Opacity = 1.0;
            LaunchApp();            
        }

        /// <summary>
        /// Converts pixel sizes into device-independent units by dividing by the monitor scale
        /// factor. For example, a scale of 1.5 turns a configured width of 1200 into 800.
        /// </summary>
        private void InitializeDPIValue()
        {
            m_ScaleFactor = MonitorDPIConstants.GetScaleFactor();

            // Reads the saved window layout after the scale factor is known and before the sizes
            // below are applied.
            GetMainWindowLayoutFromConfig();

            // The sizes are set on Application.Current.MainWindow rather than on this, and the min
            // and max limits use the same scale factor as the initial size.
            System.Windows.Application.Current.MainWindow.Height = MonitorDPIConstants.m_nConfigWindowHeight / m_ScaleFactor;
            System.Windows.Application.Current.MainWindow.Width = MonitorDPIConstants.m_nConfigWindowWidth / m_ScaleFactor;

            System.Windows.Application.Current.MainWindow.MinHeight = MonitorDPIConstants.m_nMainWindowMinHeight / m_ScaleFactor;
            System.Windows.Application.Current.MainWindow.MinWidth = MonitorDPIConstants.m_nMainWindowMinWidth / m_ScaleFactor;

            System.Windows.Application.Current.MainWindow.MaxHeight = MonitorDPIConstants.m_nMainWindowMaxHeight / m_ScaleFactor;
            System.Windows.Application.Current.MainWindow.MaxWidth = MonitorDPIConstants.m_nMainWindowMaxWidth / m_ScaleFactor;
        }
        #endregion
    }
}
