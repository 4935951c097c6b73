/*
 * Takes a snapshot of position and size data for each screen Windows Forms reports and hands it
 * out as a list of Win32API.DISPLAYINFO entries. GetAllConnectedMonitorInfo rebuilds the snapshot
 * through FetchAllConnecteDisplayInfomation on every call, so it reflects the screen layout at
 * that moment, and then copies it into the caller's list.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dual_Controller.Win32APIPorting;


namespace Dual_Controller.Display.EdgeHandler
{
    class DisplayEdgeHandler
    { 
        Int32 m_nConnectedMonitorsCount;
        List<Win32API.DISPLAYINFO> m_lstConnectedDisplayInfo = new List<Win32API.DISPLAYINFO>();

        public DisplayEdgeHandler()
        {
            m_nConnectedMonitorsCount = 0;
            m_lstConnectedDisplayInfo.Clear();
        }

        /// <summary>
        /// Rebuilds m_lstConnectedDisplayInfo from Screen.AllScreens, one entry per screen in the
        /// same order, and always returns true.
        /// </summary>
        bool FetchAllConnecteDisplayInfomation()
        {
            bool status = true;
            m_nConnectedMonitorsCount = Screen.AllScreens.Count();
            m_lstConnectedDisplayInfo.Clear();

            for (Int32 nIndex = 0; nIndex < m_nConnectedMonitorsCount; nIndex++)
            {
                Win32API.DISPLAYINFO monitor = new Win32API.DISPLAYINFO();

                string strDisplayName = Screen.AllScreens[nIndex].DeviceName;
                strDisplayName = strDisplayName.ToUpper();
                // Device names look like \\.\DISPLAY2, so upper-casing and removing the prefix
                // leaves "2", which becomes m_nDisplayID 2. A name of any other shape makes
                // Convert.ToInt32 throw, and nothing here catches it.
                string strDispNo = strDisplayName.Replace("\\\\.\\DISPLAY", "");

                monitor.m_bIsPrimary = Screen.AllScreens[nIndex].Primary;
                monitor.m_nDisplayID = Convert.ToInt32(strDispNo);
                // The stored name keeps its original case; only the copy used to build the id was
                // upper-cased.
                monitor.m_strDisplayName = Screen.AllScreens[nIndex].DeviceName;
                // Bounds cover the whole screen, while WorkingArea below leaves out reserved areas
                // such as the taskbar.
                monitor.m_rectBound.Left = Screen.AllScreens[nIndex].Bounds.Left;
                monitor.m_rectBound.Top = Screen.AllScreens[nIndex].Bounds.Top;
                monitor.m_rectBound.Right = Screen.AllScreens[nIndex].Bounds.Right;
                monitor.m_rectBound.Bottom = Screen.AllScreens[nIndex].Bounds.Bottom;
                monitor.m_nBoundWidth = Screen.AllScreens[nIndex].Bounds.Width;
                monitor.m_nBoundHeight = Screen.AllScreens[nIndex].Bounds.Height;
                monitor.m_rectWorkArea.Left = Screen.AllScreens[nIndex].WorkingArea.Left;
                monitor.m_rectWorkArea.Top = Screen.AllScreens[nIndex].WorkingArea.Top;
                monitor.m_rectWorkArea.Right = Screen.AllScreens[nIndex].WorkingArea.Right;
                monitor.m_rectWorkArea.Bottom = Screen.AllScreens[nIndex].WorkingArea.Bottom;
                monitor.m_nWorkAreaWidth = Screen.AllScreens[nIndex].WorkingArea.Width;
                monitor.m_nWorkAreaHeight = Screen.AllScreens[nIndex].WorkingArea.Height;

                m_lstConnectedDisplayInfo.Add(monitor);

            }
            return status;
        }


        public bool GetAllConnectedMonitorInfo(ref List<Win32API.DISPLAYINFO> lstAllConnectDisplayInfo, ref Int32 nDisplayCount)
        {
            bool status = true;
            FetchAllConnecteDisplayInfomation();

            nDisplayCount = m_nConnectedMonitorsCount;
            // The snapshot is inserted at the front of the caller's list, and any entries already
            // there end up after it. The list must not be null, and it should be empty to hold
            // only the current screens.
            lstAllConnectDisplayInfo.InsertRange(0, m_lstConnectedDisplayInfo);
            return status;
        }
    }
}
