/*
 * Tests drive ConnectionManager through the same public calls the main window makes, then check
 * the results against DCAppManagerWrapper's static state: its open TCP links, the active address
 * and the last message sent to each address. Each test gets a new ConnectionManager whose
 * constructor starts it and then starts the stack in server mode; SendDataToPC refuses every
 * message until the stack's initialized flag is set. Private fields of the wrapper,
 * ConnectionManager and NetPinger are read by name through reflection, so renaming any of them
 * breaks these helpers at run time, not at build time. Key files are written under m_strFolder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Dual_Controller.ConnecManager;
using Dual_Controller.DCStackAPI;
using Dual_Controller.Error;
using Dual_Controller.Pinger;
using DualDual_Controller.Common;
using Xunit;
using static Dual_Controller.ConnecManager.InformationManager;
using KM = Dual_Controller.Error.DualControlError.T_E_KM_ERROR;

namespace DualController.Tests
{
    /// <summary>
    /// ConnectionManager as the main window drives it: started, then the stack started.
    /// </summary>
    public class ConnectionManagerTests : TestFolder
    {
        private const string SUBPC_IP = "10.0.0.21";

        private readonly ConnectionManager m_objConnectionManager = new ConnectionManager();

        public ConnectionManagerTests()
        {
            m_objConnectionManager.InitializeConnectionManager();
            DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig = new DualControllerCommon.T_S_CONNECTION_CONFIGURATION();
            stConfig.eConncetionMode = DualControllerCommon.T_E_CONNECTION_MODE.eServerMode;
            // The last argument is the source address; DCAppManagerWrapper.InitializeAppManager
            // refuses an empty one with eKMERROR_SOURCE_IP_ADDRESS_IS_NULL.
            m_objConnectionManager.InitializeDualControlStackForMasterSlaveMode(stConfig, "", "10.0.0.1");
        }

        [Fact]
        public void PinIssuedToAMainPCMatchesOnlyThatPCAndThatPin()
        {
            string strKey = "";
            m_objConnectionManager.GenerateOTP(ref strKey);
            // The anchored pattern requires exactly four digits, so a pin such as 0042 must keep
            // its leading zeros.
            Assert.Matches("^[0-9]{4}$", strKey);

            m_objConnectionManager.UpdateCurrentAuthenticationKey("MAINPC-ID", strKey);
            string strUniqueID = "MAINPC-ID";
            string strOtherID = "OTHER-ID";
            int nKey = int.Parse(strKey);
            Assert.True(m_objConnectionManager.IsKeyMatches(ref strUniqueID, nKey));
            // Adding one modulo 10000 always gives a different four-digit pin: 1234 becomes 1235,
            // and 9999 wraps to 0.
            Assert.False(m_objConnectionManager.IsKeyMatches(ref strUniqueID, (nKey + 1) % 10000));
            // The right pin under another unique ID must fail, so a pin is bound to the main PC it
            // was issued to.
            Assert.False(m_objConnectionManager.IsKeyMatches(ref strOtherID, nKey));

            m_objConnectionManager.ClearCurrentKeyInfo();
            // Once the pending key is cleared, even the pin that matched a moment ago is rejected.
            Assert.False(m_objConnectionManager.IsKeyMatches(ref strUniqueID, nKey));
        }

        [Fact]
        public void VerifiedPinIsKeptAsThePairingKeyUntilDeleted()
        {
            int nSavedKey = 0;
            Assert.False(m_objConnectionManager.IsKeyExists("MAINPC-ID", ref nSavedKey));

            m_objConnectionManager.UpdateCurrentAuthenticationKey("MAINPC-ID", "1234");
            m_objConnectionManager.SaveKeyInformation();
            // Saving a second key for the same ID must replace the first: the check below expects
            // 5678, not 1234.
            m_objConnectionManager.UpdateCurrentAuthenticationKey("MAINPC-ID", "5678");
            m_objConnectionManager.SaveKeyInformation();

            Assert.True(m_objConnectionManager.IsKeyExists("MAINPC-ID", ref nSavedKey));
            Assert.Equal(5678, nSavedKey);

            m_objConnectionManager.DeleteKey("MAINPC-ID", "5678");
            Assert.False(m_objConnectionManager.IsKeyExists("MAINPC-ID", ref nSavedKey));
        }

        [Fact]
        public void DamagedPairingLineIsSkippedAndTheOtherKeysKept()
        {
            m_objConnectionManager.UpdateCurrentAuthenticationKey("MAINPC-ID", "1234");
            m_objConnectionManager.SaveKeyInformation();
            m_objConnectionManager.UpdateCurrentAuthenticationKey("OTHER-ID", "5678");
            m_objConnectionManager.SaveKeyInformation();
            string strPath = Path.Combine(m_strFolder, "DualController", "AuthenticationInfo.txt");
            // Appends the first ten characters of the file's own text as an extra line, giving a
            // cut-off entry that reading must skip without losing the whole entries around it.
            File.AppendAllText(strPath, File.ReadAllText(strPath).Substring(0, 10) + "\r\n");

            int nSavedKey = 0;
            Assert.True(m_objConnectionManager.IsKeyExists("OTHER-ID", ref nSavedKey));
            // Deleting one key rewrites the list; OTHER-ID must survive both the damaged line and
            // the rewrite.
            m_objConnectionManager.DeleteKey("MAINPC-ID", "1234");
            Assert.False(m_objConnectionManager.IsKeyExists("MAINPC-ID", ref nSavedKey));
            Assert.True(m_objConnectionManager.IsKeyExists("OTHER-ID", ref nSavedKey));
            Assert.Equal(5678, nSavedKey);
        }

        [Fact]
        public void SubPCIsConnectedOnceCountedAndRemoved()
        {
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.StartNetworkConnectionTCPClientManager(SUBPC_IP, "SUBPC"));
            // The second start for the same address is refused because the wrapper's link list
            // already contains it.
            Assert.Equal(KM.eKMERROR_SUBPC_ALREADY_CONNECTED, m_objConnectionManager.StartNetworkConnectionTCPClientManager(SUBPC_IP, "SUBPC"));
            Assert.Equal(1, m_objConnectionManager.GetConnectedSubPCCount());

            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stLatest = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
            m_objConnectionManager.GetLatestControlledSubPCStatusInfo(ref stLatest);
            // The latest controlled sub PC carries its address in the ucarrMacAddress field.
            Assert.Equal(SUBPC_IP, stLatest.stDeviceConfiguration.ucarrMacAddress);

            // A rejected sub PC's link is closed straight through the stack.
            DCAppManagerWrapper.RemoveSubPCIPFromTCPClientArray(SUBPC_IP, 9, 0);
            // The count drops although ConnectionManager was never told, so it follows the stack's
            // link list.
            Assert.Equal(0, m_objConnectionManager.GetConnectedSubPCCount());
            Assert.False(m_objConnectionManager.IsSubPCConnected(SUBPC_IP));
        }

        [Fact]
        public void AnnouncedSubPCIsNewKnownToReconnectOrAnAlreadyListedMobile()
        {
            DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDevice = Device("SUBPC-ID", SUBPC_IP);
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.AddNewClient(ref stDevice, false));
            // Announcing the same device again with the flag clear is still accepted; only the
            // flagged call below is reported as already existing.
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.AddNewClient(ref stDevice, false));
            Assert.Equal(KM.eKMERROR_SUB_PC_ADDRESS_ALREADY_EXIST, m_objConnectionManager.AddNewClient(ref stDevice, true));

            DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION stLastConnected = new DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION();
            stLastConnected.Clear();
            stLastConnected.strIPAddress = "10.0.0.30";
            stLastConnected.strSubPCUniqueID = "LAST-ID";
            m_objConnectionManager.AddLastConnectedClientToList(stLastConnected);
            DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stLast = Device("LAST-ID", "10.0.0.31");
            Assert.Equal(KM.eKMERROR_SUB_PC_ADDRESS_EXIST_CONNECT, m_objConnectionManager.AddNewClient(ref stLast, false));
        }

        [Fact]
        public void ConnectionRequestCarriesTheSavedKeyOfAKnownSubPC()
        {
            string strUniqueID = "SUBPC-ID";
            // Stores pin 2468 for this ID before the device is announced and connected.
            m_objConnectionManager.SaveKeyInformation(ref strUniqueID, "2468");
            DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDevice = Device(strUniqueID, SUBPC_IP);
            m_objConnectionManager.AddNewClient(ref stDevice, false);

            m_objConnectionManager.StartNetworkConnectionTCPClientManager(SUBPC_IP, "SUBPC");
            // Starting the link sends the connection request; its saved-key flag must be 1 and it
            // must carry the stored 2468.
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stRequest = (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK)LastDataSentTo(SUBPC_IP);
            Assert.Equal(1, stRequest.stDeviceConfiguration.bKeyExists);
            Assert.Equal(2468, stRequest.stDeviceConfiguration.iKeyPair);
        }

        [Fact]
        public void PinGoesOnlyToAConnectedSubPC()
        {
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stSubPC = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
            stSubPC.Clear();
            stSubPC.stDeviceConfiguration.ucarrMacAddress = SUBPC_IP;
            // With no link open to the address, the wrapper's SendDataToPC answers
            // eKMERROR_NW_SERVER_DOWN.
            Assert.Equal(KM.eKMERROR_NW_SERVER_DOWN, m_objConnectionManager.SendAuthenticationKeyInfo(ref stSubPC));

            m_objConnectionManager.StartNetworkConnectionTCPClientManager(SUBPC_IP, "SUBPC");
            stSubPC.stDeviceConfiguration.iKeyPair = 4321;
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.SendAuthenticationKeyInfo(ref stSubPC));
            Assert.Equal(4321, ((DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK)LastDataSentTo(SUBPC_IP)).stDeviceConfiguration.iKeyPair);

            // Switching the main PC mode off must drop every sub PC link, after which the pin is
            // refused again.
            m_objConnectionManager.ProcessSubPCDisconnectRoutineOnMasterModeChange(DualControllerCommon.T_E_DISCONNECT_EVENT_TYPE.eDisconnect_ToggleOff);
            Assert.Equal(0, m_objConnectionManager.GetConnectedSubPCCount());
            Assert.Equal(KM.eKMERROR_NW_SERVER_DOWN, m_objConnectionManager.SendAuthenticationKeyInfo(ref stSubPC));
        }

        [Fact]
        public void KeyboardAndMouseGoToTheSubPCAndComeBack()
        {
            m_objConnectionManager.StartNetworkConnectionTCPClientManager(SUBPC_IP, "SUBPC");
            // Opening a link does not hand over the keyboard and mouse.
            Assert.False(m_objConnectionManager.IsControlwithMainPC());

            // The first hot key press hands control to the connected sub PC and marks the hot key
            // state; the second press takes it back and clears the state.
            m_objConnectionManager.SetActiveSubPCIPAddressUsingHotKey();
            Assert.Equal(SUBPC_IP, m_objConnectionManager.GetSubPCControlIPAddress());
            Assert.True(ConnectionManager.GetPreviousHotKeyControlState());
            m_objConnectionManager.SetActiveSubPCIPAddressUsingHotKey();
            Assert.False(m_objConnectionManager.IsControlwithMainPC());
            Assert.False(ConnectionManager.GetPreviousHotKeyControlState());

            // Moving across a screen edge with an address hands control over; an empty address
            // returns it to this PC and clears the hot key state.
            m_objConnectionManager.SetActiveSubPCUsingAutoEdge(SUBPC_IP, DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_10);
            Assert.True(m_objConnectionManager.IsControlwithMainPC());
            Assert.True(ConnectionManager.GetPreviousHotKeyControlState());
            m_objConnectionManager.SetActiveSubPCUsingAutoEdge("", DualControllerCommon.T_E_OS_TYPE.eNOOS);
            Assert.False(ConnectionManager.GetPreviousHotKeyControlState());

            m_objConnectionManager.SetActivePCIPAddress(SUBPC_IP, DualControllerCommon.T_E_OS_TYPE.eWINDOWS_OS_10, false);
            Assert.True(m_objConnectionManager.IsControlwithMainPC());
            // A rejected connection must undo the control set by the call above.
            m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);
            Assert.False(m_objConnectionManager.IsControlwithMainPC());
        }

        [Fact]
        public void EndOfATransferIsTheCompleteTypeTheCancelPasses()
        {
            // The cancel buttons pass 5; the completion branch of the transfer router must match.
            Assert.Equal(5, (int)T_E_FILETRANSFER_OPERATION.FILETRANSFER_STATUS);
            // Both enums must give 5 for the end of a transfer, or a cancel would be handled as
            // another type.
            Assert.Equal(5, (int)DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Completed);
        }

        [Fact]
        public void SubPCAskingWhereItsDropGoesSendsTheMessageTheMainPCAnswers()
        {
            // The two members share one value, so the sub PC's request for the drop target is the
            // message the main PC answers.
            Assert.Equal(DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDrop_PasteStart, DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eGET_DESTINATION_PC_IP_ADDRESS);
        }

        [Fact]
        public void SubPCKeepsTheMainPCThatControlsItUntilItIsRemoved()
        {
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.NotifyMasterIPAddressReceived("10.0.0.9"));
            // A second announcement from the same main PC address is reported as already
            // connected.
            Assert.Equal(KM.eKMERROR_SUBPC_ALREADY_CONNECTED, m_objConnectionManager.NotifyMasterIPAddressReceived("10.0.0.9"));

            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK stMainPC = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
            stMainPC.Clear();
            stMainPC.stDeviceConfiguration.ucarrMacAddress = "10.0.0.9";
            // Recording the main PC as the controller also adds its address to the pinger list
            // exactly once.
            m_objConnectionManager.UpdateCurrentConntrolledMasterInfo(ref stMainPC, true);
            Assert.True(m_objConnectionManager.IsControlledbyMainPC());
            Assert.True(m_objConnectionManager.IfPreviousMasterPCConnectionExist());
            Assert.Single(PingerList());

            m_objConnectionManager.RemoveMasterPC("10.0.0.9");
            Assert.False(m_objConnectionManager.IsControlledbyMainPC());
            Assert.False(m_objConnectionManager.IfPreviousMasterPCConnectionExist());
            Assert.Empty(PingerList());
            // After removal the same address is accepted as new again, so removal clears every
            // record of that main PC.
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.NotifyMasterIPAddressReceived("10.0.0.9"));
        }

        [Fact]
        public void SubPCTakenByAddressKeepsItsLinkToTheMainPC()
        {
            string strMainPC = "10.0.0.9";
            Assert.Equal(KM.eKMERROR_SUCCESS, m_objConnectionManager.NotifyMasterIPAddressReceived(strMainPC));
            m_objConnectionManager.RemoveTCPDirectConnnectionOnConnectionAcceptedForSubPC(ref strMainPC);
            // Removing direct links on acceptance must leave the link to the main PC open.
            Assert.Contains("10.0.0.9", DCAppManagerWrapper.GetTCPClients());
        }

        [Fact]
        public void AutoStartListKeepsOneEntryPerSubPCAndFollowsItsNewAddress()
        {
            m_objConnectionManager.SaveSubPCInfo(SUBPC_IP, 9, "SUBPC", "SUBPC-ID");
            // A second save of the same sub PC must not add a duplicate line.
            m_objConnectionManager.SaveSubPCInfo(SUBPC_IP, 9, "SUBPC", "SUBPC-ID");

            DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDevice = new DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION();
            stDevice.Clear();
            stDevice.ucarrUniqueID = "SUBPC-ID";
            stDevice.ucarrMacAddress = "10.0.0.22";
            m_objConnectionManager.ModifyAndUpdateAutoStartListForNewIP(stDevice);

            string strError = "";
            List<T_S_AUTOSTART_INFO> lstAutoStart = new List<T_S_AUTOSTART_INFO>();
            Assert.True(ConnectionManager.m_objInformationMananager.ReadAutoStartSubPCInfo(ref lstAutoStart, ref strError));
            T_S_AUTOSTART_INFO stInfo = Assert.Single(lstAutoStart);
            Assert.Equal("10.0.0.22", stInfo.subPCIPAddress);
            Assert.Equal("SUBPC", stInfo.strHostName);
            Assert.Equal(9, stInfo.OsType);
        }

        [Fact]
        public void PingerListTakesEachPCOnceAndDropsIt()
        {
            m_objConnectionManager.AddIPToPingerList(SUBPC_IP);
            m_objConnectionManager.AddIPToPingerList(SUBPC_IP);
            m_objConnectionManager.AddIPToPingerList("10.0.0.22");
            // Three adds with one repeated address leave two entries.
            Assert.Equal(2, ((ICollection)PingerList()).Count);

            m_objConnectionManager.RemoveParticularPCFromPingerList(SUBPC_IP);
            Assert.Single(PingerList());
            m_objConnectionManager.RemoveAllIPFromPingerList();
            Assert.Empty(PingerList());
        }

        [Fact]
        public void PingerThreadEndsOnceStoppedSoTheProcessCanExit()
        {
            m_objConnectionManager.StartPinger();
            Thread objThread = (Thread)PingerField("m_NetPingerThread");
            m_objConnectionManager.StopPinger();
            // Join waits up to ten seconds; true means the pinger's thread ended after StopPinger,
            // so it cannot keep the process alive.
            Assert.True(objThread.Join(10000));
        }

        [Fact]
        public void PingerStartedAgainBeforeItsThreadEndsKeepsRunning()
        {
            m_objConnectionManager.StartPinger();
            // The thread is captured before the restart, so the check below is on this same thread
            // object.
            Thread objThread = (Thread)PingerField("m_NetPingerThread");
            m_objConnectionManager.StopPinger();
            m_objConnectionManager.StartPinger();
            // Restarting before the thread ends must keep it running: joining for 4.5 seconds must
            // time out.
            Assert.False(objThread.Join(4500));
            m_objConnectionManager.StopPinger();
            Assert.True(objThread.Join(10000));
        }

        private static DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION Device(string strUniqueID, string strIPAddress)
        {
            DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION stDevice = new DualControllerCommon.T_S_CONNECTED_DEVICE_CONFIGURATION();
            stDevice.Clear();
            stDevice.ucarrUniqueID = strUniqueID;
            stDevice.ucarrMacAddress = strIPAddress;
            return stDevice;
        }

        private static object LastDataSentTo(string strIPAddress)
        {
            // The dictionary's non-generic indexer gives null for an address that was never sent
            // to, and the struct casts in the callers then throw.
            return ((IDictionary)typeof(DCAppManagerWrapper).GetField("m_dictLastDataSent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[strIPAddress];
        }

        private IEnumerable PingerList()
        {
            return (IEnumerable)PingerField("m_lstNetPingerList");
        }

        private object PingerField(string strName)
        {
            // Reads ConnectionManager's pinger, then the named private field of that pinger.
            object objPinger = typeof(ConnectionManager).GetField("m_objNetPinger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_objConnectionManager);
            return typeof(NetPinger).GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objPinger);
        }
    }
}
