/*
 * Keeps an in-memory exception list of master PC addresses and guards additions, removals and
 * scans of it with a Mutex. Add and remove first ask IsMasterPCExistInExceptionList, which goes
 * through FindMasterPCInExceptionList, so Add never stores the same address twice. The lookup
 * takes and releases the lock itself, and the add or remove then takes it again for its own
 * change. InitializeConnectionStatusManager empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dual_Controller.Error;
using DualDual_Controller.Common;


namespace Dual_Controller.ConnecStatusManager
{
    class ConnectionStatusManager
    {
        /// <summary>
        /// Each entry stores the address string in its ucarrMacAddress field, and matching is done
        /// on that field alone.
        /// </summary>
        List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_INFO> g_MasterPCExceptionList = (new List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_INFO> ());

        //extra local variable list for c++ equivalent implementation
        Mutex m_ExceptionCriticalSection = (new Mutex ());

        internal void InitializeConnectionStatusManager()
        {
            g_MasterPCExceptionList.Clear();
        }

        /// <summary>
        /// Adds connected  master PC to Exception list
        /// </summary>
        /// <param name="i_ptrIPAddress">IP Address of Master PC to add</param>
        internal DualControlError.T_E_KM_ERROR AddMasterPCInToExceptionList(string i_ptrIPAddress)
        {
            DualControlError.T_E_KM_ERROR eKMError = DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;

            // A null or empty address returns the already-exists code rather than success, so
            // callers see it as not added.
            if (i_ptrIPAddress == null || i_ptrIPAddress.Length == 0)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_MASTER_PC_ALREADY_EXIST_IN_LIST;
            }

            bool bMasterPCFound = IsMasterPCExistInExceptionList(i_ptrIPAddress);

            if (bMasterPCFound == true)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_MASTER_PC_ALREADY_EXIST_IN_LIST;
            }

            m_ExceptionCriticalSection.WaitOne();
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_INFO masterPC;
            // The variable is declared without new, so it is a struct value, and the list receives
            // its own copy.
            masterPC.ucarrMacAddress = i_ptrIPAddress;
            g_MasterPCExceptionList.Add(masterPC);
            m_ExceptionCriticalSection.ReleaseMutex();

            return eKMError;
        }

        /// <summary>
        /// Removes master PC from Exception List
        /// </summary>
        /// <param name="i_ptrIPAddress">IP address of master PC</param>
        internal DualControlError.T_E_KM_ERROR RemoveMasterPCFromExceptionList(string i_ptrIPAddress)
        {
            DualControlError.T_E_KM_ERROR eKMError = DualControlError.T_E_KM_ERROR.eKMERROR_SUCCESS;


            // An empty list returns the does-not-exist code at once, before any lock is taken.
            if (i_ptrIPAddress == null || i_ptrIPAddress.Length == 0 || (g_MasterPCExceptionList.Count) == 0)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_MASTER_PC_DOES_NOT_EXIST_IN_LIST;
            }

            bool bMasterPCFound = IsMasterPCExistInExceptionList(i_ptrIPAddress);

            if (bMasterPCFound == false)
            {
                return DualControlError.T_E_KM_ERROR.eKMERROR_MASTER_PC_DOES_NOT_EXIST_IN_LIST;
            }

            //find exact entry to be deleted from list
            m_ExceptionCriticalSection.WaitOne();
            for (Int32 nIndex = 0; nIndex < (g_MasterPCExceptionList.Count); nIndex++)
            {
                // CompareTo is culture-sensitive, and a result of 0 means the stored address
                // equals the given one. Only the first match is removed, which is enough because
                // Add never stores a duplicate.
                if (i_ptrIPAddress.CompareTo(g_MasterPCExceptionList.ElementAt(nIndex).ucarrMacAddress) == 0)
                {
                    g_MasterPCExceptionList.RemoveAt(nIndex);
                    break;
                }
            }
            m_ExceptionCriticalSection.ReleaseMutex();

            return eKMError;
        }

        /// <summary>
        /// Is Master PC existing in Exception List
        /// </summary>
        /// <param name="i_ptrSourceAddress">Master PC IP address.</param>
        internal bool IsMasterPCExistInExceptionList(string i_ptrSourceAddress)
        {
            //check for null conditions
            if (i_ptrSourceAddress == null || i_ptrSourceAddress.Length == 0)
            {
                return false;
            }

            bool bMasterPCStatus = FindMasterPCInExceptionList(i_ptrSourceAddress);

            return bMasterPCStatus;
        }

        /// <summary>
        /// Scans the list under the mutex and releases it on both exits. An empty list returns
        /// false without taking the lock.
        /// </summary>
        bool FindMasterPCInExceptionList(string i_strIPaddress)
        {
            if ((g_MasterPCExceptionList.Count) == 0)
            {
                return false;
            }
            m_ExceptionCriticalSection.WaitOne();

            for (Int32 nIndex = 0; nIndex < (g_MasterPCExceptionList.Count); nIndex++)
            {
                if (i_strIPaddress.CompareTo(g_MasterPCExceptionList.ElementAt(nIndex).ucarrMacAddress) == 0)
                {
                    m_ExceptionCriticalSection.ReleaseMutex();
                    return true;
                }
            }
            m_ExceptionCriticalSection.ReleaseMutex();
            return false;
        }



    }
}
