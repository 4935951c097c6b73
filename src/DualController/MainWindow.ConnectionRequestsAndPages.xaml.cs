/*
 * Handles the Windows registered messages that carry main PC connection requests, TCP
 * connection-state changes and mouse moves, and updates the connection pages. The
 * connection-request handler copies a request structure from lParam into the shared field pStatus
 * and runs a PIN handshake in three stages. A validate-PIN request either sends a new key for PIN
 * entry or approves at once with a stored key. A PIN-verification request is approved or rejected,
 * and a cancel request ends the handshake. UIStatusManager.m_bIsAuthenticationInProgress and
 * pSubPCInfo mark the handshake in flight; the validate stage sets them and the approve, reject,
 * busy and cancel paths clear them. Connection-state messages branch on the connection mode:
 * server mode cleans up a lost sub PC, while client and multicast modes hand a lost main PC to
 * HandleMasterPCDisconnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Ports;
using Microsoft.Win32;

using System.Xml.XPath;
using Dual_Controller_2._0.UIConstants;
using UIConstants = Dual_Controller_2._0.UIConstants;
using Dual_Controller_2._0.PopUpWindow;
using Dual_Controller.DCModeInfoManager;
using Dual_Controller.ConnecManager;
using Dual_Controller.DCStackAPI;
using Dual_Controller.DCNetworkCardInfo;
using DualDual_Controller.Common;
using System.Windows.Threading;
using Dual_Controller.EdgeHandler;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handles the connection-request message. lParam must point to an unmanaged
        /// T_S_MASTER_PC_CONNECTION_REQUEST_ACK, and every path returns 0, so the result tells the
        /// sender nothing about the outcome. Replies go back through
        /// SendAckMessageOnMasterPCRequest, and the cancel and early-exit paths send none.
        /// </summary>
        public long OnReceiveMultipleMasterConnectionRequestRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
            // The message is dropped before lParam is read, so pStatus keeps whatever the previous
            // request or disconnect left in it.
            if(m_bIsPCEnteredIntoDPM)
                return 0;

            // pStatus is a field that the client-mode disconnect paths below also clear, so this
            // handler and those paths share one request record.
            pStatus.Clear();

            // PtrToStructure builds a managed value from the memory at lParam; a layout mismatch
            // with the sender gives wrong field values rather than an error here.
            pStatus = (DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK)Marshal.PtrToStructure(lParam, typeof(DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK));

            int eConnStatus = (int)wParam;

            // bRes gates all three request-status branches below. With the app manager not
            // initialized, only the host-name and in-progress checks run, and a request from a new
            // host passes through without any reply.
            bool bRes = m_objConnectionManager.IsAppManagerInitialized();

            // iSavedKeyPair is filled by IsKeyExists with the key pair stored for the requester's
            // unique ID. strKey is filled by GenerateOTP. bTrappedCase marks a request from the
            // host whose handshake is already in progress.
            int iSavedKeyPair = 0;
            string strKey = "";
            bool bIsMainPCKeyExists = false;
            bool bIsNeedToHandleMainPCRequest = false;
            bool bTrappedCase = false;

            // When GetSubPCOnOffStatus returns false, every request is dropped with no ack,
            // whatever its stage.
            bool bIsNWCardInterfaceChangedSettingEnabled = false;
            //subpc disconnect exception fix
            bIsNWCardInterfaceChangedSettingEnabled = GetSubPCOnOffStatus();
            if(bIsNWCardInterfaceChangedSettingEnabled == false)
            {
                // The requester gets no reply here, unlike the REJECTED reply sent below to a
                // second host during a handshake.
                return 0;

            }
            //COMMENT: This code is written to handle the D3.0.x connecting to D2.0.x
            if(pStatus.stDeviceConfiguration.ucarrHostName.Length > 0)
            {
                ///Parameter should get from UIConstants.UIStatusManager.pSubPCInfo
                if(UIConstants.UIStatusManager.m_bIsAuthenticationInProgress && (UIConstants.UIStatusManager.pSubPCInfo.stDeviceConfiguration.ucarrHostName.CompareTo(pStatus.stDeviceConfiguration.ucarrHostName) == 0))
                {
                    // A request from the host that owns the handshake in progress falls through to
                    // the stage branches, so that host can go on to PIN verification or cancel.
                    // Host names are compared with string.CompareTo, where 0 means equal.
                    bTrappedCase = true;
                    
                }
                else if(UIConstants.UIStatusManager.m_bIsAuthenticationInProgress && (bTrappedCase == false))
                {

                    // A different host that arrives while a handshake is in progress is rejected
                    // at once. pSubPCInfo and the in-progress flag are left alone, so the first
                    // host's handshake continues.
                    m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                            ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_REJECTED);

                    return 0;
                }
                // This is the first stage. The in-progress flag and pSubPCInfo are set before any
                // decision, so from now on a request from another host is rejected by the check
                // above until this handshake ends.
                if (bRes && pStatus.eConnRequestStatus == DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_REQUEST_VALIDATE_PIN)
                {

                    //Start -> For Keeping track of the subpc request
                    UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = true;

                    // pSubPCInfo stays set through the new-PIN path and is cleared only when the
                    // approve, reject, busy or cancel path ends the handshake.
                    UIConstants.UIStatusManager.pSubPCInfo = pStatus;//This  subpc config will be saved in
                                                                     // overall config once the authentication is sucessful 
                    //End -> For Keeping track of the subpc request

                    

                    bIsNeedToHandleMainPCRequest = IsNeedToHandleMainPCRequest(pStatus);

                    // IsNeedToHandleMainPCRequest returns false when a previous main PC is
                    // recorded under a different MAC, or under none; the else branch then answers
                    // BUSY.
                    if (bIsNeedToHandleMainPCRequest == true)
                    {

                        bool bRetVal = false;

                        // IsKeyExists looks up the requester's unique ID and writes the stored key
                        // pair into iSavedKeyPair.
                        bRetVal = m_objConnectionManager.IsKeyExists(pStatus.stDeviceConfiguration.ucarrUniqueID, ref iSavedKeyPair);

                        // A new key is generated in three cases: no key is stored for the unique
                        // ID, the stored pair differs from the request's iKeyPair, or the
                        // request's iKeyPair is 0. For example, stored 0 and requested 0 pass the
                        // first two tests but still get a new key in the third.
                        if (bRetVal == false)
                        {
                            m_objConnectionManager.GenerateOTP(ref strKey);
                        }

                        else if (iSavedKeyPair != pStatus.stDeviceConfiguration.iKeyPair)
                        {
                            m_objConnectionManager.GenerateOTP(ref strKey);
                        }

                        else if (pStatus.stDeviceConfiguration.iKeyPair == 0)
                        {
                            m_objConnectionManager.GenerateOTP(ref strKey);
                        }

                        else
                        {
                            // Only a stored, non-zero key pair equal to the requested one reaches
                            // this path, which skips PIN entry.
                            bIsMainPCKeyExists = true;//Can Reject the new Master Controller Loopback Entry Request
                        }

                        if (bIsMainPCKeyExists == false)
                        {

                            // The generated key is recorded against the unique ID, so that
                            // IsKeyMatches in the verification stage can compare the PIN the main
                            // PC sends back.
                            m_objConnectionManager.UpdateCurrentAuthenticationKey(pStatus.stDeviceConfiguration.ucarrUniqueID, strKey);

                            // strKey is parsed as decimal, so a key of "0123" becomes 123. A
                            // non-numeric or out-of-range strKey throws FormatException or
                            // OverflowException here, before any ack is sent and with the
                            // in-progress flag already set.
                            int iKey2 = Convert.ToInt32(strKey);
                            // bKeyExists = 1 together with the new iKeyPair and the
                            // NEW_PIN_AUTHENTICATION status is what the ack below sends back to
                            // the requester.
                            pStatus.stDeviceConfiguration.bKeyExists = 1;//Enter into PIN
                            pStatus.stDeviceConfiguration.iKeyPair = iKey2;

                            pStatus.eConnRequestStatus = DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_NEW_PIN_AUTHENTICATION;


                            m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                                ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_NEW_PIN_AUTHENTICATION);

                            // The ack is sent before the dialog opens. ShowDialog runs a nested
                            // message loop, so later registered messages, such as the PIN
                            // verification, can be handled while this call is still on the stack.
                            ShowShadowWindow();

                            PopUpWindow popup = new PopUpWindow(this, 3, true, strKey);
                            popup.Owner = Application.Current.MainWindow;
                            popup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            popup.ShowDialog();
                        }
                        else//Need to Handle The New Master PC to sub PC Connect with Old Key Info
                        {
                            // The stored-key path approves without a PIN. The master is recorded
                            // as the controlling PC and the UI is marked connected before the
                            // APPROVED ack goes out, then the handshake state is reset.
                            m_objConnectionManager.ClearCurrentKeyInfo();

                            m_objConnectionManager.UpdateCurrentConntrolledMasterInfo(ref pStatus, true);

                            UpdateConnectedDisconnectedStatusForSubPC(true);

                            pStatus.eConnRequestStatus = DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_PIN_APPROVED;

                            CloseAuthenticationOTPPopUp(0);

                            m_bIsAuthenticationPopupShown = false;

                            m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                                ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_PIN_APPROVED);

                            //Start -> For Keeping track of the subpc request
                            UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = false;

                            UIConstants.UIStatusManager.pSubPCInfo.Clear();
                            //End -> For Keeping track of the subpc request

                        }

                    }

                    else//IP -> Failed to send Accept, Pin request now for it
                    {

                        // The busy path closes the popup, answers BUSY and resets the handshake
                        // state, so the next request from any host starts fresh.
                        CloseAuthenticationOTPPopUp(3);

                        m_bIsAuthenticationPopupShown = false;

                        m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                            ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_BUSY);

                        //Start -> For Keeping track of the subpc request

                        UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = false;

                        UIConstants.UIStatusManager.pSubPCInfo.Clear();
                        //End -> For Keeping track of the subpc request

                    }

                }

                else if (bRes && pStatus.eConnRequestStatus == DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_PIN_VERIFICATION)
                {


                    // IsKeyMatches compares the key recorded for the unique ID in the validate
                    // stage with the iKeyPair the main PC returned.
                    if (m_objConnectionManager.IsKeyMatches(ref pStatus.stDeviceConfiguration.ucarrUniqueID, pStatus.stDeviceConfiguration.iKeyPair) == true)
                    {

                        //Start -> For Keeping track of the subpc request
                        UIConstants.UIStatusManager.pSubPCInfo = pStatus;
                        //End -> For Keeping track of the subpc request

                        m_objConnectionManager.UpdateCurrentConntrolledMasterInfo(ref pStatus, true);

                        UpdateConnectedDisconnectedStatusForSubPC(true);

                        // SaveKeyInformation runs before ClearCurrentKeyInfo, so the saving
                        // happens while the current key information is still set. The key is also
                        // what lets a later validate-PIN request from this unique ID take the
                        // stored-key path.
                        m_objConnectionManager.SaveKeyInformation();

                        m_objConnectionManager.ClearCurrentKeyInfo();

                        pStatus.eConnRequestStatus = DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_PIN_APPROVED;

                        CloseAuthenticationOTPPopUp(0);

                        m_bIsAuthenticationPopupShown = false;

                        m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                               ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_PIN_APPROVED);

                        //Start -> For Keeping track of the subpc request
                        UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = false;

                        UIConstants.UIStatusManager.pSubPCInfo.Clear();
                        //End -> For Keeping track of the subpc request

                    }

                    else
                    {
                        // A wrong PIN ends the handshake. The pending key is cleared, REJECTED is
                        // sent, the in-progress state is reset and the controlled sub PC state is
                        // set to false, so the main PC must start again from the validate stage.
                        m_objConnectionManager.ClearCurrentKeyInfo();

                        CloseAuthenticationOTPPopUp(0);

                        m_bIsAuthenticationPopupShown = false;

                        m_objConnectionManager.SendAckMessageOnMasterPCRequest(
                              ref pStatus, DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_REJECTED);

                        //Start -> For Keeping track of the subpc request
                        UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = false;

                        UIConstants.UIStatusManager.pSubPCInfo.Clear();
                        //End -> For Keeping track of the subpc request

                        m_objConnectionManager.SetCurrentControlledSubPCState(false);

                    }
                }

                else if (bRes && pStatus.eConnRequestStatus == DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_CANCEL)
                {

                    // Cancel sends no ack. It closes the popup, drops the pending key and resets
                    // the handshake, so the next host's request is no longer rejected as busy.
                    CloseAuthenticationOTPPopUp(0);

                    m_bIsAuthenticationPopupShown = false;
                    m_objConnectionManager.ClearCurrentKeyInfo();

                    //Start -> For Keeping track of the subpc request
                    UIConstants.UIStatusManager.m_bIsAuthenticationInProgress = false;
                    UIConstants.UIStatusManager.pSubPCInfo.Clear();
                    //End -> For Keeping track of the subpc request

                    m_objConnectionManager.SetCurrentControlledSubPCState(false);

                }

            }//! if (pStatus.stDeviceConfiguration.ucarrHostName.Length > 0)

            return 0;
        }

        /// <summary>
        /// Returns true when no previous main PC connection is recorded, or when the recorded
        /// master's MAC string equals the requester's. It returns false when the app manager is not
        /// initialized, the host name is empty, the MACs differ, or the recorded MAC is null or
        /// empty.
        /// </summary>
        private bool IsNeedToHandleMainPCRequest(DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK pStatus)
        {
            bool bIsMainPCRequestValid = m_objConnectionManager.IsAppManagerInitialized();

            if (bIsMainPCRequestValid == false || pStatus.stDeviceConfiguration.ucarrHostName.Length == 0)
            {
                return false;
            }

            bool bIsPreviousMasterExists = m_objConnectionManager.IfPreviousMasterPCConnectionExist();

            if (bIsPreviousMasterExists == false)
            {
                return true;
            }



            else
            {
                DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMasterInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();

                // The null check comes before CompareTo, because calling CompareTo on a null
                // string throws. A null MAC in the request compares as unequal (CompareTo(null)
                // returns 1), so the result is false.
                if (stMasterInfo.stDeviceConfiguration.ucarrMacAddress != null && stMasterInfo.stDeviceConfiguration.ucarrMacAddress.Length > 0)
                {
                    if (stMasterInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(pStatus.stDeviceConfiguration.ucarrMacAddress) != 0)
                    {
                        return false;
                    }

                    else
                    {
                        return true;
                    }

                }
            }

            // Reached only when a previous master exists but its recorded MAC is null or empty.
            return false;


        }

        /// <summary>
        /// Here wParam is the pointer to the state structure and lParam carries the state code, the
        /// reverse of the connection-request message. The code overwrites eConnectionState in the
        /// copied structure, and the method returns 0.
        /// </summary>
        public long OnReceiveMultipleMasterTCPConnectionStatusRegistredMessage(IntPtr wParam, IntPtr lParam)
        {

            npsLogger.Logger.Tracer_Log("[OnReceiveMultipleMasterTCPConnectionStatusRegistredMessage] Start");

            DualDual_Controller.Common.DualControllerCommon.T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO stInfo = new DualDual_Controller.Common.DualControllerCommon.T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO();
            stInfo.Clear();

            stInfo = (DualDual_Controller.Common.DualControllerCommon.T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO)Marshal.PtrToStructure(wParam, typeof(DualDual_Controller.Common.DualControllerCommon.T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO));

            int rc1 = (int)lParam;
            // Any eConnectionState value in the unmanaged structure is discarded; the client-mode
            // branch tests only this lParam value, for 0, 3 and 4.
            stInfo.eConnectionState = rc1;

            HandleMultipleMainPCConnectionStateInfo(stInfo);

            npsLogger.Logger.Tracer_Log("[OnReceiveMultipleMasterTCPConnectionStatusRegistredMessage] End");

            return 0;
        }

        /// <summary>
        /// Dispatches a connection-state report by the current connection mode. In server mode a
        /// matching sub PC in m_lstSubPCControls is torn down: control, file transfers, network
        /// connection, list status, canvas and saved layout. In client or multicast mode the report
        /// is matched against the controlling main PC. Nothing happens when ucarrIPAddress is
        /// empty.
        /// </summary>
        private void HandleMultipleMainPCConnectionStateInfo(DualDual_Controller.Common.DualControllerCommon.T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO i_stConnectionStatus)
        {
            String strLogMsg;

            // ucarrIPAddress must be non-null, since its Length is read here before the emptiness
            // check; the log records that length, not the address.
            strLogMsg = String.Format("[HandleMultipleMainPCConnectionStateInfo -> 1] Start for IP ==== {0}", i_stConnectionStatus.ucarrIPAddress.Length);
            npsLogger.Logger.Tracer_Log(strLogMsg);

            bool bRes = false;

            bRes = m_objConnectionManager.IsAppManagerInitialized();


            /// This field will be non-zero when any PC is connected/disconnected into the DC group.
            if (i_stConnectionStatus.ucarrIPAddress.Length > 0)
            {
                #region Handling Server Mode
                // Server mode: the report concerns a sub PC connected to this PC. Every step in
                // this branch also requires the app manager to be initialized.
                if (DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eServerMode == UIConstants.UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode)
                {
                    npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 2] Connection mode is eServerMode");

                    /// Any disconnection reports for this sub PC, related to current running mode.
                    if (bRes)
                    {
                        DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stSubPC = new DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                        stSubPC.Clear();

                        // The history entry is found by comparing each entry's ucarrMacAddress
                        // with the reported ucarrIPAddress. Find returns default(T) when nothing
                        // matches, and the null-MAC check below treats that as not found.
                        stSubPC = m_lstSubPCControls.Find(x => x.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress.Equals(i_stConnectionStatus.ucarrIPAddress));

                        /// if Sub PC is present under history list
                        if (stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress != null)
                        {
                            // The control state is restored only when the hotkey control flag is
                            // set and the controlled address string equals this sub PC's address;
                            // string == compares values.
                            DualDual_Controller.Common.DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO stCurrentControlledIP = new DualDual_Controller.Common.DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO();
                            stCurrentControlledIP.strCurrentControlledIPAddress = "";

                            ///
                            /// If turned off subpc is Controlled by the mainpc
                            /// then it means that we are controlling it and need to
                            /// set controlling states to false and execute initial states on MainPC.
                            /// Precondition.
                            /// 1. Main PC Should connect to more than one sub PC.
                            /// 2. MainPC should control the sub PC.
                            /// 3. Before Controlling the SubPC, Hotkey should be pressed to enable the control.
                            /// 4. Before controlling the subPC, Mouse should be hovered on the icon of the device and double clicked.
                            /// 
                            Dual_Controller.DCStackAPI.DCAppManagerWrapper.GetCurrentControlledIP(ref stCurrentControlledIP);
                            ///
                            /// Fetch Previous Control Status so as to know whether the PC was controlled by main PC or not.
                            /// This status is set on HotKey Press event on main PC.
                            ///
                            bool bPreviousssControlState = Dual_Controller.ConnecManager.ConnectionManager.GetPreviousHotKeyControlState();
                            ///
                            /// IP matching is performed to check whether to restore normal state of main PC 
                            /// when a sub PC is switched offed.
                            ///
                            if (true == bPreviousssControlState &&
                                stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress == stCurrentControlledIP.strCurrentControlledIPAddress)
                            {
                                // Ends control of the lost sub PC. The opacity window is turned
                                // off over the AutoEdgeHandler area, the active sub PC is cleared
                                // with an empty address and eNOOS, and the mouse is centred. The
                                // hotkey flag is reset so a later report does not repeat this.
                                SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);
                                DCAppManagerWrapper.SetActiveSubPCIPAddressToControl("", false, DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE.eNOOS);
                                // Adjust mouse position to center in order to retain control.
                                SetMousePositonOnMainPCControl(DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION.eMousePositionCenter, true);
                                ConnectionManager.SetPreviousHotKeyControlState(false);
                            }
                            ///
                            /// Cancel, Reset, Close TransferInfo for the turned off sub pc as it is in the history list
                            ///
                            strLogMsg = String.Format("[JDOE] [HandleMultipleMainPCConnectionStateInfo] Turned off Sub PC is = {0}", stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            // m_DictonaryFileTransferInfo is cleaned in three passes. Keys are
                            // removed only after each foreach ends, because changing a Dictionary
                            // while enumerating it throws InvalidOperationException.
                            npsLogger.Logger.Tracer_Log(strLogMsg);

                            string strCurrentIPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                            string getMappingKey = "";
                            foreach (string cKey in m_DictonaryFileTransferInfo.Keys)
                            {
                                string pValue = m_DictonaryFileTransferInfo[cKey];
                                if (cKey == stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress &&
                                    pValue == strCurrentIPAddress)
                                {
                                    //Canceling File transfer where Main PC is File Sender and Sub PC is File Receiver.
                                    getMappingKey = cKey;
                                    // The transfer status is read before CancelMainPCFileTransfer,
                                    // so the failure balloon depends on whether a transfer was
                                    // running when the sub PC was lost.
                                    int nCurrentStatus = m_nFileTransferInPtogress;
                                    CancelMainPCFileTransfer();

                                    /// Evaluate the respective balloon notification.
                                    if (nCurrentStatus == 1)
                                    {
                                        string strInfo = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                                        ShowBalloonMessage(strInfo, "Dual Controller", 1000);
                                        break;
                                    }
                                }
                            }
                            // The first pass covers an entry keyed by this sub PC whose value is
                            // this PC's current IP. Because dictionary keys are unique, at most
                            // one key can match.
                            if (getMappingKey != "")
                            {
                                m_DictonaryFileTransferInfo.Remove(getMappingKey);
                            }
                            //Canceling File Transfer where Turned OFF Sub PC is File Sender and Main PC is File Receiver.
                            getMappingKey = "";
                            // The second pass removes the entry keyed by this sub PC whatever its
                            // value, which catches the case where the first pass's value test
                            // failed.
                            foreach (string cKey in m_DictonaryFileTransferInfo.Keys)
                            {
                                if (cKey == stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress)
                                {
                                    getMappingKey = cKey;
                                    break;
                                }
                            }
                            if (getMappingKey != "")
                            {
                                m_DictonaryFileTransferInfo.Remove(getMappingKey);
                            }
                            getMappingKey = "";
                            // The third pass removes an entry whose value is this sub PC's
                            // address. Because of the break it removes at most one such entry per
                            // report; for example, with two values equal to the address, the one
                            // enumerated first is removed.
                            foreach (string cKey in m_DictonaryFileTransferInfo.Keys)
                            {
                                string pValue = m_DictonaryFileTransferInfo[cKey];
                                if (pValue == stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress)
                                {
                                    getMappingKey = cKey;
                                    break;
                                }
                            }
                            if (getMappingKey != "")
                            {
                                m_DictonaryFileTransferInfo.Remove(getMappingKey);
                            }
                            // The transfer flag is cleared and both the server and client transfer
                            // processes are closed, even when no dictionary entry matched.
                            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                            m_objConnectionManager.CloseExistingFileTransferServerProcess();
                            m_objConnectionManager.CloseExitsingFileTransferClientProcess();

                            strLogMsg = String.Format("[JDOE] [HandleMultipleMainPCConnectionStateInfo] Calling Stop connection for IP = {0}", stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            npsLogger.Logger.Tracer_Log(strLogMsg);
                            // Stops the TCP client for this sub PC's address before the list,
                            // canvas and configuration updates below.
                            m_objConnectionManager.StopNetworkConnectionTCPClientManager(stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            ///
                            /// Update the status of the subpc to offline.
                            /// 
                            UpdatedDiscoveredDeviceStatus(stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress,
                                DualDual_Controller.Common.DualControllerCommon.T_E_Sub_PC_Status.eSubPC_UnControlled);
                            /// Change the state of the bg image to dimmed items.
                            UpdateDimmedImageForSubPCBackground(stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, true);
                            /// Update connectionStatus in PCConfigurationList so that latest IP is maintained.
                            ModifyConnectionStatusValueInPCConfigurationList(
                                                stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress,
                                                (int)T_CONNECTION_STATUS_VALUE.Red);


                            /// Remove the subpc entry from Dictionary to free up the left over canvas area.
                            RemoveSubPCEntryFromDirectionDictionary(stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            RemoveIPFromTCPClientArray(stSubPC.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, 9, 0);

                            ///
                            /// Relocate the disconnected sub pc to the right for just representation.
                            ///
                            PlaceTheSubPCAtTheBottomOfHistoryDevices(stSubPC);

                            ///
                            /// Update Background image not representing off state.
                            /// 
                            UpdateBackgroundImageForPCListBoxItems();

                            ///
                            /// Find new neighbour for a PC configuration area.
                            /// When sub pc is switched off and Second Sub pc is present then
                            /// it is not updating the bsdDeviceName in configuration window.
                            ///
                            FindAndSaveNeighboursInPCConfigurationArea();

                            // Neighbours are recomputed first, so the details sent to the sub PC
                            // and the connection lines use the layout without the removed device;
                            // the configuration save comes last and stores that final layout.
                            SendSubPCDetailstoSubPC();
                            UpdateConnectionLinesForPCInPCConfig();

                            ///
                            /// Save Lastly updated map data to files.
                            /// 
                            SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
                        }

                        /// Disconnect reporting for actively turning off the network card by user.
                        if (false == IsPresentUnderHistoryList(i_stConnectionStatus.ucarrIPAddress))
                        {

                            // Runs independently of the history-list block above, for any reported
                            // address that IsPresentUnderHistoryList does not find. It closes the
                            // popup, removes the device info and removes the address from the
                            // discovery list.
                            RemoveIPFromTCPClientArray(i_stConnectionStatus.ucarrIPAddress, 9, 0);

                            /// Clean Up any data regarding to the disconnected sub pc.
                            CloseAuthenticationOTPPopUp(0);
                            m_objConnectionManager.RemoveDeviceInfo(i_stConnectionStatus.ucarrIPAddress);
                            RemoveDeviceFromDiscoveryList(i_stConnectionStatus.ucarrIPAddress);
                        }
                        npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 3] Cleaned up Sub PC code for Main PC");
                    }
                }
                #endregion Handling Server Mode
                #region Handling Client & Multicast Server Mode
                else if (DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eClientMode == UIConstants.UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode ||
                         DualDual_Controller.Common.DualControllerCommon.T_E_CONNECTION_MODE.eMultiCastServer == UIConstants.UIStatusManager.m_stDCCurrentModeInformation.eConnectionMode)
                {
                    // Client or multicast mode: this PC is on the sub PC side, and the report
                    // concerns a main PC. Only states 0, 3 and 4 are acted on; other values only
                    // reach the closing log line.
                    npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 4] eConnectionMode is eClientMode or eMultiCastServer");
                    // Handling Disconnection Here
                    if (bRes == true && i_stConnectionStatus.eConnectionState == 0)
                    {
                        npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 5] eConnectionState is 0");

                        // For state 0, when this PC is controlled by the reporting main PC,
                        // transfers are cancelled and the master is force-removed; for any other
                        // main PC, RemoveMasterPC alone is called.
                        if (m_objConnectionManager.IsControlledbyMainPC())
                        {
                            npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 6] IsControlledbyMainPC is true");

                            DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK pInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();

                            if (pInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(i_stConnectionStatus.ucarrIPAddress) == 0)
                            {
                                npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 7] Sub PC is same as the IP whose requested to disconnect is received ");
                                // The transfer status is read before CancelSubPCPCFileTransfer, so
                                // the balloon shows only when a transfer was running.
                                int getfiletransferInfo = m_nFileTransferInPtogress;
                                CancelSubPCPCFileTransfer();
                                if (getfiletransferInfo == 1)
                                {
                                    string strInfo = Dual_Controller_2._0.Properties.Resources.NotificationFTFailed;
                                    ShowBalloonMessage(strInfo, "Dual Controller", 1000);
                                }


                                // With ForceRemove and a non-empty address,
                                // HandleMasterPCDisconnection itself calls RemoveMasterPC and
                                // marks the sub PC disconnected. pStatus is then cleared so the
                                // shared request record no longer holds this master.
                                HandleMasterPCDisconnection(DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove, i_stConnectionStatus.ucarrIPAddress);
                                m_objConnectionManager.UpdateControlledStateInfo(false);
                                pStatus.Clear();
                            }
                            else
                            {
                                npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 8] RemoveMasterPC called");
                                m_objConnectionManager.RemoveMasterPC(i_stConnectionStatus.ucarrIPAddress);
                            }

                        }
                        else
                        {
                            npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 9] RemoveMasterPC called");
                            m_objConnectionManager.RemoveMasterPC(i_stConnectionStatus.ucarrIPAddress);
                        }
                    }
                    // Handling MDM OFF
                    else if (bRes == true && 3 == i_stConnectionStatus.eConnectionState)
                    {
                        npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 10] eConnectionState is 3");

                        if (m_objConnectionManager.IsControlledbyMainPC())
                        {
                            npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 11] IsControlledbyMainPC is true");
                            DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK pInfo = m_objConnectionManager.GetCurrentControllerdMasterPCInfo();

                            if (pInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(i_stConnectionStatus.ucarrIPAddress) == 0)
                            {
                                npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 12] Sub PC is same as the IP whose requested to disconnect is received ");
                                // State 3 differs from state 0: no transfer is cancelled, and
                                // nothing happens unless the reported address is the controlling
                                // master.
                                HandleMasterPCDisconnection(DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove, i_stConnectionStatus.ucarrIPAddress);
                                m_objConnectionManager.UpdateControlledStateInfo(false);
                                pStatus.Clear();
                            }
                        }
                    }
                    // Disconnection Fix for Network card disconnect on Non-PC Sysem After abrubt exti.
                    else if (bRes == true && 4 == i_stConnectionStatus.eConnectionState)
                    {
                        npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 13] eConnectionState is 4");

                        /// Handles any disconnection request, if the main PC not reports about the same.
                        /// 
                        if (true == bAbruptMainPCClosed)
                        {
                            npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 14] bAbruptMainPCClosed is true");
                            if (g_CurrentAbruptlyClosedMasterPCInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(i_stConnectionStatus.ucarrIPAddress) == 0)
                            {
                                npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 15] Sub PC is same as the IP whose requested to disconnect is received ");
                                HandleMasterPCDisconnection(DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove, i_stConnectionStatus.ucarrIPAddress);
                                pStatus.Clear();
                                bAbruptMainPCClosed = false;
                                g_CurrentAbruptlyClosedMasterPCInfo.Clear();
                            }
                        }
                    }
                }
                #endregion Handling Client & Multicast Server Mode
            }
            npsLogger.Logger.Tracer_Log("[HandleMultipleMainPCConnectionStateInfo -> 16] End");
        }

        /// <summary>
        /// Handling Connection Failure
        /// </summary>
        public long OnReceiveSubPCToMasterPCNetworkConnectionStatus(IntPtr wParam, IntPtr lParam)
        {
            // Nothing here assigns a failure value, so the handler returns 0 for every status.
            long lRetVal = 0;// 0L means connected , 1L means failed

            DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS eConnected = (DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS)(int)wParam;
            string szIP = Marshal.PtrToStringAnsi(lParam);

            HandleMasterPCDisconnection(eConnected, szIP);

            return lRetVal;
        }

        /// <summary>
        /// This API handles various disconnection return values.
        /// </summary>
        private void HandleMasterPCDisconnection(DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS i_eState, String i_strIPAddress)
        {
            // Records the status with the connection manager whenever the app manager is
            // initialized, including statuses the switch below does not handle. Failed and
            // force-remove statuses also take cleanup steps, and only while initialized.
            npsLogger.Logger.Tracer_Log("[HandleMasterPCDisconnection -> 1] Start");

            bool bRes = m_objConnectionManager.IsAppManagerInitialized();
            if (bRes == true)
            {
                m_objConnectionManager.SetSubPCMasterNetworkConnectionStatus(i_eState);
            }

            switch (i_eState)
            {
                case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionFailed:
                    {
                        if (bRes == true)
                        {
                            npsLogger.Logger.Tracer_Log("[HandleMasterPCDisconnection -> 2] eConnectionFailed");

                            // g_bFileTransferStatus and the mode information's FileTransferStatus
                            // are both cleared, so neither flag reports a transfer after the
                            // connection fails.
                            g_bFileTransferStatus = false;
                            Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                            m_objConnectionManager.StopTCPClientOnFailedMasterConnect();
                            m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                        }
                    }
                    break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_SUBPC_MASTER_PC_CONNECT_STATUS.eConnectionForceRemove:
                    {
                        // Force-remove requires a non-empty address. The master is removed, file
                        // transfer is stopped and the sub PC connection status is updated to
                        // disconnected.
                        if (i_strIPAddress.Length > 0)
                        {
                            if (bRes == true)
                            {
                                npsLogger.Logger.Tracer_Log("[HandleMasterPCDisconnection -> 3] eConnectionForceRemove");

                                Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
                                m_objConnectionManager.RemoveMasterPC(i_strIPAddress);

                                g_bFileTransferStatus = false;
                                m_objConnectionManager.CloseExitsingFileTransferClientProcess();

                                UpdateConnectedDisconnectedStatusForSubPC(false);
                            }
                        }
                    }
                    break;
            }
            npsLogger.Logger.Tracer_Log("[HandleMasterPCDisconnection -> 1] End");
        }

        /// <summary>
        /// wParam and lParam carry the x and y coordinates. Moves are dropped while an icon drag
        /// holds the left button and while the app manager is not initialized; the result is always
        /// 0.
        /// </summary>
        public long OnRecieveMouseMoveRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            long lRetVal = 0;
            if (m_bIsLeftButtonDown) /// Set to return to avoid sending mouse data while dragging icons.
                return lRetVal;

            bool bRes = false;
            bRes = m_objConnectionManager.IsAppManagerInitialized();

            if (bRes == true)
            {
                int x = (int)wParam;
                int y = (int)lParam;

                m_objConnectionManager.UpdateMousePoints(x, y);
            }

            return lRetVal;
        }



        /// <summary>
        /// The current mode is copied into ePreviousMode before being written to file, so
        /// UpdateMainPCLocationInMainPCConnectionPage, which switches on ePreviousMode, sees the
        /// mode just saved. The client transfer process is closed only when the static
        /// initialization flag is set.
        /// </summary>
        public void SaveCurrentModeInfoInFile()
        {
            UIConstants.UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode = UIConstants.UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode;
            m_objModeInfo.SetModeSelectionParameterValueInFile((int)UIConstants.UIStatusManager.m_stDCCurrentModeInformation.eCurrentMode);

            if (Dual_Controller.ConnecManager.ConnectionManager.g_bIsAppManagerInitialized == true)
            {
                m_objConnectionManager.CloseExitsingFileTransferClientProcess();
                Dual_Controller_2._0.UIConstants.UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
            }
        }

        public void UpdateMainPCDetailsInConnectionPage()
        {
        }

        /// <summary>
        /// Shows this PC's current IP when a network connection is reported, and "N/A" otherwise.
        /// </summary>
        public void UpdateSubPCDetailsInSubPCConnectionPage()
        {
            if (true == Dual_Controller.DCNetworkCardInfo.DCNetworkcardInfo.IsConnectedToNW())
            {
                SubPCPage_IPAddressText.Text = m_objDCNetworkCardInfo.GetCurrentIPAddress();
            }
            else
            {
                SubPCPage_IPAddressText.Text = "N/A";
            }
        }


        /// To update with the main pc connection heading message.
        public void UpdateMainPCConnectionHeadingText(string i_strHeadingMsg)
        {
            MainPCConn_Headinglabel.Content = i_strHeadingMsg;
        }

        public void UpdatePCToMobileTitleText(string i_strTitleMsg)
        {
            DCTitleText.Text = i_strTitleMsg;
        }

        public void UpdateSubPCConnectionHeadingText(String i_strHeadingMsg)
        {
            SubPcConnPage_Headinglabel.Content = i_strHeadingMsg;
        }

        /// <summary>
        /// Hiding only collapses the grid, which removes it from layout, and leaves IsEnabled as it
        /// was. Showing makes it visible and sets IsEnabled to true.
        /// </summary>
        public void UpdateMainPCConnectionPage(bool i_bEnableMainPCPage)
        {
            //We have used the visibility property to hide the Main page items ,but even when the page is hided the cursor movement out of page gives the error
            if (i_bEnableMainPCPage == false)
            {
                Grid_MainPCConnectionContent.Visibility = Visibility.Collapsed;
            }
            else
            {
                Grid_MainPCConnectionContent.Visibility = Visibility.Visible;

                Grid_MainPCConnectionContent.IsEnabled = i_bEnableMainPCPage;
            }

        }


        /// <summary>
        /// Chooses the location update by the previous mode. Home and no-page modes update only
        /// when the PC-to-PC main PC box is checked (IsChecked is bool?, so null counts as
        /// unchecked); sub PC mode and unlisted modes do nothing.
        /// </summary>
        private void UpdateMainPCLocationInMainPCConnectionPage(int i_nMainPCLoc)
        {
            switch (UIConstants.UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode)
            {
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eModeHomePage:
                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eModeNoPage:

                    if (true == Chk_PCtoPC_MainPC.IsChecked)
                    {
                        UpdateMainPCLocationImageAndTextForPCMode(i_nMainPCLoc);
                    }
                    break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode:

                    UpdateMainPCLocationImageAndTextForPCMode(i_nMainPCLoc);
                    break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode:

                    UpdateMobileLocationImageAndTextForMobileMode(i_nMainPCLoc);
                    break;

                case DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eSubPCMode:
                    break;

                default:
                    break;
            }
        }
        private void UpdateMainPCLocationImageAndTextForPCMode(int i_nMPCLocation)
        {
        }
    }//! end of class 
}
