using System;
using System.Collections.Generic;
using System.Linq;
using Dual_Controller.Authentication;
using Dual_Controller.ConnecStatusManager;
using Dual_Controller.DCStackAPI;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Error;
using Dual_Controller.NeworkStackAPI;
using Dual_Controller.Pinger;
using Dual_Controller.Win32APIPorting;
using DualDual_Controller.Common;
using static Dual_Controller.ConnecManager.InformationManager;

namespace Dual_Controller.ConnecManager
{
    /// <summary>
    /// The main window's view of the connections: the sub PCs this main PC drives, the main PC
    /// that drives this sub PC, which PC has the keyboard and mouse, the pairing keys, the pinger
    /// and the auto-start list. What goes over the network is handed to the Dual Control stack.
    /// </summary>
    public class ConnectionManager
    {
        public static bool g_bIsAppManagerInitialized = false;

        public static bool g_bIsAutoEdgeExceptionSupported = false;

        public static IntPtr m_hMainWndHandle = IntPtr.Zero;

        public static InformationManager m_objInformationMananager = new InformationManager();

        /// <summary>
        /// True while a sub PC has the keyboard and mouse after a hot key or edge switch.
        /// </summary>
        private static bool m_bPreviousHotKeyControlState = false;

        private const string STR_DC_DIRECTORY_NAME = "DualController";

        private AuthenticationManager m_objAuthenticationManager = new AuthenticationManager();

        /// <summary>
        /// The PIN issued to a main PC that is waiting to be verified: the unique ID of that main
        /// PC in m_strHostName and the PIN in m_strValue.
        /// </summary>
        private AuthenticationManager.T_PARING_KEY_INFO m_stCurrentKeyInfo;

        private NetPinger m_objNetPinger = new NetPinger();

        private ConnectionStatusManager m_objConnectionStatusManager = new ConnectionStatusManager();

        private AutoEdgeHandler m_objAutoEdgeHandler;

        private List<DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION> m_lstSubPCConnection = new List<DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION>();

        private List<DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION> m_lstDeviceInfo = new List<DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION>();

        private DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION m_stLastControlledSubPC;

        private DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK m_stLatestControlledSubPC;

        private List<string> m_lstMasterPCIPAddress = new List<string>();

        private DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK m_stCurrentControlledMasterPC;

        private bool m_bIsControlledByMainPC;

        #region Start and stack
        /// <summary>
        /// Clears the lists and prepares the files of the shared documents folder: the
        /// auto-start list, the previous mode file and the pairing key file.
        /// </summary>
        public void InitializeConnectionManager()
        {
            m_lstSubPCConnection.Clear();
            m_lstDeviceInfo.Clear();
            m_lstMasterPCIPAddress.Clear();
            m_stLastControlledSubPC.Clear();
            m_stLatestControlledSubPC.Clear();
            m_stCurrentControlledMasterPC.Clear();
            m_stCurrentKeyInfo.Clear();
            m_bIsControlledByMainPC = false;
            m_objConnectionStatusManager.InitializeConnectionStatusManager();

            m_objInformationMananager.CreateDirectory(STR_DC_DIRECTORY_NAME);
            m_objInformationMananager.CreateAutoStartSubPCInfo();
            m_objInformationMananager.CreatePreviousModeDCInfoFile();

            m_objAuthenticationManager.InitializeAuthenticationPath();
            m_objAuthenticationManager.CreatePairingKeyHistoryFile();

            try
            {
                NetworkWrapper.InitializeNetworkStatusHandler();
            }
            catch (DllNotFoundException)
            {
                npsLogger.Logger.Tracer_Log("[InitializeConnectionManager] network status library is not installed");
            }
        }

        /// <summary>
        /// The edge handler enumerates the displays as it is made; the monitor check reads that
        /// list, so it is made as the main window starts, beside InitializeConnectionManager.
        /// </summary>
        public void InitializeAutoEdgeHandler()
        {
            m_objAutoEdgeHandler = new AutoEdgeHandler();
        }

