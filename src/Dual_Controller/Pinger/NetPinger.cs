/*
 * Pings a list of IP addresses on a background thread and reports any that stop answering. Callers
 * add, remove or replace addresses under m_objMutexLock. Every 3 seconds the thread copies each
 * address out under that lock, then pings it outside the lock. An address that fails all three
 * tries is passed to NotifyNetworkConnectionStatusOfMainPC. Start and Stop coordinate with the
 * thread through m_nControlThread and m_bPingerRunningState.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;
using Dual_Controller;
using Dual_Controller.Win32APIPorting;
using Dual_Controller.WindowsMsg;
using npsLogger;
using System.Windows.Threading;
using Dual_Controller.ConnecManager;

namespace Dual_Controller.Pinger
{
    public class NetPinger
    {
        /***************************************************!
         * Data Members
         ***************************************************/
        public delegate void NotifyDelegate(string strMainPCIPAddress);
        /// <summary>
        /// Invoked on the pinger thread for each unreachable address, so the bound static
        /// ConnectionManager method also runs on that thread.
        /// </summary>
        public NotifyDelegate NotifyNetworkConnectionStatusOfMainPC = new NotifyDelegate(ConnectionManager.UpdateMainPCStatusNotInNetwork);
        public struct T_S_PINGER_INFO
        {
            public string           strIPAddress;
        }
        /// <summary>
        /// One Ping instance is reused for every send, and in this class only the pinger thread
        /// sends.
        /// </summary>
        private Ping                m_objInstPinger;  // Instance variable for Pinger
        private Thread              m_NetPingerThread; //private instance variable for the Pinger thread
        /// <summary>
        /// 0 means run; -1, set by Stop, makes the thread exit at its next check of this value.
        /// </summary>
        private int                 m_nControlThread; //variable to control the thread.
        private List<T_S_PINGER_INFO> m_lstNetPingerList = new List<T_S_PINGER_INFO>(); //List of IP's to ping
        private bool                m_bPingerRunningState;   //Bool variable to know the running state of Pinger thread.
        
        private Mutex                m_objMutexLock = new Mutex();
        /// <summary>
        /// Taken by the pinger thread on entry and released only when it exits. Mutex ownership is
        /// per thread, so a second pinger thread would block until the first one leaves.
        /// </summary>
        private Mutex                m_objMutexNWCheckLock = new Mutex();

        /*********************************************************!
         * Constructor
         *********************************************************/
        public NetPinger()
        {
            m_objInstPinger = new Ping();
            m_lstNetPingerList.Clear();
            m_bPingerRunningState = false;
            m_nControlThread = 0;
        }

        /**********************************************************!
         * Begin public class functions 
         *********************************************************/

        /******************************   UpdatePingerList   *****************************/
        public void UpdatePingerList(String strIPAddress)
        {
            T_S_PINGER_INFO stPingerInfo = new T_S_PINGER_INFO();
            stPingerInfo.strIPAddress = strIPAddress;
            // Duplicates are ignored; this lookup runs under the lock.
            m_objMutexLock.WaitOne();
            foreach (T_S_PINGER_INFO val in m_lstNetPingerList)
            {
                if (val.strIPAddress == strIPAddress)
                {
                    // Released on the early-return path too; a Mutex left owned here would block
                    // the pinger thread and every other caller.
                    m_objMutexLock.ReleaseMutex();
                    return;
                }
            }
            m_lstNetPingerList.Add(stPingerInfo);
            String strMessage = String.Format("IP Address Added to Pinger List ==== {0}", stPingerInfo.strIPAddress);
            npsLogger.Logger.Tracer_Log(strMessage);
            m_objMutexLock.ReleaseMutex();
        }

        /*****************************   RemoveAllPCIPFromPingerList    ******************************/
        public void RemoveAllPCIPFromPingerList()
        {
            m_objMutexLock.WaitOne();
            m_lstNetPingerList.Clear();
            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>> Removed All items from pinger list >>>>>>>>>>>>>>>>>>>");
            m_objMutexLock.ReleaseMutex();
        }

        /*****************************         RemoveExitedMainPCIPFromPingerList     ******************************/
        public void RemoveExitedMainPCIPFromPingerList(String i_strIPToRemove)
        {
            m_objMutexLock.WaitOne();

            // Stops at the first match, so only one entry with that address is removed per call.
            for (int index = 0; index < m_lstNetPingerList.Count; index++)
            {
                if (i_strIPToRemove.CompareTo(m_lstNetPingerList.ElementAt(index).strIPAddress) == 0)
                {
                    m_lstNetPingerList.RemoveAt(index);
                    String strMessage = String.Format("Removed Exited Main PC IP address ==== {0}", i_strIPToRemove);
                    npsLogger.Logger.Tracer_Log(strMessage);
                    break;
                }
            }
            
            m_objMutexLock.ReleaseMutex();
        }

        /*****************************           CheckNetworkStatus       ******************************/
        bool CheckNetworkStatus(string strIPAddress)
        {
            // Sends three pings whatever the results; a success resets nFailCount. The result is
            // false only when all three fail or Send throws PingException. Example: fail, success,
            // fail leaves the count at 1, so the result is true.
            int nRetryCount = 0;
            int nFailCount = 0;
            bool bRet = false;
            try
            {
                for (nRetryCount = 0; nRetryCount < 3; nRetryCount++)
                {
                    // Send blocks until a reply or its default timeout, so an unreachable address
                    // holds the thread for up to three timeouts.
                    PingReply objReplay = m_objInstPinger.Send(strIPAddress);
                    if (objReplay.Status == IPStatus.Success)
                    {
                        nFailCount = 0;
                        bRet = true; 
                    }
                    else
                    {
                        nFailCount++;
                        bRet = false;
                        String strMessage = String.Format("Pinged Failed ==== {0} time", nFailCount);
                        npsLogger.Logger.Tracer_Log(strMessage);
                    }
                }
            }
            catch (PingException ex)
            {
                 bRet = false;
                 return bRet;
            }
            if (nFailCount == 3)
            {
                bRet = false;
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        /**************************       CheckNetworkStatusThread       ***********/
        void CheckNetworkStatusThread()
        {
            m_objMutexNWCheckLock.WaitOne();
            
            while (true)
            {
                Thread.Sleep(3*1000);     //3 sec
                if (m_lstNetPingerList.Count > 0)
                {
                    for (int index = 0; index < m_lstNetPingerList.Count(); index++)
                    {
                        m_objMutexLock.WaitOne();
                        // The list may have shrunk since the loop test, which reads Count without
                        // the lock. The index is rechecked under the lock before reading.
                        if (index >= m_lstNetPingerList.Count)
                        {
                            m_objMutexLock.ReleaseMutex();
                            break;
                        }
                        string strIPAddress = m_lstNetPingerList[index].strIPAddress;
                        // The lock is released before pinging, so slow pings do not hold up list
                        // changes from other threads.
                        m_objMutexLock.ReleaseMutex();
                        bool bStatus = CheckNetworkStatus(strIPAddress);
                        String strMessage = String.Format("Pinged IP Address ==== {0}, return with value ==== {1}", strIPAddress, bStatus);
                        if (bStatus == false)
                        {
                            strMessage = String.Format("IP Address to be removed ==== {0}", strIPAddress);
                            // The address stays in the list, so it is reported again on every
                            // later pass while it keeps failing, unless a caller removes it.
                            NotifyNetworkConnectionStatusOfMainPC(strIPAddress);
                        }
                        // Stop is checked after each address, so the thread exits once the current
                        // address's pings finish.
                        if (m_nControlThread == -1)
                        {
                            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Stopping Pinger >>>>>>>>>>>>>>>>>>>>>");
                            m_bPingerRunningState = false;
                            m_objMutexNWCheckLock.ReleaseMutex();
                            return;
                        }
                        if (m_lstNetPingerList.Count == 0)
                        {
                            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Break the For Loop... Do not stop the Pinger >>>>>>>>>>>>>>>>>");
                            // Break the for loop and re calculate the number of PCs, then again collect
                            break;
                        }
                    }
                }
                else
                {
                    // With an empty list the thread only wakes every 3 seconds to look for a stop
                    // request.
                    if (m_nControlThread == -1)
                    {
                        break;
                    }
                }
            }
            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Stopping Pinger >>>>>>>>>>>>>>>>>>>>>");
            m_bPingerRunningState = false;
            m_objMutexNWCheckLock.ReleaseMutex();
        }

        /*********************************       ModifyPingerList       *************************************/
        void ModifyPingerList(List<T_S_PINGER_INFO> lstNetPingerList)
        {
            // Replaces the whole list with copies of the given entries in one lock hold, so the
            // pinger thread never sees a partly rebuilt list.
            m_objMutexLock.WaitOne();
            m_lstNetPingerList.Clear();
            foreach (var nPinger in lstNetPingerList)
            {
                T_S_PINGER_INFO stPingerInfo = new T_S_PINGER_INFO();
                stPingerInfo.strIPAddress = nPinger.strIPAddress;
                m_lstNetPingerList.Add(stPingerInfo);
            }
            m_objMutexLock.ReleaseMutex();
            PostMessageForUpdateUI();
        }
        
        /****************************      PostMessageForUpdateUI       ***********/
        void PostMessageForUpdateUI()
        {
        }

        /****************************       Start       ***********/
        public void Start()
        {
            // The running flag is set by Start and cleared only by the thread when it exits, so
            // Start right after Stop withdraws the stop request and keeps the running thread.
            if (m_bPingerRunningState)
            {
                m_nControlThread = 0;
                return;
            }
            npsLogger.Logger.Tracer_Log(">>>>>>>>>>>>>>>>> Starting Pinger >>>>>>>>>>>>>>>>>>>>>");
            m_NetPingerThread = new Thread(new ThreadStart(CheckNetworkStatusThread));
            // Cleared before starting so a leftover -1 does not make the new thread exit at once.
            m_nControlThread = 0;
            m_NetPingerThread.Start();
            m_bPingerRunningState = true;
        }

        /*************************      Stop      **************************/
        public void Stop()
        {
            // Only a request; the thread acts on it at its next check and clears the running flag
            // itself.
            m_nControlThread = -1;
        }
    }
}
