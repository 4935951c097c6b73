// Stand-in for the binding to the native Dual Control stack (the engine that hooks the keyboard
// and mouse and talks to the sub PCs), which is native code of the product and can't be had. It
// commands no machine: it keeps the state that the calls set (the stack's start, the open TCP
// links, the PC that has the keyboard and mouse) and answers from it.
using System;
using System.Collections.Generic;
using Dual_Controller.Error;
using DualDual_Controller.Common;

namespace Dual_Controller.DCStackAPI
{
    public static class DCAppManagerWrapper
    {
        private static readonly object m_objLock = new object();

        private static bool m_bAppManagerInitialized;

        private static readonly List<string> m_lstTCPClients = new List<string>();

        private static string m_strActiveSubPCIPAddress = "";

        /// <summary>
        /// The last message sent to each address.
        /// </summary>
        private static readonly Dictionary<string, object> m_dictLastDataSent = new Dictionary<string, object>();

        public static DualControlError.T_E_KM_ERROR InitializeAppManager(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strSourceIPAddress)
        {
            if (string.IsNullOrEmpty(strSourceIPAddress))
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SOURCE_IP_ADDRESS_IS_NULL;
            }
            CloseAllTCPClients();
            m_bAppManagerInitialized = true;
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public static void UnInitializeAppManager()
        {
            m_bAppManagerInitialized = false;
            CloseAllTCPClients();
        }

        public static DualControlError.T_E_KM_ERROR StartTCPServer(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strSourceIPAddress)
        {
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public static DualControlError.T_E_KM_ERROR StartMulticastServer(DualControllerCommon.T_S_CONNECTION_CONFIGURATION stConfig, string strSourceIPAddress)
        {
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public static void StopMulticastServer()
        {
        }

        public static void BroadcastMasterIPAddress()
        {
        }

        /// <summary>
        /// Opens a TCP link to the PC at the address; an address that already has one is reported
        /// as already connected.
        /// </summary>
        public static DualControlError.T_E_KM_ERROR StartTCPClient(string strIPAddress)
        {
            if (string.IsNullOrEmpty(strIPAddress))
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_SUB_PC_ADDRESS_NOT_VALID;
            }
            lock (m_objLock)
            {
                if (m_lstTCPClients.Contains(strIPAddress))
                {
                    return DualControlError.T_E_KM_ERROR.eKMERROR_SUBPC_ALREADY_CONNECTED;
                }
                m_lstTCPClients.Add(strIPAddress);
            }
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public static void RemoveSubPCIPFromTCPClientArray(string strIPAddress, Int32 nConnStatus, Int32 nForced)
        {
            lock (m_objLock)
            {
                m_lstTCPClients.Remove(strIPAddress);
                if (m_strActiveSubPCIPAddress == strIPAddress)
                {
                    m_strActiveSubPCIPAddress = "";
                }
            }
        }

        public static List<string> GetTCPClients()
        {
            lock (m_objLock)
            {
                return new List<string>(m_lstTCPClients);
            }
        }

        public static void CloseAllTCPClients()
        {
            lock (m_objLock)
            {
                m_lstTCPClients.Clear();
                m_strActiveSubPCIPAddress = "";
            }
        }

        /// <summary>
        /// Hands the keyboard and mouse to the sub PC at the address, or back to this PC when
        /// bIsMainPC is set or the address is empty.
        /// </summary>
        public static void SetActiveSubPCIPAddressToControl(string strIPAddress, bool bIsMainPC, DualControllerCommon.T_E_OS_TYPE eOSType)
        {
            m_strActiveSubPCIPAddress = (bIsMainPC || strIPAddress == null) ? "" : strIPAddress;
        }

        public static void GetCurrentControlledIP(ref DualControllerCommon.T_S_CURRENT_CONTROLLED_IP_INFO stControlledIP)
        {
            stControlledIP.strCurrentControlledIPAddress = m_strActiveSubPCIPAddress;
        }

        /// <summary>
        /// A message to a connected PC: refused before the stack starts and when no TCP link to
        /// that PC is open.
        /// </summary>
        public static DualControlError.T_E_KM_ERROR SendDataToPC(string strIPAddress, object objData)
        {
            if (!m_bAppManagerInitialized)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_APPL_KMSDK_INIT_FAILED;
            }
            lock (m_objLock)
            {
                if (!m_lstTCPClients.Contains(strIPAddress))
                {
                    return DualControlError.T_E_KM_ERROR.eKMERROR_NW_SERVER_DOWN;
                }
                m_dictLastDataSent[strIPAddress] = objData;
            }
            return DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;
        }

        public static void SendDataToMobile(char cCommandType, int nCount, char[] MsgData, UInt32 unLength)
        {
        }

        public static void SetMouseMoveCommand(int nX, int nY)
        {
        }

        public static void InstallHookingAgain()
        {
        }

        public static void SendMessageToFileTransferServerForDragDrop()
        {
        }

        public static void InitializeFileManager(DualControllerCommon.T_E_FILE_MODE eFileMode, string strSourceIPAddress)
        {
        }

        public static void CloseFileTransferProcess()
        {
        }

        public static void SetFileEncryptionFlag(bool bEncrypt)
        {
        }
    }
}