        public DualControlError.T_E_KM_ERROR InitializeDualControlStackForMasterSlaveMode(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strDestinationAddress, string strSourceAddress)
        {
            DualControlError.T_E_KM_ERROR eResult = DCAppManagerWrapper.InitializeAppManager(stConfig, strSourceAddress);
            g_bIsAppManagerInitialized = (eResult == DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS);
            return eResult;
        }

        public void UnInititializeDualControlStackAppManager()
        {
            DCAppManagerWrapper.UnInitializeAppManager();
            m_bPreviousHotKeyControlState = false;
            g_bIsAppManagerInitialized = false;
        }

        public bool IsAppManagerInitialized()
        {
            return g_bIsAppManagerInitialized;
        }

        public DualControlError.T_E_KM_ERROR StartTCPServer(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strDestinationAddress, string strSourceAddress)
        {
            return DCAppManagerWrapper.StartTCPServer(stConfig, strSourceAddress);
        }

        public DualControlError.T_E_KM_ERROR StartMulticastServer(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strDestinationAddress, string strSourceAddress)
        {
            return DCAppManagerWrapper.StartMulticastServer(stConfig, strSourceAddress);
        }

        public void StopMulticastServer()
        {
            DCAppManagerWrapper.StopMulticastServer();
        }

        public void BroadMasterIPAddress()
        {
            DCAppManagerWrapper.BroadcastMasterIPAddress();
        }

        public void BroadcastMainPC_Network_ReInIt()
        {
            DCAppManagerWrapper.BroadcastMasterIPAddress();
        }

