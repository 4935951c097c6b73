/*
 * Handles sub PC connection events for the main window: connection messages received from the
 * network layer, changes of a sub PC's IP address, and a sub PC dropping off unexpectedly.
 * OnReceiveSubAndMasterPCConnectionRegistredMessage runs under the m_NetworkCriticalSection mutex
 * and picks a path from the message source in lParam. For TCP requests in server mode, it calls
 * UpdatePCConfigurationFileAndRefreshConnectionInfo, which rewrites a sub PC's stored IP across
 * every list that keys on it. It then calls UpdateModifiedIPOnPCListBox to change the shown list
 * entry. HandleSubPCAbnormalDisconnection undoes what a live connection set up: hot key control,
 * file transfer records and processes, TCP clients, canvas state and list placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Dual_Controller.ConnecManager;
using Dual_Controller.DCNetworkCardInfo;
using Dual_Controller.DCStackAPI;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Error;
using static Dual_Controller.Error.DualControlError;
using npsLogger;
using Dual_Controller.SubPCCanvasPosition;
using static Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo;
using Dual_Controller.SubPCListInfo;
using static Dual_Controller.SubPCListInfo.HistoryDiscoveredSubPCInfo;
using Dual_Controller_2._0.Properties;
using Dual_Controller_2._0.UIConstants;
using System.Dynamic;
using DualDual_Controller.Common;
using static DualDual_Controller.Common.DualControllerCommon;
using System.Windows.Forms;
namespace DualController
{
    public partial class MainWindow
    {
        /// <summary>
        /// Cleans up after a sub PC leaves without a normal stop. It acts only when an IP is given,
        /// this PC is in server mode and the app manager is initialized. The full teardown runs
        /// only for a canvas entry whose state is Green. The final history check runs for any
        /// initialized call, whatever the canvas state.
        /// </summary>
        private void HandleSubPCAbnormalDisconnection(string i_strExitedIP)
        {
            bool bIsObjectInited = m_objConnectionManager.IsAppManagerInitialized();
            if(i_strExitedIP.Length > 0 && (T_E_CONNECTION_MODE.eServerMode == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode))
            {
                if (true == bIsObjectInited)
                {
                    T_S_SUBPCCANVASPOSITION stTemp = new T_S_SUBPCCANVASPOSITION();
                    stTemp.Clear();
                    // A canvas entry with no match for the IP leaves strSubPCIPAddr null, which
                    // the next check treats as "not on the canvas".
                    stTemp = m_lstPCConfigurationSubPCData.Find(delegate(T_S_SUBPCCANVASPOSITION x)
                    {
                        return x.strSubPCIPAddr.Equals(i_strExitedIP);
                    });

                    if (null != stTemp.strSubPCIPAddr && (int)T_CONNECTION_STATUS_VALUE.Green == stTemp.bIsState)
                    {
                        T_S_CURRENT_CONTROLLED_IP_INFO stPreviousThroughHotKey = new T_S_CURRENT_CONTROLLED_IP_INFO();
                        stPreviousThroughHotKey.strCurrentControlledIPAddress = "";

                        // If hot key control had moved input to the sub PC that just left, control
                        // has to come back to the main PC. Otherwise the keyboard and mouse stay
                        // directed at a machine that is gone.
                        DCAppManagerWrapper.GetCurrentControlledIP(ref stPreviousThroughHotKey);
                        bool bPHotKeyControl = ConnectionManager.GetPreviousHotKeyControlState();
                        if (bPHotKeyControl
                            && stTemp.strSubPCIPAddr == stPreviousThroughHotKey.strCurrentControlledIPAddress)
                        {
                            // Clears the overlay window, drops the active sub PC target, puts the
                            // mouse at the centre of the main PC and resets the hot key flag.
                            // Together these fully undo hot key control.
                            SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy,
                                            AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                            DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", false,T_E_OS_TYPE.eNOOS);
                            SetMousePositonOnMainPCControl(T_E_SET_MOUSE_POSITION.eMousePositionCenter, true);
                            ConnectionManager.SetPreviousHotKeyControlState(false);
                        }

                        //stop file transfer
                        
                        string strTestIP = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                        // m_DictonaryFileTransferInfo maps one peer IP to another. An entry keyed
                        // by the sub PC with this PC's own IP as value is a transfer between the
                        // two machines.
                        string strFileKey = "";

                        foreach (string strKey in m_DictonaryFileTransferInfo.Keys)
                        {
                            string strKeyValue = m_DictonaryFileTransferInfo[strKey];
                            if (strKey == stTemp.strSubPCIPAddr
                                    && strKeyValue == strTestIP)
                            {
                                strFileKey = strKey;

                                // The in-progress flag is read before the cancel call so that the
                                // balloon shows only when a copy was running at the time of the
                                // drop. A flag of 1 means running.
                                int nOldVal = m_nFileTransferInPtogress;

                                CancelMainPCFileTransfer();
                                // Show failed message only if file copy is in progress
                                if (nOldVal == 1)
                                {
                                    string strStatus = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                                    ShowBalloonMessage(strStatus, "Dual Controller", 1000);
                                    break;
                                }
                            }
                        }
                        // Removal happens after the loop because changing a dictionary while
                        // enumerating its Keys throws.
                        if ("" != strFileKey)
                        {
                            m_DictonaryFileTransferInfo.Remove(strFileKey);
                        }
                        //Important-- After sending cancel event, do not remove all connection and IP and file transfer info other wise file transfer event's data transfer thread may not be terminate gracefully
                        strFileKey = "";
                        foreach (string strKey in m_DictonaryFileTransferInfo.Keys)
                        {
                            if (strKey == stTemp.strSubPCIPAddr)
                            {
                                strFileKey = strKey;
                                break;
                            }
                        }
                        if (strFileKey != "")
                        {
                            m_DictonaryFileTransferInfo.Remove(strFileKey);
                        }

                        strFileKey = "";
                        // Removes the entry whose value is the departed sub PC, which covers a
                        // transfer recorded from the other direction.
                        foreach (string strKey in m_DictonaryFileTransferInfo.Keys)
                        {
                            string strKeyValue = m_DictonaryFileTransferInfo[strKey];
                            if (strKeyValue == stTemp.strSubPCIPAddr)
                            {
                                strFileKey = strKey;
                                break;
                            }
                        }

                        if (strFileKey != "")
                        {
                            m_DictonaryFileTransferInfo.Remove(strFileKey);
                        }
                        // After the dictionary is cleaned, the transfer status is cleared and both
                        // transfer processes are closed. The TCP client for the sub PC is stopped
                        // as well.
                        UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                        m_objConnectionManager.CloseExistingFileTransferServerProcess();
                        m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                        m_objConnectionManager.StopNetworkConnectionTCPClientManager(stTemp.strSubPCIPAddr);
                        //Update device Status in history list as disconnected
                        UpdatedDiscoveredDeviceStatus(stTemp.strSubPCIPAddr, T_E_Sub_PC_Status.eSubPC_UnControlled);
                        //Update in PC configuration canvas
                        UpdateDimmedImageForSubPCBackground(stTemp.strSubPCIPAddr, true);
                        // Status value 2 is written into the canvas entry for this IP.
                        ModifyConnectionStatusValueInPCConfigurationList(stTemp.strSubPCIPAddr, 2);
                        //Remove neighbour entry
                        RemoveSubPCEntryFromDirectionDictionary(stTemp.strSubPCIPAddr);
                        RemoveIPFromTCPClientArray(stTemp.strSubPCIPAddr, 9, 0);
                        T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stFind = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                        stFind.Clear();
                        // The ucarrMacAddress field is compared against an IP string here, as
                        // elsewhere in this file where it carries the sub PC's IP. The matched
                        // entry is moved to the bottom of the history devices.
                        stFind = m_lstSubPCControls.Find(delegate(T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST x)
                        {
                            return x.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress.Equals(i_strExitedIP);
                        });

                        PlaceTheSubPCAtTheBottomOfHistoryDevices(stFind);
                        UpdateBackgroundImageForPCListBoxItems();
                        // Neighbours are recomputed after the entry is removed from the direction
                        // dictionary. The new details are sent to the sub PCs, and the connection
                        // lines are redrawn.
                        FindAndSaveNeighboursInPCConfigurationArea();
                        SendSubPCDetailstoSubPC();
                        UpdateConnectionLinesForPCInPCConfig();
                    }
                    // A device known only from discovery, not from history, is forgotten entirely:
                    // it is removed from the connection manager and from the discovery list.
                    if (false == IsPresentUnderHistoryList(i_strExitedIP))
                    {
                        m_objConnectionManager.RemoveDeviceInfo(i_strExitedIP);
                        RemoveDeviceFromDiscoveryList(i_strExitedIP);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the connected or disconnected icon image for the sub PC connection switch.
        /// </summary>
        private void UpdateConnectedDisconnectedStatusForSubPC(bool i_ConnectedStatus)
        {
            if (i_ConnectedStatus == true)
            {
                SubPC_Conn_OnOff_Image.Source = new BitmapImage(new Uri(@".\Resources\Images\img_main_connect_on.bmp", UriKind.Relative));
            }
            else
            {
                SubPC_Conn_OnOff_Image.Source = new BitmapImage(new Uri(@".\Resources\Images\img_main_connect_off.bmp", UriKind.Relative));
            }
           
        }
        public void UpdatePCConfigurationFileAndRefreshConnectionInfo(T_S_CONNECTED_DEVICE_CONFIGURATION i_stDeviceConfiguration)
        {
            bool bIsMacAddrDiff = false;
            string strOldMacAddr = "";
            int nIndex = -1;
            {//Updating PC Config list
                T_S_SUBPCCANVASPOSITION stTemp = new T_S_SUBPCCANVASPOSITION();
                stTemp.Clear();
                stTemp = m_lstPCConfigurationSubPCData.Find(delegate(T_S_SUBPCCANVASPOSITION x)
                {
                    return x.strSubPCUniqueAddr.Equals(i_stDeviceConfiguration.ucarrUniqueID);
                });
                // The previous IP is kept before any update, because the list box entry is found
                // by its old text.
                strOldMacAddr = stTemp.strSubPCIPAddr;
                if(null != stTemp.strSubPCIPAddr && stTemp.strSubPCIPAddr.Length > 0
                    && 0 != stTemp.strSubPCIPAddr.CompareTo(i_stDeviceConfiguration.ucarrMacAddress))
                {
                    // Each entry is taken out, changed and reinserted at the same index, so list
                    // order, and anything that relies on it, stays the same.
                    nIndex = m_lstPCConfigurationSubPCData.IndexOf(stTemp);
                    if(-1 < nIndex)
                    {
                        m_lstPCConfigurationSubPCData.RemoveAt(nIndex);
                        stTemp.strSubPCIPAddr = i_stDeviceConfiguration.ucarrMacAddress;
                        m_lstPCConfigurationSubPCData.Insert(nIndex, stTemp);
                        bIsMacAddrDiff = true;
                    }
                }
            }

            // Returning here skips every later update. If the canvas entry is missing or the IP
            // has not changed, nothing is touched.
            if (false == bIsMacAddrDiff)
            {
                return;
            }

            //Updating AllControlList
            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stTempList = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            stTempList.Clear();
            stTempList = m_lstAllControls.Find(delegate(T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST x)
            {
                return x.stSubPCInfoForList.stDeviceConfiguration.ucarrUniqueID.Equals(i_stDeviceConfiguration.ucarrUniqueID);
            });

            // When no entry matches, IndexOf gives -1 and this list is skipped without error.
            nIndex = m_lstAllControls.IndexOf(stTempList);
            if (-1 < nIndex)
            {
                m_lstAllControls.RemoveAt(nIndex);
                stTempList.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress = i_stDeviceConfiguration.ucarrMacAddress;
                m_lstAllControls.Insert(nIndex, stTempList);
            }

            //Updating SubPCControlList
            T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stTempSubPC = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            stTempSubPC.Clear();
            stTempSubPC = m_lstSubPCControls.Find(delegate(T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST x)
            {
                return x.stSubPCInfoForList.stDeviceConfiguration.ucarrUniqueID.Equals(i_stDeviceConfiguration.ucarrUniqueID);
            });

            nIndex = m_lstSubPCControls.IndexOf(stTempSubPC);
            if (-1 < nIndex)
            {
                m_lstSubPCControls.RemoveAt(nIndex);
                stTempSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress = i_stDeviceConfiguration.ucarrMacAddress;
                m_lstSubPCControls.Insert(nIndex, stTempSubPC);
            }

            // The connection manager keeps its own connection and auto-start lists. It is given
            // the full configuration so that those lists follow the new IP as well.
            m_objConnectionManager.ModifyAndUpdateSubPCConnectionList(i_stDeviceConfiguration);
            m_objConnectionManager.ModifyAndUpdateAutoStartListForNewIP(i_stDeviceConfiguration);

            //Updating in history list

            T_S_PCMOBILE_HISTORY stSubPCHistory = new T_S_PCMOBILE_HISTORY();
            stSubPCHistory.Clear();

            // The history list is matched by unique ID, like the other lists, and only its IP
            // field is rewritten.
            stSubPCHistory = m_lstSubPCHistoryData.Find(delegate(T_S_PCMOBILE_HISTORY x)
            {
                return (x.strSubPCMobileUniqueID).Equals(i_stDeviceConfiguration.ucarrUniqueID);
            });
            

            nIndex = m_lstSubPCHistoryData.IndexOf(stSubPCHistory);
            if (-1 < nIndex)
            {
                m_lstSubPCHistoryData.RemoveAt(nIndex);
                stSubPCHistory.strSubPCMobileIPAddress = i_stDeviceConfiguration.ucarrMacAddress;
                m_lstSubPCHistoryData.Insert(nIndex, stSubPCHistory);
            }

            //updating discovery list
            UpdateModifiedIPOnPCListBox(strOldMacAddr, i_stDeviceConfiguration.ucarrMacAddress);
        }
        /// <summary>
        /// Replaces the shown IP text of the first list box item whose IP equals the old one, then
        /// stops. Each item is a StackPanel: child 0 is a type label and child 1 is the IP text.
        /// </summary>
        private void UpdateModifiedIPOnPCListBox(string i_strOldIP, string i_strNewIP)
        {
            for (int i = 0; i < PCListBox.Items.Count; ++i)
            {
                StackPanel pnlPCListItems = PCListBox.Items.GetItemAt(i) as StackPanel;

                TextBlock dtDeviceTypeInfo = pnlPCListItems.Children[0] as TextBlock;

                String strDeviceType = dtDeviceTypeInfo.Text;
                // Items whose first text is the History, Discovered or No Device label are section
                // headers, not devices, so their second child is not read as an IP.
                if (strDeviceType != Dual_Controller_2._0.Properties.Resources.History && strDeviceType != Dual_Controller_2._0.Properties.Resources.Discovered &&
                    strDeviceType != Dual_Controller_2._0.Properties.Resources.NoDevice)
                {
                    TextBlock txtItemText = pnlPCListItems.Children[1] as TextBlock;
                    string strDeviceIP = txtItemText.Text;
                    if (strDeviceIP.CompareTo(i_strOldIP) == 0)
                    {
                        txtItemText.Text = i_strNewIP;
                        return;
                    }
                }
            }
        }
        #region "Connection Receive handling"
        /// <summary>
        /// Window message handler for connection messages from the network layer. lParam gives the
        /// source and wParam points to its payload. The mutex is taken first and released on every
        /// exit path, including early returns. Any new return must release it too, or later
        /// messages block. The return value is always 0.
        /// </summary>
        public long OnReceiveSubAndMasterPCConnectionRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
            m_NetworkCriticalSection.WaitOne();
            long retVal = 0;
            string strLogMsg = "";
            // Without a network connection the message is dropped, and the mutex is released
            // before returning.
            if (false == DCNetworkcardInfo.IsConnectedToNW())
            {
                m_NetworkCriticalSection.ReleaseMutex();
                return 0;
            }
            bool bIsObjectInited = m_objConnectionManager.IsAppManagerInitialized();
            if(true == bIsObjectInited)
            {
                // The source decides how wParam is read: an ANSI string for multicast, a Unicode
                // string for the sub PC TCP server, and a device configuration structure for TCP.
                T_E_RECEIVE_IP_ADDRESS_SOURCE eIPSource = (T_E_RECEIVE_IP_ADDRESS_SOURCE)(int)lParam;   
                switch (eIPSource)
                {
                    case T_E_RECEIVE_IP_ADDRESS_SOURCE.eSourceIsMulticast:
                        {
                            // Multicast announcements from a main PC matter only when this PC acts
                            // as a sub PC, in client or multicast server mode.
                            if ((UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode == T_E_CONNECTION_MODE.eClientMode) ||
                                (UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode == T_E_CONNECTION_MODE.eMultiCastServer))
                            {
                                string strReceived = Marshal.PtrToStringAnsi(wParam);
                                String[] strTarr = strReceived.Split(':');
                                if (strTarr.Count() < 2)
                                {
                                    break;
                                }
                                strReceived = strTarr[0];
                                char[] charr = strTarr[1].ToCharArray();
                                if (charr.Count() == 0)
                                {
                                    m_NetworkCriticalSection.ReleaseMutex();
                                    return 0;
                                }
                                // Only a flag starting with '0' is acted on. Other flag values
                                // fall through with no action.
                                if (charr[0].CompareTo('0') == 0)
                                {
                                    strLogMsg = string.Format("****OnReceiveSubAndMasterPCConnectionRegistredMessage() - Sub PC[{0}] received Master IP Address [{1}]",
                                    UIStatusManager.m_stDCCurrentModeInformation.IPAddress,
                                    strReceived);
                                    Logger.Tracer_Log(strLogMsg);
                                    T_E_KM_ERROR eMasterIPError = m_objConnectionManager.NotifyMasterIPAddressReceived(strReceived);
                                    if (T_E_KM_ERROR.eKMERROR_SUBPC_ALREADY_CONNECTED == eMasterIPError)
                                    {
                                        //i.e Already those IPs exists in current controlling device buffer usually that will empty while starting and stopping of sub pc
                                        //Still those IPs might be exists because of control stop not came properly
                                        strLogMsg = string.Format("OnReceiveSubAndMasterPCConnectionRegistredMessage() - Sub PC[{0}] received Master IP Address [{1}] " +
                                        "which is already exists",
                                        UIStatusManager.m_stDCCurrentModeInformation.IPAddress, strReceived);
                                        Logger.Tracer_Log(strLogMsg);
                                        break;
                                    }
                                    else if (eMasterIPError == T_E_KM_ERROR.eKMERROR_NONE)
                                    {
                                        UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode = T_E_CONNECTION_MODE.eClientMode;
                                        strLogMsg = string.Format("OnReceiveSubAndMasterPCConnectionRegistredMessage() - Sub PC[{0}] added Master IP Address [{1}]",
                                        UIStatusManager.m_stDCCurrentModeInformation.IPAddress, strReceived);
                                        Logger.Tracer_Log(strLogMsg);
                                    }
                                }
                            }
                        }
                        break;
                    case T_E_RECEIVE_IP_ADDRESS_SOURCE.eSourceIsSubPCTCPServer:
                        {
                            if ((T_E_CONNECTION_MODE.eClientMode == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode) ||
                                (T_E_CONNECTION_MODE.eMultiCastServer == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode))
                            {
                                // In this case the payload is the main PC's IP as a Unicode
                                // string, reported by the sub PC's TCP server.
                                string strReceived = Marshal.PtrToStringUni(wParam);
                                int strLen = strReceived.Length;
                                T_E_KM_ERROR eTCPClientProcess = m_objConnectionManager.NotifyMasterIPAddressReceived(strReceived);
                                if (eTCPClientProcess == T_E_KM_ERROR.eKMERROR_NONE)
                                {
                                    UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode = T_E_CONNECTION_MODE.eClientMode;
                                }
                                if (false == bIsObjectInited)
                                {
                                    break;
                                }

                                // Once the main PC's connection is accepted, the direct TCP
                                // connection record for it is removed through the connection
                                // manager, which may modify strReceived.
                                m_objConnectionManager.RemoveTCPDirectConnnectionOnConnectionAcceptedForSubPC(ref strReceived);
                            }
                        }
                        break;
                    case T_E_RECEIVE_IP_ADDRESS_SOURCE.eSourceIsTCP:
                        {
                            string strDeviceName = "";
                            //Sub PC in controller mode
                            if ((T_E_CONNECTION_MODE.eServerMode == UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode))
                            {
                                //if main pc with sub pc option checked only we process the request
                                if (MainPCSubPC_OnOff_ChkBtn.IsChecked == true)
                                {
                                    T_S_CONNECTED_DEVICE_CONFIGURATION stDeviceConfiguration = new T_S_CONNECTED_DEVICE_CONFIGURATION();
                                    stDeviceConfiguration.Clear();
                                    // The same buffer is read through two structure layouts. The
                                    // second layout is used only to decode its Test bytes as
                                    // UTF-16 host name text. Embedded NUL characters are stripped
                                    // before the name is stored.
                                    stDeviceConfiguration = (T_S_CONNECTED_DEVICE_CONFIGURATION)Marshal.PtrToStructure(wParam, typeof(T_S_CONNECTED_DEVICE_CONFIGURATION));
                                    T_S_CONNECTED_DEVICE_CONFIGURATION1 stDeviceConfiguration1 = new T_S_CONNECTED_DEVICE_CONFIGURATION1();
                                    stDeviceConfiguration1.Clear();
                                    stDeviceConfiguration1 = (T_S_CONNECTED_DEVICE_CONFIGURATION1)Marshal.PtrToStructure(wParam, typeof(T_S_CONNECTED_DEVICE_CONFIGURATION1));
                                    string strHost = System.Text.Encoding.Unicode.GetString(stDeviceConfiguration1.Test);
                                    string sanitizedUnsafeContent = System.Text.RegularExpressions.Regex.Replace(strHost, "\0", string.Empty);
                                    strDeviceName = sanitizedUnsafeContent;
                                    stDeviceConfiguration.ucarrHostName = strDeviceName;
                                    // The IP is refreshed before the lookups below, so stTemp and
                                    // the connection logic see the sub PC's current address rather
                                    // than a stale one.
                                    UpdatePCConfigurationFileAndRefreshConnectionInfo(stDeviceConfiguration);

                                    bool bIsPresnt = m_lstPCConfigurationSubPCData.Exists(delegate(T_S_SUBPCCANVASPOSITION x)
                                    {
                                        return x.strSubPCUniqueAddr.Equals(stDeviceConfiguration.ucarrUniqueID);
                                    });

                                    T_S_SUBPCCANVASPOSITION stTemp = new T_S_SUBPCCANVASPOSITION();
                                    stTemp.Clear();
                                    stTemp = m_lstPCConfigurationSubPCData.Find(delegate(T_S_SUBPCCANVASPOSITION x)
                                    {
                                        return x.strSubPCUniqueAddr.Equals(stDeviceConfiguration.ucarrUniqueID);
                                    });

                                    // AddNewClient's result selects the branch. "Exists, connect"
                                    // may start control. "Already exists" is only logged. Any
                                    // other result lists the device as discovered.
                                    T_E_KM_ERROR eTcpServerProcess = m_objConnectionManager.AddNewClient(ref stDeviceConfiguration, false);

                                    if (T_E_KM_ERROR.eKMERROR_SUB_PC_ADDRESS_EXIST_CONNECT == eTcpServerProcess)
                                    {
                                        T_S_DUALCONTROL_SUBPC_CONNECTION stSubPCInfo = new T_S_DUALCONTROL_SUBPC_CONNECTION();
                                        stSubPCInfo.Clear();

                                        // Auto-connection needs all of these: the sub PC is on the
                                        // canvas, its toggle is on, it is not already Green, and
                                        // it has a stored IP.
                                        if (bIsPresnt == true)
                                        {
                                            if (stTemp.bToggleButtonStatus == true)
                                            {
                                                if ((int)T_CONNECTION_STATUS_VALUE.Green != stTemp.bIsState)
                                                {
                                                    if (!String.IsNullOrEmpty(stTemp.strSubPCIPAddr))
                                                    {
                                                        // when connected to other mac ip but available in dual control app, it should add to discovery list
                                                        AddDeviceToDiscoveredList(strDeviceName, stDeviceConfiguration.ucarrMacAddress, stDeviceConfiguration.ucarrUniqueID,false);
                                                        // The connection record is built from the canvas
                                                        // entry, marked as connected with its apply and
                                                        // connection flags set to 1 and its count set to 0.
                                                        stSubPCInfo.bApplyBtnStatus = 1;
                                                        stSubPCInfo.bConnStatus = 1;
                                                        stSubPCInfo.bIsState = T_E_SUBPC_STATE.eCONNECTEDSTATE;
                                                        stSubPCInfo.iCount = 0;
                                                        stSubPCInfo.strIPAddress = stTemp.strSubPCIPAddr;
                                                        stSubPCInfo.strSubPCDomainName = stTemp.strSubPCName;
                                                        stSubPCInfo.strSubPCUniqueID = stTemp.strSubPCUniqueAddr;
                                                        stSubPCInfo.eOSType = (T_E_OS_TYPE)stTemp.eSubPCOSType;

                                                        // Only when the auto-connect list is empty does the
                                                        // first sub PC start control at once. Later ones are
                                                        // queued without a start, and an IP already in the
                                                        // queue is not added twice.
                                                        if (m_lstSubPCAutoConnList.Count == 0)
                                                        {
                                                            strLogMsg = string.Format(">>>>>>>>>> Adding to auto start list IP ==== {0}, and starting connection ", stSubPCInfo.strIPAddress);
                                                            Logger.Tracer_Log(strLogMsg);
                                                            m_lstSubPCAutoConnList.Add(stSubPCInfo);
                                                            OnStartControlSubPC(stSubPCInfo);
                                                        }
                                                        else
                                                        {
                                                            bool bIsIPPresnt = m_lstSubPCAutoConnList.Exists(delegate(T_S_DUALCONTROL_SUBPC_CONNECTION x)
                                                            {
                                                                return x.strIPAddress.Equals(stSubPCInfo.strIPAddress);
                                                            });

                                                            if (false == bIsIPPresnt)
                                                            {
                                                                strLogMsg = string.Format(">>>>>>>>>>NOT PRESENT Adding to auto start list IP ==== {0}", stSubPCInfo.strIPAddress);
                                                                Logger.Tracer_Log(strLogMsg);
                                                                m_lstSubPCAutoConnList.Add(stSubPCInfo);
                                                            }
                                                            else
                                                            {
                                                                strLogMsg = string.Format(">>>>>>>>>>ALREADY PRESENT Adding to auto start list IP ==== {0}", stSubPCInfo.strIPAddress);
                                                                Logger.Tracer_Log(strLogMsg);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (T_E_KM_ERROR.eKMERROR_SUB_PC_ADDRESS_ALREADY_EXIST == eTcpServerProcess)
                                    {
                                        Logger.Tracer_Log("TCP request got from mobile, which is already exists");
                                    }
                                    else
                                    {
                                        // Requests with any other result are shown in the
                                        // discovered list under the decoded host name.
                                        AddDeviceToDiscoveredList(strDeviceName ,stDeviceConfiguration.ucarrMacAddress, stDeviceConfiguration.ucarrUniqueID,false);
                                    }
                                }
                            } // Sub PC in controller mode

                        }
                        break;
                    default:
                        break;
                }
            }
            // This single release covers every path that reaches the end of the switch, including
            // each break.
            m_NetworkCriticalSection.ReleaseMutex();
            return (retVal);
        }
        #endregion
    }
}
