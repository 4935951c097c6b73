/*
 * Tracks the machine's IPv4 network adapters and the one chosen for the controller, and watches
 * whether that card stays connected. Enumeration fills a static list with adapters that are up,
 * are neither tunnel nor loopback, carry an IPv4 address and have both sent and received bytes.
 * The chosen adapter is also static, so every instance shares it. The constructor starts a thread
 * that calls CheckDCNetworkStatus_Info every 3 seconds; it records the IP it finds and posts a
 * true or false window message. CheckDCNetworkStatus_Update_True and _Update_False perform the
 * window and settings updates that CheckDCNetworkStatus does inline.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Net.NetworkInformation;  //Added for Getting Network details
using System.Net.Sockets;
using System.Threading;

using Dual_Controller;
using Dual_Controller.Win32APIPorting;
using Dual_Controller.WindowsMsg;
using Dual_Controller.NetworkCardSelectPopup;
using DualDual_Controller.Common;

namespace Dual_Controller.DCNetworkCardInfo
{
    /// <summary>
    /// The adapter list and the selection are static, so a second instance reads and changes the
    /// same data. The thread state is per instance, so each instance runs its own check thread.
    /// </summary>
    public class DCNetworkcardInfo
    {
        /*****************************************************************!
        * Data Members
        *****************************************************************/
        private static List<DualControllerCommon.DCNetworkAdapterInformation> m_objNetworkAdapterInformationList = new List<DualControllerCommon.DCNetworkAdapterInformation>();
        /// <summary>
        /// The adapter the controller works with. An empty friendly name means nothing is selected.
        /// An empty MAC makes the status checks accept whichever adapter passes the other filters
        /// first.
        /// </summary>
        private static DualControllerCommon.DCNetworkAdapterInformation m_strCurrentSelectedAdapter = new DualControllerCommon.DCNetworkAdapterInformation();
        /// <summary>
        /// Filled from the settings object by GetPreviousNetworkMacAddress and reset to an empty
        /// string by ClearInfo.
        /// </summary>
        private static String m_strPreviousSelectedCardMACAddress;
        /// <summary>
        /// Last IPv4 address of the chosen card found by CheckDCNetworkStatus_Info.
        /// CheckDCNetworkStatus_Update_True compares the selected adapter against it. It stays
        /// empty until a connected adapter is seen.
        /// </summary>
        private static String m_strIPAddress = "";
        /// <summary>
        /// Receives the card values that SaveSelectedNetworkInfoinFile writes, and supplies the MAC
        /// address that GetPreviousNetworkMacAddress reads back.
        /// </summary>
        private NetworkCardPopUpSettings m_objNetworkCard = new NetworkCardPopUpSettings();
        /// <summary>
        /// Invoked after every connection-status change so the settings window can refresh. It is
        /// bound to a static method, so no settings window instance is needed.
        /// </summary>
        public SimpleDelegate NetworkConnStausDelegateForSettingWindow = new SimpleDelegate(Dual_Controller.SettingsWindow.SettingsWindow.UpdateNetworkConnectionStatus);
        /// <summary>
        /// Stays null when the constructor gets no window. The status update methods and
        /// UpdateNetworkConnectionStatusInMainWindow dereference it, so they need an instance built
        /// with a window.
        /// </summary>
        private DualController.MainWindow m_objMainWnd;