        /// <summary>
        /// The network is back in sub PC mode: the sub PC announces itself again.
        /// </summary>
        public void BroadcastSubPC_Network_ReInIt()
        {
            DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig = new DualControllerCommon.T_S_CONNECTION_CONFIGURATION();
            stConfig.Clear();
            stConfig.eConncetionMode = DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer;
            DCAppManagerWrapper.StartMulticastServer(stConfig, Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
        }

        public void SetFileEncryptionFlag(string strFileEncryptionMode)
        {
            DCAppManagerWrapper.SetFileEncryptionFlag(strFileEncryptionMode == "1");
        }

        public void InitializeDualControlFileManagerObject(DualControllerCommon.T_E_FILE_MODE eFileMode, string strSourceIPAddress)
        {
            DCAppManagerWrapper.InitializeFileManager(eFileMode, strSourceIPAddress);
        }

        public void CloseExistingFileTransferServerProcess()
        {
            DCAppManagerWrapper.CloseFileTransferProcess();
        }

        public void CloseExitsingFileTransferClientProcess()
        {
            DCAppManagerWrapper.CloseFileTransferProcess();
        }

        public void SendFileTranferInfoToConnectedPC(string strIPAddress, DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo)
        {
            DCAppManagerWrapper.SendDataToPC(strIPAddress, stFileTransferInfo);
        }

        /// <summary>
        /// The main PC at strIPAddress tells each linked sub PC its location setting.
        /// </summary>
        public void SendSubPCLocationFromMasterPC(string strIPAddress, int nSelectedPosition)
        {
            foreach (string strSubPCIPAddress in DCAppManagerWrapper.GetTCPClients())
            {
                DCAppManagerWrapper.SendDataToPC(strSubPCIPAddress, nSelectedPosition);
            }
        }

        public void SetMouseMoveCommand(int nX, int nY)
        {
            DCAppManagerWrapper.SetMouseMoveCommand(nX, nY);
        }
        #endregion

        #region Sub PCs of this main PC
        /// <summary>
        /// Opens the TCP client to a sub PC and sends it the connection request, with the pairing
        /// key saved for that sub PC if there is one; it becomes the latest sub PC that was asked
        /// for control.
        /// </summary>
        public DualControlError.T_E_KM_ERROR StartNetworkConnectionTCPClientManager(string strIPAddress, string strHostName)
        {
            DualControlError.T_E_KM_ERROR eError = DCAppManagerWrapper.StartTCPClient(strIPAddress);
            if (eError == DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS)
            {
                m_stLatestControlledSubPC.Clear();
                m_stLatestControlledSubPC.eConnRequestStatus = DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_REQUEST_VALIDATE_PIN;
                m_stLatestControlledSubPC.stDeviceConfiguration.ucarrMacAddress = strIPAddress;
                m_stLatestControlledSubPC.stDeviceConfiguration.ucarrHostName = strHostName;
                GetSubPCUniqueID(strIPAddress, ref m_stLatestControlledSubPC.stDeviceConfiguration.ucarrUniqueID);
                int nSavedKey = 0;
                m_stLatestControlledSubPC.stDeviceConfiguration.bKeyExists = IsKeyExists(m_stLatestControlledSubPC.stDeviceConfiguration.ucarrUniqueID, ref nSavedKey) ? 1 : 0;
                m_stLatestControlledSubPC.stDeviceConfiguration.iKeyPair = nSavedKey;
                eError = DCAppManagerWrapper.SendDataToPC(strIPAddress, m_stLatestControlledSubPC);
            }
            return eError;
        }

        public bool IsSubPCConnected(string strIPAddress)
        {
            return DCAppManagerWrapper.GetTCPClients().Contains(strIPAddress);
        }

        public void StopNetworkConnectionTCPClientManager(string strIPAddress)
        {
            DisconnectSubPC(strIPAddress, 0);
        }

        public void DisconnectSubPC(string strIPAddress, int nForced)
        {
            DCAppManagerWrapper.RemoveSubPCIPFromTCPClientArray(strIPAddress, 0, nForced);
        }

        public void RemoveClientOnUninitialize(string strIPAddress)
        {
            StopNetworkConnectionTCPClientManager(strIPAddress);
        }

        public int GetConnectedSubPCCount()
        {
            return DCAppManagerWrapper.GetTCPClients().Count;
        }

        /// <summary>
        /// The count is that of the links the stack holds: none is left.
        /// </summary>
        public void ResetSubPCCount()
        {
            DCAppManagerWrapper.CloseAllTCPClients();
        }

        /// <summary>
        /// Disconnects every sub PC and takes the keyboard and mouse back to this PC.
        /// </summary>
        public void ProcessSubPCDisconnectRoutineOnMasterModeChange(DualControllerCommon.T_E_DISCONNECT_EVENT_TYPE eDisconnectType)
        {
            foreach (string strIPAddress in DCAppManagerWrapper.GetTCPClients())
            {
                DisconnectSubPC(strIPAddress, 1);
            }
            DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", true, DualControllerCommon.T_E_OS_TYPE.eNOOS);
            m_bPreviousHotKeyControlState = false;
        }

        /// <summary>
        /// Adds or replaces, by IP address, a sub PC of the connection list.
        /// </summary>
        public void AddLastConnectedClientToList(DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stSubPCConnection)
        {
            m_lstSubPCConnection.RemoveAll(x => x.strIPAddress == stSubPCConnection.strIPAddress);
            m_lstSubPCConnection.Add(stSubPCConnection);
        }

        public void ClearSubPConnectionList()
        {
            m_lstSubPCConnection.Clear();
        }

        public void SetLastControlledSubPC(DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stSubPCConnection)
        {
            m_stLastControlledSubPC = stSubPCConnection;
        }

        public void GetLastControlledSubPC(ref DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stSubPCConnection)
        {
            stSubPCConnection = m_stLastControlledSubPC;
        }

        public void ClearLastControlledPC()
        {
            m_stLastControlledSubPC.Clear();
        }

        public void GetLatestControlledSubPCStatusInfo(ref DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stSubPCInfo)
        {
            stSubPCInfo = m_stLatestControlledSubPC;
        }

        /// <summary>
        /// A rejected or lost connection clears the latest sub PC and, unless bKeepActive is set,
        /// takes the keyboard and mouse back to this PC.
        /// </summary>
        public void ReSetActiveSubPCIPAddressOnConnectionReject(bool bKeepActive)
        {
            m_stLatestControlledSubPC.Clear();
            if (!bKeepActive)
            {
                DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", true, DualControllerCommon.T_E_OS_TYPE.eNOOS);
                m_bPreviousHotKeyControlState = false;
            }
        }

        public void SetControlledPCDisconnected(bool bIsConnected)
        {
            if (!bIsConnected)
            {
                m_stLastControlledSubPC.bConnStatus = 0;
                m_stLastControlledSubPC.bIsState = DualControllerCommon.T_E_SUBPC_STATE.eDISCONNECTEDSTATE;
            }
        }

        /// <summary>
        /// A sub PC that announced itself over TCP is kept under its current address. One of the
        /// connection list (the last session's or a refresh's sub PCs) is to be connected again; a
        /// mobile seen before is already listed; any other is newly found.
        /// </summary>
        public DualControlError.T_E_KM_ERROR AddNewClient(ref DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDeviceConfiguration, bool bIsMobile)
        {
            string strUniqueID = stDeviceConfiguration.ucarrUniqueID;
            bool bIsKnown = m_lstDeviceInfo.RemoveAll(x => x.ucarrUniqueID == strUniqueID) > 0;
            m_lstDeviceInfo.Add(stDeviceConfiguration);
            if (m_lstSubPCConnection.Any(x => x.strSubPCUniqueID == strUniqueID))
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SUB_PC_ADDRESS_EXIST_CONNECT;
            }
            if (bIsMobile && bIsKnown)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SUB_PC_ADDRESS_ALREADY_EXIST;
            }
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public void RemoveDeviceInfo(string strIPAddress)
        {
            m_lstDeviceInfo.RemoveAll(x => x.ucarrMacAddress == strIPAddress);
        }

