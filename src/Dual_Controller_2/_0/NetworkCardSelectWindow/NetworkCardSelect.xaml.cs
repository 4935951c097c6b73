/*
 * Lets the user choose one of the enumerated network adapters and applies that choice to the main
 * window. The constructor builds a DCNetworkcardInfo helper tied to the main window, enumerates
 * adapters and pre-selects the one whose MAC address was saved before. Selection changes in the
 * combo box update the labels and the pending adapter record. Confirm stores that record through
 * the helper, saves it to file, refreshes the main window's connection pages and closes; Close
 * only hides the main window's shadow and closes.
 */
using DualController;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DualDual_Controller.Common;

namespace Dual_Controller_2._0.NetworkCardSelectWindow
{
    /// <summary>
    /// Interaction logic for NetworkCardSelect.xaml
    /// </summary>
    public partial class NetworkCardSelect : Window
    {
        /// <summary>
        /// Refilled from the helper by UpdateNetworkCardInfo; the selection handler searches it by
        /// friendly name to map a combo entry back to its adapter.
        /// </summary>
        List<DualControllerCommon.DCNetworkAdapterInformation> m_objEnumeratedAdapterList = new List<DualControllerCommon.DCNetworkAdapterInformation>();
        /// <summary>
        /// Pending choice that Confirm writes back; only the combo selection handler replaces it.
        /// </summary>
        DualControllerCommon.DCNetworkAdapterInformation strPresentSelectedAdapterInfo = new DualControllerCommon.DCNetworkAdapterInformation();
        String m_strSelectedAdatpetrName = "";

        private MainWindow m_objMainWindow;
        public Dual_Controller.DCNetworkCardInfo.DCNetworkcardInfo m_objNetworkCardInfo;
        
        public NetworkCardSelect(MainWindow i_objMainWindow)
        {
            InitializeComponent();

            m_objMainWindow = i_objMainWindow;
            m_objNetworkCardInfo = new Dual_Controller.DCNetworkCardInfo.DCNetworkcardInfo(m_objMainWindow);
            // This window's own network check thread ends with it, however it closes.
            Closed += (sender, e) => m_objNetworkCardInfo.StopNWConnCheckThread();
            m_objNetworkCardInfo.EnumerateAllNetworkAdapters();

            // if count = 0 means there is no network adapter available or it cannot be identified.
            if (m_objNetworkCardInfo.GetAdapterCount() == 0)
            {
                // With no adapters the combo box stays empty and the labels are never filled.
                return;
            }

            NetworkCardSelect_CB.Items.Clear();
            String strPreviousNetworkAdapaterSelect = m_objNetworkCardInfo.GetPreviousNetworkMacAddress();

            UpdateNetworkCardInfo(strPreviousNetworkAdapaterSelect);

        }

        /// <summary>
        /// Rebuilds the combo box from the helper's adapter list and selects the entry whose MAC
        /// address equals i_strPreviousSelectedMacAdd, or the first entry when none matches. The
        /// chosen adapter is passed back to the helper and shown in the labels. Setting
        /// SelectedIndex also raises the selection handler, which fills the pending record.
        /// </summary>
        public void UpdateNetworkCardInfo(String i_strPreviousSelectedMacAdd)
        {
            bool bPresentAdapterSettingFlag = false;
            DualControllerCommon.DCNetworkAdapterInformation objPreviousAdapterInfo = new DualControllerCommon.DCNetworkAdapterInformation();
            
            NetworkCardSelect_CB.Items.Clear();

            m_objEnumeratedAdapterList = m_objNetworkCardInfo.GetAdapterList();

            for (int iPresenrAdapterCnt = 0; iPresenrAdapterCnt < m_objEnumeratedAdapterList.Count; iPresenrAdapterCnt++)
            {
                NetworkCardSelect_CB.Items.Add(m_objEnumeratedAdapterList.ElementAt(iPresenrAdapterCnt).strUserFriendlyName);
                // If more than one adapter has the same MAC address, the last match in the list
                // wins.
                if (m_objEnumeratedAdapterList.ElementAt(iPresenrAdapterCnt).strMacAddress.CompareTo(i_strPreviousSelectedMacAdd) == 0)
                {
                    NetworkCardSelect_CB.SelectedIndex = iPresenrAdapterCnt;
                    objPreviousAdapterInfo = m_objEnumeratedAdapterList.ElementAt(iPresenrAdapterCnt);
                    bPresentAdapterSettingFlag = true;
                }
            }
            // Fallback, for example when the saved MAC belongs to an adapter that is now absent:
            // index 0 is selected instead. An empty list leaves the flag false, so nothing is
            // updated.
            if ((m_objEnumeratedAdapterList.Count > 0) && (false == bPresentAdapterSettingFlag))
            {
                NetworkCardSelect_CB.SelectedIndex = 0;
                bPresentAdapterSettingFlag = true;
                objPreviousAdapterInfo = m_objEnumeratedAdapterList.ElementAt(0);
            }
            if (bPresentAdapterSettingFlag)
            {
                m_objNetworkCardInfo.UpdateLastSelectedAdapterInfo(objPreviousAdapterInfo);

                NetworkCardNameLabel.Content = "Name : " + objPreviousAdapterInfo.strUserFriendlyName;
                NetworkCardIPLabel.Content = "IP Address : " + objPreviousAdapterInfo.strNetworkIPAddress;
            }
        }

        private void NetworkCardSelectWindow_ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }

        private void NetworkCardSelect_CB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Entries are matched by display text, so two adapters with the same friendly name
            // resolve to the later one in the list.
            m_strSelectedAdatpetrName = NetworkCardSelect_CB.SelectedItem.ToString() as String;
            for (int i = 0; i < m_objEnumeratedAdapterList.Count; i++)
            {
                
                if (m_objEnumeratedAdapterList.ElementAt(i).strUserFriendlyName.CompareTo(m_strSelectedAdatpetrName) == 0)
                {
                    NetworkCardNameLabel.Content = "Name : " + m_objEnumeratedAdapterList.ElementAt(i).strUserFriendlyName;
                    NetworkCardIPLabel.Content = "IP Address : " + m_objEnumeratedAdapterList.ElementAt(i).strNetworkIPAddress;
                    this.strPresentSelectedAdapterInfo = m_objEnumeratedAdapterList.ElementAt(i);
                }
            }
        }

        /// <summary>
        /// Disables the following events :
        /// Keyboard Event : "Enter Presss triggers ButtionPressed Action to the MainWindow"
        /// </summary>
        /// <param name="sender"> Window Object </param>
        /// <param name="e"> Key Pressed event</param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void NetworkCard_ConfirmBtn_Click(object sender, RoutedEventArgs e)
        {
            // The pending adapter is recorded before the file save and before the main window
            // pages are refreshed, so each of those steps runs only after the confirmed choice has
            // been handed to the helper.
            m_objNetworkCardInfo.UpdateLastSelectedAdapterInfo(strPresentSelectedAdapterInfo);
            m_objNetworkCardInfo.SaveSelectedNetworkInfoinFile();

            m_objMainWindow.UpdateMainPCDetailsInConnectionPage();
            m_objMainWindow.UpdateSubPCDetailsInSubPCConnectionPage();
            // Notifies the listener registered on the helper's status delegate; it is invoked
            // directly, so it must be set before Confirm is pressed.
            m_objNetworkCardInfo.NetworkConnStausDelegateForSettingWindow.Invoke();

            m_objMainWindow.CollapseShadowBackgroudVisibility();
            // Closing also fires the Closed handler that stops the helper's check thread.
            this.Close();
        }
    }
}