#pragma warning disable 0436
        /// <summary>
        /// Created by InstallDCNetworkIPAddressPinger, which sets the interval and hooks the tick
        /// handler but does not start the timer.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer m_objEthernetCableConnStatusTimer;
        public delegate void SimpleDelegate();
        private bool m_bConnCheckThreadRunningState;     // To know the state of connection thread.
        private Thread m_NWConnThread;                   // private instance variable.
        /// <summary>
        /// 0 means keep running; -1 asks the check thread to exit the next time it wakes.
        /// </summary>
        private int m_nNWControlThread;                  // Used to stop the thread
        /// <summary>
        /// The check thread starts whether or not a window is passed, and its checks post to
        /// MainWindow.m_Handle, not to the window given here.
        /// </summary>
        public DCNetworkcardInfo(DualController.MainWindow i_objMainWnd = null)
        {
            if (null != i_objMainWnd)
            {
                m_objMainWnd = i_objMainWnd;
            }
            StartNWConnCheckThread();
        }

        public void InstallDCNetworkIPAddressPinger()
        {
            m_objEthernetCableConnStatusTimer = new System.Windows.Threading.DispatcherTimer();
            // TimeSpan(days, hours, minutes, seconds, milliseconds) gives 3 seconds, the same
            // period as the check thread.
            m_objEthernetCableConnStatusTimer.Interval = new TimeSpan(0, 0, 0, 3, 0);
            m_objEthernetCableConnStatusTimer.Tick += DC_NWStatus_Pinger_Dispatch_Timer;
        }

        /******************************************       DC_NWStatus_Pinger_Dispatch_Timer      ***********************************/
        private void DC_NWStatus_Pinger_Dispatch_Timer(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empties the shared list, clears the selection and the remembered MAC, then
        /// re-enumerates. The list is refilled from the live adapters while no adapter remains
        /// selected.
        /// </summary>
        public void ClearInfo()
        {
            m_objNetworkAdapterInformationList.Clear();
            m_strCurrentSelectedAdapter.Clear();
            m_strPreviousSelectedCardMACAddress = "";
            // Only calls EnumerateAllNetworkAdapters; nothing saved is read here.
            GetPreviousSavedNetworkInfo();
        }
#pragma warning restore 0436

        /**************************** EnumerateAllNetworkAdapters_OLD *************************/
        public void EnumerateAllNetworkAdapters_OLD()
        {
            // Unlike EnumerateAllNetworkAdapters, this accepts only Ethernet and Wi-Fi adapters
            // that are up. It neither checks GetIsNetworkAvailable nor requires traffic counters
            // above zero.
            m_objNetworkAdapterInformationList.Clear();
            DualControllerCommon.DCNetworkAdapterInformation objDCNWAdapterInformation;
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        objDCNWAdapterInformation = new DualControllerCommon.DCNetworkAdapterInformation();
                        // The object is created once per adapter but is filled and added once for
                        // each IPv4 address that adapter has.
                        foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                objDCNWAdapterInformation.objInterFaceType = adapter.NetworkInterfaceType;
                                objDCNWAdapterInformation.strMacAddress = adapter.GetPhysicalAddress().ToString();
                                objDCNWAdapterInformation.strNetworkIPAddress = ip.Address.ToString();
                                objDCNWAdapterInformation.strNetworkGUID = adapter.Id;
                                objDCNWAdapterInformation.UpdateUserFriendlyName();
                                // Only an adapter whose friendly name equals "Wi-Fi" gets its SSID
                                // read through netsh.
                                if (objDCNWAdapterInformation.strUserFriendlyName.CompareTo("Wi-Fi") == 0)
                                {
                                    GetSSIDName(ref objDCNWAdapterInformation.SSID);
                                }
                                m_objNetworkAdapterInformationList.Add(objDCNWAdapterInformation);
                            }
                        }
                    }
                }
            }
        }

        /**************************** EnumerateAllNetworkAdapters *************************/
        public void EnumerateAllNetworkAdapters()
        {
            // Clearing first means the list stays empty when no network is available.
            m_objNetworkAdapterInformationList.Clear();
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                DualControllerCommon.DCNetworkAdapterInformation objDCNWAdapterInformation;
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Each IPv4 address of a qualifying adapter becomes its own entry, so a card
                    // with two IPv4 addresses is listed twice.
                    foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork && adapter.OperationalStatus == OperationalStatus.Up)
                        {
                            objDCNWAdapterInformation = new DualControllerCommon.DCNetworkAdapterInformation();
                            if (adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                                && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                            {
                                IPv4InterfaceStatistics stats = adapter.GetIPv4Statistics();

                                // An adapter that is up but shows 0 bytes received or 0 bytes sent
                                // is left out.
                                if (stats.BytesReceived > 0 && stats.BytesSent > 0)
                                {
                                    objDCNWAdapterInformation.objInterFaceType = adapter.NetworkInterfaceType;
                                    objDCNWAdapterInformation.strMacAddress = adapter.GetPhysicalAddress().ToString();
                                    objDCNWAdapterInformation.strNetworkIPAddress = ip.Address.ToString();
                                    objDCNWAdapterInformation.strNetworkGUID = adapter.Id;
                                    objDCNWAdapterInformation.UpdateUserFriendlyName();
                                    if (objDCNWAdapterInformation.strUserFriendlyName.CompareTo("Wi-Fi") == 0)
                                    {
                                        GetSSIDName(ref objDCNWAdapterInformation.SSID);
                                    }
                                    m_objNetworkAdapterInformationList.Add(objDCNWAdapterInformation);
                                    npsLogger.Logger.Tracer_Log("[JDOE] EnumerateAllNetworkAdapters IP saving to list ====" + objDCNWAdapterInformation.strNetworkIPAddress);
                                }
                            }
                        }
                    }
                }
            }
        }

        /**************************************   GetSSIDName   *********************************************/
        public void GetSSIDName(ref string SSID)
        {
            // Runs netsh with no window and captures its standard output. ReadToEnd blocks until
            // the process closes that output, so this call waits for netsh to finish writing.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "netsh.exe";
            p.StartInfo.Arguments = "wlan show interfaces";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();

            string output = p.StandardOutput.ReadToEnd();
            // Finds the first "SSID" in the output and the colon after it. The value is read from
            // two characters past that colon, which skips the colon and the following space.
            string s = output.Substring(output.IndexOf("SSID"));
            s = s.Substring(s.IndexOf(":"));
            SSID = s.Substring(2, s.IndexOf("\n")).Trim();

            p.Close();
        }
        /// <summary>
        /// Matches list entries to the selection by friendly name. A changed IP is adopted and
        /// saved; an unchanged one only marks the card connected. If no entry matches, the status
        /// flag keeps its previous value.
        /// </summary>
        public void CheckForIPAddressChangeAndUpdate()
        {
            foreach (DualControllerCommon.DCNetworkAdapterInformation m_CurrentAdapterInfo in m_objNetworkAdapterInformationList)
            {
                // Several entries can share the selected name, one per IPv4 address. Each is
                // compared with the address left by the one before, so the selection always ends
                // on the last of them. Example: entries ip1, ip2 with ip1 selected end on ip2,
                // saved once.
                if (m_strCurrentSelectedAdapter.strUserFriendlyName.CompareTo(m_CurrentAdapterInfo.strUserFriendlyName) == 0)
                {
                    if (m_strCurrentSelectedAdapter.strNetworkIPAddress.CompareTo(m_CurrentAdapterInfo.strNetworkIPAddress) != 0) //IP Changed
                    {
                        m_strCurrentSelectedAdapter.strNetworkIPAddress = m_CurrentAdapterInfo.strNetworkIPAddress;
                        m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = true;
                        // The settings write happens only when the address actually changed.
                        SaveSelectedNetworkInfoinFile();
                    }
                    else
                    {
                        m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = true;
                    }
                }
            }
        }
        /*************************  GetPreviousSavedNetworkInfo  ************************************/
        private void GetPreviousSavedNetworkInfo()
        {
            EnumerateAllNetworkAdapters();
        }
        /*******************************************    IsPreviousNWInfoPresent    ***********************************************/
        public bool IsPreviousNWInfoPresent()
        {
            // An empty friendly name counts as no selection.
            if (m_strCurrentSelectedAdapter.strUserFriendlyName.CompareTo("") == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /*******************************************   GetAdapterCount    ***********************************************/
        public int GetAdapterCount()
        {
            // Counts entries, not adapters; an adapter with two IPv4 addresses counts twice.
            return m_objNetworkAdapterInformationList.Count;
        }
        /*******************************************   GetAdapterList    ***********************************************/
        public List<DualControllerCommon.DCNetworkAdapterInformation> GetAdapterList()
        {
            // Returns the shared list itself, not a copy. The next enumeration or ClearInfo
            // empties what the caller holds.
            return m_objNetworkAdapterInformationList;
        }
        /**********************************      UpdateLastSelectedAdapterInfo         ***********************************/
        public void UpdateLastSelectedAdapterInfo(DualControllerCommon.DCNetworkAdapterInformation i_stAdapterInfo)
        {
            // The adapter is marked connected before it is stored, so IsConnectedToNW reports true
            // until the next status check decides otherwise.
            i_stAdapterInfo.bNetworkConnectionsStatus = true;
            m_strCurrentSelectedAdapter = i_stAdapterInfo;
        }
        /**********************************        GetLastSelectedAdapterInfo         ***********************************/
        public DualControllerCommon.DCNetworkAdapterInformation GetLastSelectedAdapterInfo()
        {
            return m_strCurrentSelectedAdapter;
        }
        /**********************************      SaveSelectedNetworkInfoinFile        ***********************************/
        public void SaveSelectedNetworkInfoinFile()
        {
            // Passes GUID, MAC, IP and friendly name to the settings object.
            // CheckForIPAddressChangeAndUpdate calls this whenever the selected card's IP changes.
            m_objNetworkCard.SetNetworkCardGUIDValue(m_strCurrentSelectedAdapter.strNetworkGUID);
            m_objNetworkCard.SetNetworkCardMACAddressValue(m_strCurrentSelectedAdapter.strMacAddress);
            m_objNetworkCard.SetNetworkCardIPAddressValue(m_strCurrentSelectedAdapter.strNetworkIPAddress);
            m_objNetworkCard.SetNetworkCardAdapterType(m_strCurrentSelectedAdapter.strUserFriendlyName);
        }
        /*****************************************    GetPreviousNetworkMacAddress    ************************************/
        public string GetPreviousNetworkMacAddress()
        {
            // The settings object fills the static field by ref. The value stays available to
            // later callers until ClearInfo resets it.
            m_objNetworkCard.GetMACAddressValue(ref m_strPreviousSelectedCardMACAddress);
            return m_strPreviousSelectedCardMACAddress;
        }
        /*****************************************   InstallNetworkAvailabilityChangedEvent  *******************************/
        public void InstallNetworkAvailabilityChangedEvent()
        {
            // Each call adds one more subscription to this process-wide event, and the static
            // event keeps this instance reachable.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(ChangeInNetworkAvailability);
        }
        /*****************************************      ChangeInNetworkAvailability      ************************************/
        public void ChangeInNetworkAvailability(object sender, NetworkAvailabilityEventArgs e)
        {
        }
        /*****************************************      GetCurrentIPAddress      ************************************/
        public string GetCurrentIPAddress()
        {
            return m_strCurrentSelectedAdapter.strNetworkIPAddress; ;
        }

        /*****************************************      IsConnectedToNW      ************************************/
        public static bool IsConnectedToNW()
        {
            // Static, so it reads the shared selection without an instance. The status checks and
            // UpdateLastSelectedAdapterInfo set the flag it returns.
            return m_strCurrentSelectedAdapter.bNetworkConnectionsStatus;
        }

        /*****************************************       UpdateNetworkConnectionStatusInMainWindow      ************************************/
        void UpdateNetworkConnectionStatusInMainWindow()
        {
            // BeginInvoke queues both page updates on the window's dispatcher and returns at once,
            // so this can be called from a non-UI thread.
            m_objMainWnd.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                m_objMainWnd.UpdateMainPCDetailsInConnectionPage();
                m_objMainWnd.UpdateSubPCDetailsInSubPCConnectionPage();
            }));
        }

        /*****************************      CheckDCNetworkStatus_Info         *********************/

        public bool CheckDCNetworkStatus_Info()
        {
            // Runs on the check thread, so it only records the IP and posts a window message; it
            // does not touch the window. It looks at the chosen card (any card while none is
            // chosen), using the same filters as EnumerateAllNetworkAdapters.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork && adapter.OperationalStatus == OperationalStatus.Up)
                        {
                            // With a MAC selected, only the adapter whose
                            // PhysicalAddress.ToString() equals it is accepted; that string is hex
                            // digits with no separators.
                            if (adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                                && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                && (string.IsNullOrEmpty(m_strCurrentSelectedAdapter.strMacAddress) || adapter.GetPhysicalAddress().ToString() == m_strCurrentSelectedAdapter.strMacAddress))
                            {
                                IPv4InterfaceStatistics stats = adapter.GetIPv4Statistics();
                                if (stats.BytesReceived > 0 && stats.BytesSent > 0)
                                {
                                    npsLogger.Logger.Tracer_Log("[JDOE] CheckDCNetworkStatus IP in m_strCurrentSelectedAdapter ====" + m_strCurrentSelectedAdapter.strNetworkIPAddress);
                                    npsLogger.Logger.Tracer_Log("[JDOE] CheckDCNetworkStatus IP comparing ====" + ip.Address.ToString());
                                    // Stored before the message is posted, so
                                    // CheckDCNetworkStatus_Update_True run afterwards compares
                                    // against this address.
                                    m_strIPAddress = ip.Address.ToString();
                                    // PostMessage queues the result and returns without waiting.
                                    // The first qualifying address ends the search.
                                    Win32API.PostMessage(DualController.MainWindow.m_Handle, (int)DCWinMsg.WM_DUALCONTROL_CHECK_NETWORK_CONNECTION_TRUE, IntPtr.Zero, IntPtr.Zero);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no network is available or no adapter passes every filter, including a
            // selected card that is up but has 0 bytes in either direction. m_strIPAddress keeps
            // its last value.
            Win32API.PostMessage(DualController.MainWindow.m_Handle, (int)DCWinMsg.WM_DUALCONTROL_CHECK_NETWORK_CONNECTION_FALSE, IntPtr.Zero, IntPtr.Zero);
            npsLogger.Logger.Tracer_Log("CheckDCNetworkStatus>>>>>>>>>>>>>> Network Disconnected !!!!!!");
            return false;
        }
        public bool CheckDCNetworkStatus_Update_True()
        {
            m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = true;
            m_objMainWnd.UpdateConnectedIPConnectionStatus(true);
            NetworkConnStausDelegateForSettingWindow.Invoke();
            if (m_strCurrentSelectedAdapter.strNetworkIPAddress.CompareTo(m_strIPAddress) != 0) //IP Changed
            {
                m_objMainWnd.InitializeNWAdapter();
            }

            return true;
        }
        /// <summary>
        /// Does not reset m_strIPAddress, so a later true result still compares against the last
        /// address found.
        /// </summary>
        public bool CheckDCNetworkStatus_Update_False()
        {
            m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = false;
            m_objMainWnd.UpdateConnectedIPConnectionStatus(false);
            NetworkConnStausDelegateForSettingWindow.Invoke();
            return false;
        }
        public bool CheckDCNetworkStatus()
        {
            // Does detection and UI update in one call, so it has to run where the main window and
            // settings window can be updated directly. Like CheckDCNetworkStatus_Info, it looks at
            // the chosen card (any card while none is chosen).
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork && adapter.OperationalStatus == OperationalStatus.Up)
                        {
                            if (adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                                && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                && (string.IsNullOrEmpty(m_strCurrentSelectedAdapter.strMacAddress) || adapter.GetPhysicalAddress().ToString() == m_strCurrentSelectedAdapter.strMacAddress))
                            {
                                IPv4InterfaceStatistics stats = adapter.GetIPv4Statistics();
                                if (stats.BytesReceived > 0 && stats.BytesSent > 0)
                                {
                                    npsLogger.Logger.Tracer_Log("[JDOE] CheckDCNetworkStatus IP in m_strCurrentSelectedAdapter ====" + m_strCurrentSelectedAdapter.strNetworkIPAddress);
                                    npsLogger.Logger.Tracer_Log("[JDOE] CheckDCNetworkStatus IP comparing ====" + ip.Address.ToString());
                                    m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = true;
                                    m_objMainWnd.UpdateConnectedIPConnectionStatus(true);
                                    NetworkConnStausDelegateForSettingWindow.Invoke();
                                    // Compares with the address just found rather than
                                    // m_strIPAddress, so this path does not depend on
                                    // CheckDCNetworkStatus_Info having run.
                                    if (m_strCurrentSelectedAdapter.strNetworkIPAddress.CompareTo(ip.Address.ToString()) != 0) //IP Changed
                                    {
                                        m_objMainWnd.InitializeNWAdapter();
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            m_strCurrentSelectedAdapter.bNetworkConnectionsStatus = false;
            m_objMainWnd.UpdateConnectedIPConnectionStatus(false);
            NetworkConnStausDelegateForSettingWindow.Invoke();
            npsLogger.Logger.Tracer_Log("CheckDCNetworkStatus>>>>>>>>>>>>>> Network Disconnected !!!!!!");
            return false;
        }
        /****************************      StartNWConnCheckThread       ************************/
        public void StartNWConnCheckThread()
        {
            // A second Start while the thread is running keeps that thread, and withdraws a stop
            // request it has not yet seen.
            if (m_bConnCheckThreadRunningState)
            {
                m_nNWControlThread = 0;
                return;
            }
            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Starting Network Conn Status Check Thread >>>>>>>>>>>>>>>>>>>>>");
            m_NWConnThread = new Thread(new ThreadStart(CheckNetworkConnectionStatusThread));
            // Reset before the new thread starts, so it cannot see a leftover -1 from a Stop made
            // after the previous thread exited.
            m_nNWControlThread = 0;
            m_NWConnThread.Start();
            m_bConnCheckThreadRunningState = true;
        }

        /*************************     StopNWConnCheckThread       **************************/
        public void StopNWConnCheckThread()
        {
            // This is only a request: the thread sees it after its current 3-second sleep and
            // check, and clears the running flag itself. Until then, StartNWConnCheckThread
            // withdraws the request instead of starting a second thread.
            m_nNWControlThread = -1;
        }

        /***************************    CheckNetworkConnectionStatusThread    *******************************/
        private void CheckNetworkConnectionStatusThread()
        {
            // The sleep comes before the check, so the first status check happens about 3 seconds
            // after the thread starts.
            while (true)
            {
                Thread.Sleep(3 * 1000);     //3 sec
                if (m_nNWControlThread == -1)
                {
                    npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Stopping Pinger >>>>>>>>>>>>>>>>>>>>>");
                    m_bConnCheckThreadRunningState = false;
                    break;
                }
                // The return value is not used here. Results reach the window only through the
                // posted messages.
                CheckDCNetworkStatus_Info();
            }

        }
    }
}