        public void GetSubPCUniqueID(string strIPAddress, ref string strUniqueID)
        {
            foreach (DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDevice in m_lstDeviceInfo)
            {
                if (stDevice.ucarrMacAddress == strIPAddress)
                {
                    strUniqueID = stDevice.ucarrUniqueID;
                    return;
                }
            }
            foreach (DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stSubPC in m_lstSubPCConnection)
            {
                if (stSubPC.strIPAddress == strIPAddress)
                {
                    strUniqueID = stSubPC.strSubPCUniqueID;
                    return;
                }
            }
        }

        /// <summary>
        /// A known sub PC came back under a new address: the connection list takes the new
        /// address for its unique ID.
        /// </summary>
        public void ModifyAndUpdateSubPCConnectionList(DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDeviceConfiguration)
        {
            for (int nIndex = 0; nIndex < m_lstSubPCConnection.Count; nIndex++)
            {
                DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stSubPC = m_lstSubPCConnection[nIndex];
                if (stSubPC.strSubPCUniqueID == stDeviceConfiguration.ucarrUniqueID)
                {
                    stSubPC.strIPAddress = stDeviceConfiguration.ucarrMacAddress;
                    m_lstSubPCConnection[nIndex] = stSubPC;
                }
            }
        }

        /// <summary>
        /// The auto-start list takes the new address of a known sub PC, matched by unique ID.
        /// </summary>
        public void ModifyAndUpdateAutoStartListForNewIP(DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDeviceConfiguration)
        {
            string strErrorMsg = "";
            List<T_S_AUTOSTART_INFO> lstAutoStartInfo = new List<T_S_AUTOSTART_INFO>();
            m_objInformationMananager.ReadAutoStartSubPCInfo(ref lstAutoStartInfo, ref strErrorMsg);
            int nIndex = lstAutoStartInfo.FindIndex(x => x.strUniqueID == stDeviceConfiguration.ucarrUniqueID);
            if (nIndex >= 0)
            {
                T_S_AUTOSTART_INFO stInfo = lstAutoStartInfo[nIndex];
                stInfo.subPCIPAddress = stDeviceConfiguration.ucarrMacAddress;
                lstAutoStartInfo[nIndex] = stInfo;
                m_objInformationMananager.WriteAutoStartSubPCInfo(lstAutoStartInfo, ref strErrorMsg);
            }
        }

        /// <summary>
        /// Keeps a sub PC in the auto-start list, one entry per unique ID.
        /// </summary>
        public void SaveSubPCInfo(string strIPAddress, int nOSType, string strHostName, string strUniqueID)
        {
            string strErrorMsg = "";
            List<T_S_AUTOSTART_INFO> lstAutoStartInfo = new List<T_S_AUTOSTART_INFO>();
            m_objInformationMananager.ReadAutoStartSubPCInfo(ref lstAutoStartInfo, ref strErrorMsg);
            lstAutoStartInfo.RemoveAll(x => x.strUniqueID == strUniqueID);

            T_S_AUTOSTART_INFO stInfo = new T_S_AUTOSTART_INFO();
            stInfo.subPCIPAddress = strIPAddress;
            stInfo.OsType = nOSType;
            stInfo.strHostName = strHostName;
            stInfo.strUniqueID = strUniqueID;
            lstAutoStartInfo.Add(stInfo);
            m_objInformationMananager.WriteAutoStartSubPCInfo(lstAutoStartInfo, ref strErrorMsg);
        }
        #endregion

        #region Keyboard and mouse control
        public static bool GetPreviousHotKeyControlState()
        {
            return m_bPreviousHotKeyControlState;
        }

        public static void SetPreviousHotKeyControlState(bool bState)
        {
            m_bPreviousHotKeyControlState = bState;
        }

        public string GetSubPCControlIPAddress()
        {
            DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO stControlledIP = new DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO();
            DCAppManagerWrapper.GetCurrentControlledIP(ref stControlledIP);
            return stControlledIP.strCurrentControlledIPAddress ?? "";
        }

        /// <summary>
        /// True while this main PC drives a sub PC, the reading of OnRecieveHotKeyPressedGetNextPC.
        /// </summary>
        public bool IsControlwithMainPC()
        {
            return GetSubPCControlIPAddress() != "";
        }

        public void SetActivePCIPAddress(string strIPAddress, DualControllerCommon.T_E_OS_TYPE eOSType, bool bIsMainPC)
        {
            DCAppManagerWrapper.SetActiveSubPCIPAddressToControl(strIPAddress, bIsMainPC, eOSType);
        }

        /// <summary>
        /// The edge switch names this PC's own address to take the keyboard and mouse back.
        /// </summary>
        public void SetActiveSubPCUsingAutoEdge(string strIPAddress, DualControllerCommon.T_E_OS_TYPE eOSType)
        {
            bool bIsMainPC = string.IsNullOrEmpty(strIPAddress) || strIPAddress == Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress;
            DCAppManagerWrapper.SetActiveSubPCIPAddressToControl(bIsMainPC ? "" : strIPAddress, bIsMainPC, eOSType);
            m_bPreviousHotKeyControlState = !bIsMainPC;
        }

        /// <summary>
        /// The hot key with one sub PC: control goes to it from this PC, and back again; the hot
        /// key state follows.
        /// </summary>
        public void SetActiveSubPCIPAddressUsingHotKey()
        {
            List<string> lstSubPCIPAddress = DCAppManagerWrapper.GetTCPClients();
            m_bPreviousHotKeyControlState = !IsControlwithMainPC() && lstSubPCIPAddress.Count > 0;
            if (m_bPreviousHotKeyControlState)
            {
                string strIPAddress = lstSubPCIPAddress[0];
                DualControllerCommon.T_E_OS_TYPE eOSType = m_lstSubPCConnection.Find(x => x.strIPAddress == strIPAddress).eOSType;
                DCAppManagerWrapper.SetActiveSubPCIPAddressToControl(strIPAddress, false, eOSType);
            }
            else
            {
                DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", true, DualControllerCommon.T_E_OS_TYPE.eNOOS);
            }
        }

        /// <summary>
        /// The apply state of the sub PC that has the keyboard and mouse.
        /// </summary>
        public bool GetApplyButtonStateOnSelectedSubPC()
        {
            string strIPAddress = GetSubPCControlIPAddress();
            return m_lstSubPCConnection.Any(x => x.strIPAddress == strIPAddress && x.bApplyBtnStatus != 0);
        }

        public void GetControlledMainPCAndSubPCIPAddress(DualControllerCommon.T_E_DCModeInfo eMode, ref string strMainPCIPAddress, ref string strSubPCIPAddress)
        {
            string strOwnIPAddress = Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.IPAddress;
            if (eMode == DualControllerCommon.T_E_DCModeInfo.eSubPCMode)
            {
                strMainPCIPAddress = m_stCurrentControlledMasterPC.stDeviceConfiguration.ucarrMacAddress ?? "";
                strSubPCIPAddress = strOwnIPAddress;
            }
            else
            {
                strMainPCIPAddress = strOwnIPAddress;
                strSubPCIPAddress = GetSubPCControlIPAddress();
            }
        }

        public void UpdateMousePoints(int nX, int nY)
        {
            m_objAutoEdgeHandler.UpdateMouseXCordinate(nX, nY);
        }

        public bool FindPCInDirection(string strIPAddress, DualControllerCommon.T_E_FRAME_DIRECTION eDirection)
        {
            return m_objAutoEdgeHandler.CheckForSubPCPresence(eDirection, strIPAddress);
        }

        public void SetConnSubDevicePosition(DualControllerCommon.T_E_SUBPC_POSITION ePosition)
        {
            m_objAutoEdgeHandler.SetSubDevicePosition(ePosition);
        }

        public void SetConnectedSubPCPosition(DualControllerCommon.T_E_SUBPC_POSITION ePosition)
        {
            m_objAutoEdgeHandler.UpdateSubPCPosition(ePosition);
        }

        public DualControllerCommon.T_E_SUBPC_POSITION GetConnectedPCPosition()
        {
            return m_objAutoEdgeHandler.GetSubDevicePosition();
        }

        public bool GetValueFromDictionaryForGivenKey(string strKey, ref string strIPAddress)
        {
            return m_objAutoEdgeHandler.GetValueForGivenKeyFromDictionary(strKey, ref strIPAddress);
        }

        public void RemoveKeyFromDictionary(string strKey)
        {
            m_objAutoEdgeHandler.RemoveGivenKeyFromDictionary(strKey);
        }

        public void ClearDictionary()
        {
            m_objAutoEdgeHandler.ClearDirectionDictionary();
        }

        public Win32API.RECT GetRectangleForPrimaryMonitor()
        {
            return m_objAutoEdgeHandler.GetPrimaryMonitorRect();
        }

        public Win32API.RECT GetRectangleForExtendedMonitor()
        {
            return m_objAutoEdgeHandler.GetSecondaryMonitorRect();
        }

        public int GetRectangleWidthForMonitor(Win32API.RECT rect)
        {
            return m_objAutoEdgeHandler.RectangleWidth(rect);
        }

        public int GetRectangleHeightForMonitor(Win32API.RECT rect)
        {
            return m_objAutoEdgeHandler.RectangleHeight(rect);
        }

        public bool GetMousePointsOnPrimaryOrExtended(Win32API.RECT rectScreen, Win32API.Win32Point ptMouse)
        {
            return m_objAutoEdgeHandler.GetMouseCordinateOnPrimaryOrExtended(rectScreen, ptMouse);
        }
        #endregion

        #region The main PC of this sub PC
        /// <summary>
        /// A main PC announced its address to this sub PC: the link to it is opened.
        /// </summary>
        public DualControlError.T_E_KM_ERROR NotifyMasterIPAddressReceived(string strMasterIPAddress)
        {
            if (string.IsNullOrEmpty(strMasterIPAddress))
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_MASTER_PC_ADDRESS_NOT_VALID;
            }
            if (m_lstMasterPCIPAddress.Contains(strMasterIPAddress))
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SUBPC_ALREADY_CONNECTED;
            }
            m_lstMasterPCIPAddress.Add(strMasterIPAddress);
            return DCAppManagerWrapper.StartTCPClient(strMasterIPAddress);
        }

        /// <summary>
        /// What goes is the main PC's inbound direct connection, which the link just opened to it
        /// replaces. That connection is the stack's own, and the stack stand-in accepts none, so
        /// the link to the main PC stays open.
        /// </summary>
        public void RemoveTCPDirectConnnectionOnConnectionAcceptedForSubPC(ref string strIPAddress)
        {
        }

        /// <summary>
        /// Records the main PC that now drives this sub PC and keeps it among the connected main
        /// PCs.
        /// </summary>
        public void UpdateCurrentConntrolledMasterInfo(ref DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterPCInfo, bool bIsControlled)
        {
            m_stCurrentControlledMasterPC = stMasterPCInfo;
            m_bIsControlledByMainPC = bIsControlled;
            m_objConnectionStatusManager.AddMasterPCInToExceptionList(stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress);
            if (bIsControlled)
            {
                m_objNetPinger.UpdatePingerList(stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress);
            }
        }

        public DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK GetCurrentControllerdMasterPCInfo()
        {
            return m_stCurrentControlledMasterPC;
        }

        public bool IsControlledbyMainPC()
        {
            return m_bIsControlledByMainPC;
        }

        public void SetCurrentControlledSubPCState(bool bIsControlled)
        {
            m_bIsControlledByMainPC = bIsControlled;
        }

        public void UpdateControlledStateInfo(bool bIsControlled)
        {
            m_bIsControlledByMainPC = bIsControlled;
        }

        public bool IfPreviousMasterPCConnectionExist()
        {
            return m_objConnectionStatusManager.IsMasterPCExistInExceptionList(m_stCurrentControlledMasterPC.stDeviceConfiguration.ucarrMacAddress);
        }

        public void RemoveMasterPC(string strMasterIPAddress)
        {
            m_objConnectionStatusManager.RemoveMasterPCFromExceptionList(strMasterIPAddress);
            m_objNetPinger.RemoveExitedMainPCIPFromPingerList(strMasterIPAddress);
            DCAppManagerWrapper.RemoveSubPCIPFromTCPClientArray(strMasterIPAddress, 0, 0);
            m_lstMasterPCIPAddress.Remove(strMasterIPAddress);
            if (m_stCurrentControlledMasterPC.stDeviceConfiguration.ucarrMacAddress == strMasterIPAddress)
            {
                ResetControlledMainPConnection();
            }
        }

        public void RemoveAllMasterPCInfo()
        {
            m_objConnectionStatusManager.InitializeConnectionStatusManager();
            m_lstMasterPCIPAddress.Clear();
            ResetControlledMainPConnection();
        }

        public void ResetControlledMainPConnection()
        {
            m_stCurrentControlledMasterPC.Clear();
            m_bIsControlledByMainPC = false;
        }

        /// <summary>
        /// The link to the main PC failed or was taken away: this sub PC is no longer driven by it.
        /// </summary>
        public void SetSubPCMasterNetworkConnectionStatus(DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS eStatus)
        {
            if (eStatus == DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionFailed
                || eStatus == DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove)
            {
                m_bIsControlledByMainPC = false;
            }
        }

        public void CloseTCPClientConnection()
        {
            DCAppManagerWrapper.CloseAllTCPClients();
        }

        public void StopTCPClientOnFailedMasterConnect()
        {
            DCAppManagerWrapper.CloseAllTCPClients();
            m_lstMasterPCIPAddress.Clear();
        }

        public void ProcessMainPCDisconnectRoutineOnClientModeChange()
        {
            DCAppManagerWrapper.CloseAllTCPClients();
            RemoveAllMasterPCInfo();
        }

        public void SendAckMessageOnMasterPCRequest(ref DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterPCInfo, DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK eAck)
        {
            stMasterPCInfo.eConnRequestStatus = eAck;
            DCAppManagerWrapper.SendDataToPC(stMasterPCInfo.stDeviceConfiguration.ucarrMacAddress, stMasterPCInfo);
        }
        #endregion

        #region Pairing keys
        public void GenerateOTP(ref string strKey)
        {
            strKey = m_objAuthenticationManager.GeneratePIN();
        }

        public void UpdateCurrentAuthenticationKey(string strUniqueID, string strKey)
        {
            m_stCurrentKeyInfo.m_strHostName = strUniqueID;
            m_stCurrentKeyInfo.m_strValue = strKey;
        }

        /// <summary>
        /// True when the PIN a main PC sent back is the one issued to it.
        /// </summary>
        public bool IsKeyMatches(ref string strUniqueID, int nKeyPair)
        {
            int nIssuedKey;
            return m_stCurrentKeyInfo.m_strHostName == strUniqueID
                && int.TryParse(m_stCurrentKeyInfo.m_strValue, out nIssuedKey)
                && nIssuedKey == nKeyPair;
        }

        public void ClearCurrentKeyInfo()
        {
            m_stCurrentKeyInfo.Clear();
        }

        /// <summary>
        /// Keeps the verified PIN as the pairing key of that main PC, in place of any older one.
        /// </summary>
        public void SaveKeyInformation()
        {
            m_objAuthenticationManager.DeleteLine(m_stCurrentKeyInfo.m_strHostName, "");
            m_objAuthenticationManager.WritePairingKeyInfo(m_stCurrentKeyInfo);
        }

        public void SaveKeyInformation(ref string strUniqueID, string strKey)
        {
            AuthenticationManager.T_PARING_KEY_INFO stKeyInfo = new AuthenticationManager.T_PARING_KEY_INFO();
            stKeyInfo.m_strHostName = strUniqueID;
            stKeyInfo.m_strValue = strKey;
            m_objAuthenticationManager.WritePairingKeyInfo(stKeyInfo);
        }

        public bool IsKeyExists(string strUniqueID, ref int nSavedKey)
        {
            return m_objAuthenticationManager.FindKey(strUniqueID, ref nSavedKey);
        }

        public void DeleteKey(string strUniqueID, string strKey)
        {
            m_objAuthenticationManager.DeleteLine(strUniqueID, strKey);
        }

        /// <summary>
        /// Sends the PIN, or the cancel, to the sub PC being authenticated.
        /// </summary>
        public DualControlError.T_E_KM_ERROR SendAuthenticationKeyInfo(ref DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stSubPCInfo)
        {
            m_stLatestControlledSubPC = stSubPCInfo;
            return DCAppManagerWrapper.SendDataToPC(stSubPCInfo.stDeviceConfiguration.ucarrMacAddress, stSubPCInfo);
        }
        #endregion

        #region Pinger
        public void StartPinger()
        {
            m_objNetPinger.Start();
        }

        public void StopPinger()
        {
            m_objNetPinger.Stop();
        }

        public void AddIPToPingerList(string strIPAddress)
        {
            m_objNetPinger.UpdatePingerList(strIPAddress);
        }

        public void RemoveParticularPCFromPingerList(string strIPAddress)
        {
            m_objNetPinger.RemoveExitedMainPCIPFromPingerList(strIPAddress);
        }

        public void RemoveAllIPFromPingerList()
        {
            m_objNetPinger.RemoveAllPCIPFromPingerList();
        }

        /// <summary>
        /// Called on the pinger thread when a PC stops answering: the main window drops it.
        /// </summary>
        public static void UpdateMainPCStatusNotInNetwork(string strIPAddress)
        {
            System.Windows.Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
                DualController.MainWindow objMainWindow = System.Windows.Application.Current.MainWindow as DualController.MainWindow;
                objMainWindow?.RemovePCNotInNetwork(strIPAddress);
            }));
        }
        #endregion

        #region This PC
        public void GetSystemOSInfo(ref string strOSName)
        {
            strOSName = Environment.OSVersion.VersionString;
        }

        public void GetSystemHostName(ref string strHostName, string strIPAddress)
        {
            strHostName = System.Net.Dns.GetHostName();
        }

        /// <summary>
        /// Windows 7 is 6.1, 8 is 6.2, 8.1 is 6.3 and 10 is 10.0.
        /// </summary>
        public void GetOSType(ref DualControllerCommon.T_E_OS_TYPE eOSType)
        {
            Version version = Environment.OSVersion.Version;
            if (version.Major >= 10)
                eOSType = DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_10;
            else if (version.Major == 6 && version.Minor == 3)
                eOSType = DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_81;
            else if (version.Major == 6 && version.Minor == 2)
                eOSType = DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_8;
            else
                eOSType = DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_7;
        }
        #endregion
    }
}
