/*
 * Manages the main window's list of sub-PCs and the pop-up windows used while connecting to one.
 * Before any connection step, the code pings the address in m_strSubPCstrIPAddress. On success it
 * calls ControlSelectedSubPC or sends the authentication PIN. On failure it shows a modal
 * PopUpWindow, then marks, dims or drops the address. PCListBox rows are StackPanels, and the code
 * tells them apart by the text of their first TextBlock. Section labels, NoDevice placeholders and
 * device rows, whose second TextBlock holds the address, are read that way. Index 1 is the first
 * slot under the history label, and the last item closes the discovered section. The visible
 * history rows are kept in step with m_lstSubPCHistoryData or m_lstMobileHistoryData, chosen by
 * ePreviousMode, capped at five entries and saved to the config file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Dual_Controller_2._0.UIConstants;
using Dual_Controller.DCStackAPI;
using Dual_Controller;
using Dual_Controller_2._0.PopUpWindow;
using Microsoft.Win32;
using Dual_Controller.SubPCListInfo;
using DualDual_Controller.Common;
using Dual_Controller.Error;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.ConnecManager;
using DualController.DDCCISDKCommand;
using T_S_PCMOBILE_HISTORY = Dual_Controller.SubPCListInfo.HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY;
using T_S_SUBPCCANVASPOSITION = Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION;
using T_E_KM_ERROR = Dual_Controller.Error.DualControlError.T_E_KM_ERROR;

namespace DualController
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Invoked when SubPC IP Address is entered.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void ValidateSubPCIP(object sender, EventArgs e)
        {
            // Ping.Send below is synchronous and runs on the UI thread, so the wait cursor is the
            // only feedback until it returns. Every exit path resets the cursor to null.
            Mouse.OverrideCursor = Cursors.Wait;
            // m_objSubPCIPAddress is stopped before the blocking ping and the modal dialogs below,
            // so it is not left running while they wait.
            this.m_objSubPCIPAddress.Stop();
            try
            {
                Ping pingSender = new Ping();
                // A reply with any status other than Success goes to the else branch. If Send
                // throws PingException, the catch block does the same cleanup with a different
                // popup option.
                PingReply reply = pingSender.Send(m_strSubPCstrIPAddress);
                if (reply.Status == IPStatus.Success)
                {
                    Mouse.OverrideCursor = null;
                    // The in-progress flag is set before ControlSelectedSubPC is called, so it is
                    // already raised during that call.
                    UIStatusManager.bIsControllingPCInProgress = true;
                    ControlSelectedSubPC(m_strSubPCstrIPAddress, m_SubPCstrHostName, 1);
                }
                else
                {
                    // This counter is reset to 0 on every failure path in this document and when
                    // CloseAuthenticationOTPPopUp runs with option 0.
                    m_nControlMouseUpEventInProgressInPCList = 0;
                    Mouse.OverrideCursor = null;
                    ShowShadowWindow();
                    // ShowDialog blocks until the user closes the popup, so the status change,
                    // dimming and TCP-client removal below happen only after it is dismissed.
                    PopUpWindow objPopUp = new PopUpWindow(this, 20, true, "");
                    objPopUp.Owner = Application.Current.MainWindow;
                    objPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    objPopUp.ShowDialog();
                    ModifyConnectionStatusValueInPCConfigurationList(m_strSubPCstrIPAddress, 2);
                    UpdateDimmedImageForSubPCBackground(m_strSubPCstrIPAddress, true);
                    RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
                }
            }
            catch (PingException exc)
            {
                // Same cleanup as the failed-reply branch, but the popup is created with option 10
                // instead of 20.
                m_nControlMouseUpEventInProgressInPCList = 0;
                Mouse.OverrideCursor = null;
                PopUpWindow objPopup = new PopUpWindow(this, 10, true, "");
                objPopup.Owner = Application.Current.MainWindow;
                objPopup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                objPopup.ShowDialog();
                ModifyConnectionStatusValueInPCConfigurationList(m_strSubPCstrIPAddress, 2);
                UpdateDimmedImageForSubPCBackground(m_strSubPCstrIPAddress, true);
                RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
            }
        }

        /// <summary>
        /// Invoked when IP Address is entered by user. Verifies whether the entered subpc is already present in the PC configuration list.
        /// </summary>
        /// <param name="i_strUserEnteredIPAddr">Ip address of subpc.</param>
        /// <returns>1 if the entered address is already present, otherwise 0.</returns>
        public int EnteredIPAddressExist(string i_strUserEnteredIPAddr)
        {
            // Result codes: 0 means not found. 1 means found with Green state and toggle on. 2
            // means found with Red state and toggle off. An entry with the same address but any
            // other state and toggle pair counts as not found.
            int nSubPCPosition = 0;

            foreach (T_S_SUBPCCANVASPOSITION stSubPC in m_lstPCConfigurationSubPCData)
            {
                // The break means the first matching entry decides the result, even if a later
                // entry has the same address.
                if (stSubPC.strSubPCIPAddr == i_strUserEnteredIPAddr && stSubPC.bIsState == (int)T_CONNECTION_STATUS_VALUE.Green && stSubPC.bToggleButtonStatus == true)
                {
                    // Entered IP Address is already inside PC configuration AND it is connected.                    
                    nSubPCPosition = 1;
                    break;
                }
                else if (stSubPC.strSubPCIPAddr == i_strUserEnteredIPAddr && stSubPC.bIsState == (int)T_CONNECTION_STATUS_VALUE.Red && stSubPC.bToggleButtonStatus == false)
                {
                    // Entered IP Address is already inside PC configuration AND it is not connected.                    
                    nSubPCPosition = 2;
                    break;
                }
            }
            // Both found cases return 1, so callers cannot tell them apart. The connected case
            // uses Show, so it returns while the popup is still open. The disconnected case uses
            // ShowDialog and returns only after the popup closes.
            if (nSubPCPosition == 1)
            {
                ShowShadowWindow();
                PopUpWindow objPopUp = new PopUpWindow(this, 24, true, "");
                objPopUp.Owner = Application.Current.MainWindow;
                objPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                objPopUp.Show();
                return 1;
            }
            else if (nSubPCPosition == 2)
            {
                ShowShadowWindow();
                PopUpWindow objPopup = new PopUpWindow(this, 10, true, "");
                objPopup.Owner = Application.Current.MainWindow;
                objPopup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                objPopup.ShowDialog();
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Stores manually entered ip address
        /// </summary>
        /// <param name="i_strUserEnteredIPAddr">Ip address of subpc.</param>
        public void SetManuallyEnteredIPAddress(string i_strUserEnteredIPAddr)
        {
            // Both fields take the same value. ValidateSubPCIP and
            // MainPCAuthenticationPopUpConfirmButtonClicked read m_strSubPCstrIPAddress, so it
            // must be set before m_objValidateIPAddress starts.
            m_strUserEnteredIPAddress = i_strUserEnteredIPAddr;
            m_strSubPCstrIPAddress = i_strUserEnteredIPAddr;
            // Validation does not run here. It is left to whatever m_objValidateIPAddress raises
            // after Start.
            m_objValidateIPAddress.Start();
        }


        /// <summary>
        /// Enables or Disables the refresh button in main pc connection page
        /// </summary>
        private void EnableDisableMainPCPageRefreshButton(bool i_bUpdateStatus)
        {
            MainPCConnPage_RefreshBtn.IsEnabled = i_bUpdateStatus;
        }

        /// <summary>
        /// Method to close the Authentication OTP Popup
        /// </summary>
        /// <param name="nOption">0 - Close on PC, otherwise the popup option to close</param>
        private void CloseAuthenticationOTPPopUp(int nOption = 0)
        {
            // Every open PopUpWindow has its countdown stopped, even one that is not closed
            // because its option does not match.
            foreach (Window window in Application.Current.Windows)
            {
                if (window is PopUpWindow)
                {
                    Console.WriteLine("Authentication Popup window is open. Closing the window");
                    ((PopUpWindow)window).StopCountDownTimer();
                    // Option 0 closes every popup and also hides the shadow background and resets
                    // the list mouse-up counter.
                    if (nOption == 0)
                    {
                        window.Close();

                        // Hide the BlackBG opacity
                        CollapseShadowBackgroudVisibility();
                        m_nControlMouseUpEventInProgressInPCList = 0;
                    }
                    else if (4 == nOption)
                    {
                        window.Close();
                    }
                    else if (((PopUpWindow)window).m_nOption == nOption)
                    {
                        window.Close();

                        // Hide the BlackBG opacity
                        CollapseShadowBackgroudVisibility();
                    }
                }
            }
        }

        /// <summary>
        /// Method to close any popup window
        /// </summary>
        private void CloseAnyPopUpWindow()
        {
            // Every PopUpWindow is closed and the shadow is collapsed once per closed popup.
            // Unlike CloseAuthenticationOTPPopUp, countdown timers are not stopped and the counter
            // is not reset.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != null && window is PopUpWindow)
                {
                    window.Close();
                    // Hide the BlackBG opacity
                    CollapseShadowBackgroudVisibility();
                }
            }
        }

        /// <summary>
        /// When discovered toggle button is turned off then 
        /// removes the discovered devices from the list.
        /// </summary>
        private void RemoveDiscoveredDevicesOnMainPCToggleButtonOff()
        {
            int nIndex = -1;

            for (int i = 0; i < PCListBox.Items.Count; i++)
            {
                StackPanel stackpanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                // Each list item is expected to be a StackPanel whose first child is a TextBlock,
                // because the cast results are used without a null check.
                TextBlock textBlockHistoryLabel = stackpanel.Children[0] as TextBlock;
                string strHistoryNoData = textBlockHistoryLabel.Text;
                if (strHistoryNoData == Dual_Controller_2._0.Properties.Resources.Discovered)
                {
                    nIndex = i;
                    break;
                }
            }

            if (nIndex != -1)
            {
                // Rows are removed from the end back toward the label, so earlier indices stay
                // valid. For example, with 8 items and the label at index 4, indices 7, 6 and 5
                // are removed and the label becomes the last item.
                for (int i = PCListBox.Items.Count - 1; i > nIndex; i--)
                {
                    PCListBox.Items.RemoveAt(i);
                }
            }

            AddNoDeviceTextUnderDiscoveryLabel();
        }

        /// <summary>
        /// Removes discovered Subpc from the List view.
        /// </summary>
        /// <param name="i_strIPAddress">SubPC IP Address.</param>
        private void RemoveDeviceFromDiscoveryList(string i_strIPAddress)
        {
            // -1 means no row with the given address was found.
            int nIndex = -1;

            for (int i = 0; i < PCListBox.Items.Count; i++)
            {
                StackPanel stackpanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                TextBlock textBlockHistoryLabel = stackpanel.Children[0] as TextBlock;
                string strHistoryNoData = textBlockHistoryLabel.Text;
                // Section labels and NoDevice placeholders have a single TextBlock, so they are
                // skipped before Children[1] is read. Only device rows built by
                // InsertConnectedSubPCOrMobileAtPosition reach the address check.
                if ((strHistoryNoData != Dual_Controller_2._0.Properties.Resources.History) && (strHistoryNoData != Dual_Controller_2._0.Properties.Resources.Discovered) && (strHistoryNoData != Dual_Controller_2._0.Properties.Resources.NoDevice))
                {
                    TextBlock textBlockIPAddress = stackpanel.Children[1] as TextBlock;
                    string strIPAddress = textBlockIPAddress.Text;
                    // The scan covers the whole list, including history rows, so the first row
                    // with this address text is removed wherever it sits.
                    if (strIPAddress == i_strIPAddress)
                    {
                        nIndex = i;
                        break;
                    }
                }
            }
            if (nIndex != -1)
            {
                PCListBox.Items.RemoveAt(nIndex);
            }

            // If the last item is now the Discovered label, no discovered rows are left, so the
            // NoDevice placeholder is appended under it.
            StackPanel discoveredLabelStackPanel = PCListBox.Items.GetItemAt(PCListBox.Items.Count - 1) as StackPanel;
            TextBlock textBlockDiscoveredLabel = discoveredLabelStackPanel.Children[0] as TextBlock;
            string strDiscoveredLabelText = textBlockDiscoveredLabel.Text;
            if (strDiscoveredLabelText == Dual_Controller_2._0.Properties.Resources.Discovered)
            {
                AddNoDeviceTextUnderDiscoveryLabel();
            }
        }

        /// <summary>
        /// To Handle the Authentication PopUpWindow close.
        /// </summary>
        public void MainPCSideAuthenticationPopUpwindowClosed()
        {
            // This is the cancel path of the authentication popup. It re-enables PC name entry and
            // raises bIsPinTransactionCancelled, which makes
            // MainPCAuthenticationPopUpConfirmButtonClicked skip sending the PIN.
            UpdateEnterPCNameStatus(true);

            UIStatusManager.bIsPinTransactionCancelled = true;
            m_bIsAuthenticationPopupShown = false;

            UIStatusManager.bIsControllingPCInProgress = false;

            // The request status is set to CANCEL before the struct is passed by ref, so the
            // connection manager sends the cancellation for this sub-PC.
            UIStatusManager.pSubPCInfo.eConnRequestStatus = DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_CANCEL;

            m_objConnectionManager.SendAuthenticationKeyInfo(ref UIStatusManager.pSubPCInfo);

            // The entry is removed from the TCP client array using the ucarrMacAddress field of
            // pSubPCInfo, not m_strSubPCstrIPAddress.
            RemoveIPFromTCPClientArray(UIStatusManager.pSubPCInfo.stDeviceConfiguration.ucarrMacAddress, 9, 0);

        }

        /// <summary>
        /// Pings the target again, then sends the PIN that was entered by hand as a
        /// PIN_VERIFICATION request. If the address is unreachable, the ping throws, or the network
        /// server is reported down, a modal popup with option 20 is shown and the address is
        /// dropped from the TCP client array.
        /// </summary>
        public void MainPCAuthenticationPopUpConfirmButtonClicked()
        {
            T_E_KM_ERROR eRet = T_E_KM_ERROR.eKMERROR_SUCCESS;
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(m_strSubPCstrIPAddress);
                if (reply.Status == IPStatus.Success)
                {
                    // After a cancel from MainPCSideAuthenticationPopUpwindowClosed, a reachable
                    // target gets no request and no popup.
                    if (!UIStatusManager.bIsPinTransactionCancelled)
                    {
                        // The PIN is stored in both UIStatusManager.m_AuthenticationPin and
                        // pSubPCInfo. bKeyExists is set to 1 so the sent struct carries a key.
                        UIStatusManager.m_AuthenticationPin = m_ManuallyEnteredAuthentiationPin;

                        UIStatusManager.pSubPCInfo.eConnRequestStatus = DualDual_Controller.Common.DualControllerCommon.T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_PIN_VERIFICATION;
                        UIStatusManager.pSubPCInfo.stDeviceConfiguration.bKeyExists = 1;
                        UIStatusManager.pSubPCInfo.stDeviceConfiguration.iKeyPair = m_ManuallyEnteredAuthentiationPin;
                        eRet = m_objConnectionManager.SendAuthenticationKeyInfo(ref UIStatusManager.pSubPCInfo);
                        m_bIsAuthenticationPopupShown = false;

                        // Only eKMERROR_NW_SERVER_DOWN leads to the popup and removal here. Other
                        // return values get no further handling in this method.
                        if (eRet == T_E_KM_ERROR.eKMERROR_NW_SERVER_DOWN)
                        {
                            m_nControlMouseUpEventInProgressInPCList = 0;
                            ShowShadowWindow();
                            PopUpWindow objPopUp = new PopUpWindow(this, 20, true, "");
                            objPopUp.Owner = Application.Current.MainWindow;
                            objPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            objPopUp.ShowDialog();
                            RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
                        }
                    }
                }
                else
                {
                    m_nControlMouseUpEventInProgressInPCList = 0;
                    ShowShadowWindow();
                    PopUpWindow objPopUp = new PopUpWindow(this, 20, true, "");
                    objPopUp.Owner = Application.Current.MainWindow;
                    objPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    objPopUp.ShowDialog();
                    RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
                }
            }
            catch (PingException excPing)
            {
                m_nControlMouseUpEventInProgressInPCList = 0;
                ShowShadowWindow();
                PopUpWindow objPopUp = new PopUpWindow(this, 20, true, "");
                objPopUp.Owner = Application.Current.MainWindow;
                objPopUp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                objPopUp.ShowDialog();
                RemoveIPFromTCPClientArray(m_strSubPCstrIPAddress, 9, 0);
            }
        }

        public void SendMessageToFileTransferServer()
        {
            // This passes straight through to the static DCAppManagerWrapper call.
            DCAppManagerWrapper.SendMessageToFileTransferServerForDragDrop();
        }

        /// <summary>
        /// To move the Controlled Subpc to history list
        /// </summary>
        /// <param name="i_strSelectedHostName">Subpc Hostname.</param>
        /// <param name="i_stSubPCInfo">Subpc connection information.</param>
        private void MoveControlledSubPCFromDiscoveredToHistoryList(string i_strSelectedHostName, DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK i_stSubPCInfo)
        {
            // The address shown in device rows and stored in history is the ucarrMacAddress field.
            // The unique ID is kept only for the history record added below.
            int nIndex = -1;
            string strSubPCMacAddress = i_stSubPCInfo.stDeviceConfiguration.ucarrMacAddress;
            string strSubPCUniqueID = i_stSubPCInfo.stDeviceConfiguration.ucarrUniqueID;

            // The history placeholder is removed first, so index 1 is free for the new row and the
            // history rows sit at indices 1 to 5 when ModifyAndUpdateHistoryLists trims.
            RemoveNoDeviceTextUnderHistoryLabel();

            for (int i = 0; i < PCListBox.Items.Count; i++)
            {
                StackPanel stackpanel = PCListBox.Items.GetItemAt(i) as StackPanel;
                TextBlock textBlock = stackpanel.Children[0] as TextBlock;
                string strText = textBlock.Text;
                if ((strText != Dual_Controller_2._0.Properties.Resources.History) && (strText != Dual_Controller_2._0.Properties.Resources.Discovered) && (strText != Dual_Controller_2._0.Properties.Resources.NoDevice))
                {
                    TextBlock textBlockAddress = stackpanel.Children[1] as TextBlock;
                    string IPAddress = textBlockAddress.Text;
                    // The first device row whose address text matches is removed. This is normally
                    // the discovered entry, since the row is re-inserted at the top of history
                    // below.
                    if (IPAddress == strSubPCMacAddress)
                    {
                        nIndex = i;
                        break;
                    }
                }
            }
            if (nIndex != -1)
            {
                PCListBox.Items.RemoveAt(nIndex);
            }
            // This removes any older history record with this address and drops the oldest record
            // if five remain, before the new record is appended.
            ModifyAndUpdateHistoryLists(strSubPCMacAddress, i_strSelectedHostName);
            // Only main-PC mode appends a record here. In mobile mode the mobile list is trimmed
            // but nothing is added to it in this method.
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                T_S_PCMOBILE_HISTORY stPCInfo = new T_S_PCMOBILE_HISTORY();
                stPCInfo.strSubPCMobileKey = "SUBPCHISTORY";
                stPCInfo.strSubPCMobileName = i_strSelectedHostName;
                stPCInfo.strSubPCMobileIPAddress = strSubPCMacAddress;
                stPCInfo.strSubPCMobileUniqueID = strSubPCUniqueID;
                // New records go to the end of the data list, so index 0 holds the oldest entry,
                // which ModifyAndUpdateHistoryLists trims. The visible row goes to index 1, the
                // top of history.
                m_lstSubPCHistoryData.Add(stPCInfo);
            }
            // ModifyAndUpdateHistoryLists has already saved once. This second save persists the
            // appended record.
            SaveSubPCMobileHistoryDataToConfigFile();
            InsertConnectedSubPCOrMobileAtPosition(strSubPCMacAddress, i_strSelectedHostName, 1, true);

            // If the Discovered label is now last, the discovered section is empty and gets its
            // placeholder again.
            StackPanel discoveredLabelStackPanel = PCListBox.Items.GetItemAt(PCListBox.Items.Count - 1) as StackPanel;
            TextBlock textBlockDiscoveredLabel = discoveredLabelStackPanel.Children[0] as TextBlock;
            string strDiscoveredLabelText = textBlockDiscoveredLabel.Text;
            if (strDiscoveredLabelText == Dual_Controller_2._0.Properties.Resources.Discovered)
            {
                AddNoDeviceTextUnderDiscoveryLabel();
            }
            AddSubPCToPCConfigurationArea(i_strSelectedHostName, i_stSubPCInfo);
        }

        /// <summary>
        /// To update the history lists for the given subpc name and ip-address.
        /// </summary>
        /// <param name="i_strIP">Subpc address.</param>
        /// <param name="i_strName">Subpc Hostname.</param>
        private bool ModifyAndUpdateHistoryLists(string i_strIP, string i_strName)
        {
            // Returns false when the address was already in the active history list and was
            // removed, and true otherwise, including when ePreviousMode is neither main-PC nor
            // mobile mode.
            bool b_MoveDeviceToHistory = true;

            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                T_S_PCMOBILE_HISTORY stSubPCHistoryRecord = new T_S_PCMOBILE_HISTORY();
                stSubPCHistoryRecord.strSubPCMobileKey = "SUBPCHISTORY";
                stSubPCHistoryRecord.strSubPCMobileName = i_strName;
                stSubPCHistoryRecord.strSubPCMobileIPAddress = i_strIP;

                b_MoveDeviceToHistory = RemoveItemFromHistoryListIfPresent(i_strIP);
                // The cap is five records. For example, with five records and five rows at indices
                // 1 to 5, record 0 (the oldest) and row 5 (the bottom history row) are removed,
                // leaving room for the caller to add one of each.
                if (m_lstSubPCHistoryData.Count >= 5)
                {
                    m_lstSubPCHistoryData.RemoveAt(0);
                    PCListBox.Items.RemoveAt(5);
                }
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                T_S_PCMOBILE_HISTORY stMobileHistoryRecord = new T_S_PCMOBILE_HISTORY();
                stMobileHistoryRecord.strSubPCMobileKey = "MOBILEHISTORY";
                stMobileHistoryRecord.strSubPCMobileName = i_strName;
                stMobileHistoryRecord.strSubPCMobileIPAddress = i_strIP;

                b_MoveDeviceToHistory = RemoveItemFromHistoryListIfPresent(i_strIP);
                if (m_lstMobileHistoryData.Count >= 5)
                {
                    m_lstMobileHistoryData.RemoveAt(0);
                    PCListBox.Items.RemoveAt(5);
                }
            }
            // The config file is saved on every call, even when nothing changed.
            SaveSubPCMobileHistoryDataToConfigFile();
            return b_MoveDeviceToHistory;
        }

        /// <summary>
        /// If the item is already inside the history list then removes it. So that it can be added once again at the top of the list.
        /// </summary>
        /// <param name="i_strIPAddress">Subpc Ip address.</param>
        private bool RemoveItemFromHistoryListIfPresent(string i_strIPAddress)
        {
            // The active list is rebuilt without any record whose address equals the argument.
            // Every match is removed, not just the first, and the remaining records keep their
            // order.
            bool bReturnStatus = true;

            List<T_S_PCMOBILE_HISTORY> lstHistoryData = new List<T_S_PCMOBILE_HISTORY>();
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                foreach (T_S_PCMOBILE_HISTORY stSubPC in m_lstSubPCHistoryData)
                {
                    T_S_PCMOBILE_HISTORY historySubPCInfo = new T_S_PCMOBILE_HISTORY();
                    historySubPCInfo.strSubPCMobileKey = stSubPC.strSubPCMobileKey;
                    historySubPCInfo.strSubPCMobileName = stSubPC.strSubPCMobileName;
                    historySubPCInfo.strSubPCMobileIPAddress = stSubPC.strSubPCMobileIPAddress;
                    historySubPCInfo.strSubPCMobileUniqueID = stSubPC.strSubPCMobileUniqueID;
                    // For example, with addresses A, B, A and argument A, only B is kept and the
                    // method returns false.
                    if (i_strIPAddress != stSubPC.strSubPCMobileIPAddress)
                    {
                        lstHistoryData.Add(historySubPCInfo);
                    }
                    else
                    {
                        bReturnStatus = false;
                    }
                }
                // The list is cleared and refilled with fresh copies, so the same list object
                // stays in place for the other methods that read it.
                m_lstSubPCHistoryData.Clear();
                foreach (T_S_PCMOBILE_HISTORY stSubPCInfo in lstHistoryData)
                {
                    T_S_PCMOBILE_HISTORY historySubPCInfo = new T_S_PCMOBILE_HISTORY();
                    historySubPCInfo.strSubPCMobileKey = stSubPCInfo.strSubPCMobileKey;
                    historySubPCInfo.strSubPCMobileName = stSubPCInfo.strSubPCMobileName;
                    historySubPCInfo.strSubPCMobileIPAddress = stSubPCInfo.strSubPCMobileIPAddress;
                    historySubPCInfo.strSubPCMobileUniqueID = stSubPCInfo.strSubPCMobileUniqueID;
                    m_lstSubPCHistoryData.Add(historySubPCInfo);
                }
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                foreach (T_S_PCMOBILE_HISTORY stMobile in m_lstMobileHistoryData)
                {
                    T_S_PCMOBILE_HISTORY historyMobileInfo = new T_S_PCMOBILE_HISTORY();
                    historyMobileInfo.strSubPCMobileKey = stMobile.strSubPCMobileKey;
                    historyMobileInfo.strSubPCMobileName = stMobile.strSubPCMobileName;
                    historyMobileInfo.strSubPCMobileIPAddress = stMobile.strSubPCMobileIPAddress;
                    historyMobileInfo.strSubPCMobileUniqueID = stMobile.strSubPCMobileUniqueID;
                    if (i_strIPAddress != stMobile.strSubPCMobileIPAddress)
                    {
                        lstHistoryData.Add(historyMobileInfo);
                    }
                    else
                    {
                        bReturnStatus = false;
                    }
                }
                // The mobile branch mirrors the sub-PC branch above, using m_lstMobileHistoryData.
                m_lstMobileHistoryData.Clear();
                foreach (T_S_PCMOBILE_HISTORY stMobileInfo in lstHistoryData)
                {
                    T_S_PCMOBILE_HISTORY historyMobileInfo = new T_S_PCMOBILE_HISTORY();
                    historyMobileInfo.strSubPCMobileKey = stMobileInfo.strSubPCMobileKey;
                    historyMobileInfo.strSubPCMobileName = stMobileInfo.strSubPCMobileName;
                    historyMobileInfo.strSubPCMobileIPAddress = stMobileInfo.strSubPCMobileIPAddress;
                    historyMobileInfo.strSubPCMobileUniqueID = stMobileInfo.strSubPCMobileUniqueID;
                    m_lstMobileHistoryData.Add(historyMobileInfo);
                }
            }
            return bReturnStatus;
        }

        /// <summary>
        /// To store subpc name and parameters into list view at position (i_nPositionToInsert)
        /// </summary>
        /// <param name="str_IPAd">subpc Ip address.</param>
        /// <param name="str_HName">subpc Hostname.</param>
        /// <param name="i_nPositionToInsert">Position where it need to Insert the Device.</param>
        /// <param name="b_NeedSelectedImage">Whether or not need image as selected.</param>
        private void InsertConnectedSubPCOrMobileAtPosition(string str_IPAd, string str_HName, int i_nPositionToInsert, bool b_NeedSelectedImage)
        {
            // Builds one device row and inserts it at i_nPositionToInsert. The child order,
            // hostname then address then delete button, is what the lookup methods in this class
            // rely on when they read Children[0] and Children[1].
            string imagePath = "";

            // Image paths are built from m_strAppPath, so the bitmaps are loaded from the Images
            // folder under that path.
            imagePath = m_strAppPath + "\\Images\\img_sublist_n.bmp";
            ImageBrush listItemBgImageBrush = new ImageBrush();
            listItemBgImageBrush.ImageSource = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));

            ImageBrush deleteImageBrush = new ImageBrush();
            imagePath = m_strAppPath + "\\Images\\list_btn_del_n.png";
            deleteImageBrush.ImageSource = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));

            StackPanel stackpanel = new StackPanel();
            stackpanel.Height = 74d;
            stackpanel.Width = 252d;
            stackpanel.Background = listItemBgImageBrush;

            TextBlock textBlockHName = new TextBlock();
            textBlockHName.FontSize = 14d;
            textBlockHName.Margin = new Thickness(86d, 18d, 0, 0);
            textBlockHName.Text = str_HName;
            textBlockHName.HorizontalAlignment = HorizontalAlignment.Left;
            textBlockHName.Width = 130d;
            // Host names longer than the 130-pixel width are cut with an ellipsis, so the full
            // name is visible only through the row's text, for example via the mouse-enter
            // handler.
            textBlockHName.TextTrimming = TextTrimming.CharacterEllipsis;
            textBlockHName.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(61, 61, 61));
            textBlockHName.FontFamily = new System.Windows.Media.FontFamily("./Resources/Font/LGSmHaR.ttf");
            textBlockHName.MouseEnter += ListtxtBlock_PCName_MouseEnter;
            textBlockHName.MouseLeave += ListtxtBlock_PCName_MouseLeave;

            TextBlock textBlockAddress = new TextBlock();
            textBlockAddress.FontSize = 14d;
            textBlockAddress.Margin = new Thickness(86d, 0, 0, 0);
            textBlockAddress.Text = str_IPAd;
            textBlockAddress.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(61, 61, 61));
            textBlockAddress.FontFamily = new System.Windows.Media.FontFamily("./Resources/Font/LGSmHaR.ttf");

            TextBlock textBlockDeleteItem = new TextBlock();
            textBlockDeleteItem.Height = 24d;
            textBlockDeleteItem.Width = 24d;
            // The negative top margin pulls the 24x24 delete button up into the same row as the
            // text blocks above it.
            textBlockDeleteItem.Margin = new Thickness(210d, -35d, 0d, 0d);
            textBlockDeleteItem.Background = deleteImageBrush;
            textBlockDeleteItem.MouseLeftButtonDown += new MouseButtonEventHandler(this.OnDeletetxtBlockMouseDown);
            textBlockDeleteItem.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnDeletetxtBlockMouseLeftButtonUp);
            textBlockDeleteItem.MouseEnter += OnDeletetxtBlockMouseEnter;
            textBlockDeleteItem.MouseLeave += OnDeletetxtBlockMouseLeave;

            stackpanel.Children.Add(textBlockHName);
            stackpanel.Children.Add(textBlockAddress);
            stackpanel.Children.Add(textBlockDeleteItem);

            // Insert places the row before the item currently at that index. Callers pass 1 to put
            // it at the top of the history section.
            PCListBox.Items.Insert(i_nPositionToInsert, stackpanel);
        }

        /// <summary>
        /// To add the no device text under history head label
        /// </summary>
        private void AddNoDeviceTextUnderHistoryLabel()
        {
            // Builds the NoDevice placeholder. The other methods recognise it only because its
            // first TextBlock's text equals Resources.NoDevice.
            StackPanel stackpanel = new StackPanel();
            stackpanel.Height = 150d;
            stackpanel.Width = 252d;
            stackpanel.Background = System.Windows.Media.Brushes.Transparent;

            TextBlock textBlockHName = new TextBlock();
            textBlockHName.FontSize = 18d;
            textBlockHName.Margin = new Thickness(0d, 60d, 0d, 0d);
            textBlockHName.Text = Dual_Controller_2._0.Properties.Resources.NoDevice;
            textBlockHName.TextAlignment = TextAlignment.Center;
            textBlockHName.Foreground = System.Windows.Media.Brushes.Gray;
            textBlockHName.FontFamily = new System.Windows.Media.FontFamily("./Resources/Font/LGSmHaR.ttf");

            stackpanel.Children.Add(textBlockHName);
            // The placeholder is inserted at index 1 only when the active history list is empty.
            // Otherwise the built panel is discarded.
            if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMainPCMode)
            {
                if (m_lstSubPCHistoryData.Count == 0)
                {
                    PCListBox.Items.Insert(1, stackpanel);
                }
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo.eMobileMode)
            {
                if (m_lstMobileHistoryData.Count == 0)
                {
                    PCListBox.Items.Insert(1, stackpanel);
                }
            }
        }

        /// <summary>
        /// To remove no device text under history head label
        /// </summary>
        private void RemoveNoDeviceTextUnderHistoryLabel()
        {
            // Only index 1 is checked, so this requires at least two items and removes the
            // placeholder only when it sits directly under the history label.
            StackPanel stackpanel = PCListBox.Items.GetItemAt(1) as StackPanel;
            TextBlock textBlock = stackpanel.Children[0] as TextBlock;
            string strText = textBlock.Text;
            if (strText == Dual_Controller_2._0.Properties.Resources.NoDevice)
            {
                PCListBox.Items.RemoveAt(1);
            }
        }

        /// <summary>
        /// To add the no device text under discovery head label
        /// </summary>
        private void AddNoDeviceTextUnderDiscoveryLabel()
        {
            StackPanel stackpanel = new StackPanel();
            stackpanel.Height = 150d;
            stackpanel.Width = 252d;
            stackpanel.Background = System.Windows.Media.Brushes.Transparent;

            TextBlock textBlockHName = new TextBlock();
            textBlockHName.FontSize = 18d;
            textBlockHName.Margin = new Thickness(0d, 60d, 0d, 0d);
            textBlockHName.Text = Dual_Controller_2._0.Properties.Resources.NoDevice;
            textBlockHName.TextAlignment = TextAlignment.Center;
            textBlockHName.Foreground = System.Windows.Media.Brushes.Gray;
            textBlockHName.FontFamily = new System.Windows.Media.FontFamily("./Resources/Font/LGSmHaR.ttf");

            stackpanel.Children.Add(textBlockHName);
            // The placeholder is appended unconditionally. Callers first check whether the
            // Discovered label is the last item, except
            // RemoveDiscoveredDevicesOnMainPCToggleButtonOff, which always appends.
            PCListBox.Items.Add(stackpanel);
        }

        /// <summary>
        /// To remove no device text under discovery head label
        /// </summary>
        private void RemoveNoDeviceTextUnderDiscoveryLabel()
        {
            // Only the last item is checked, matching where AddNoDeviceTextUnderDiscoveryLabel
            // puts the placeholder.
            StackPanel stackpanel = PCListBox.Items.GetItemAt(PCListBox.Items.Count - 1) as StackPanel;
            TextBlock textBlock = stackpanel.Children[0] as TextBlock;
            string strText = textBlock.Text;
            if (strText == Dual_Controller_2._0.Properties.Resources.NoDevice)
            {
                PCListBox.Items.RemoveAt(PCListBox.Items.Count - 1);
            }
        }

        /// <summary>
        /// To Handle the PBP mode Selected
        /// </summary>
        /// <param name="e_SelectedPBPMode">PBP Options</param>
        public bool PBPModeSelected(DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE e_SelectedPBPMode)
        {
            // The enum value is cast to int and used as the starting value of the ref status
            // argument, which SetPBPMode may overwrite.
            int i_nPBPModeRetStatus = (int)e_SelectedPBPMode;
            // m_bPBPSetInProgress is raised before the call and is not cleared in this method.
            m_bPBPSetInProgress = true;
            m_objDDCCICommunication.SetPBPMode(e_SelectedPBPMode, ref i_nPBPModeRetStatus);
            // The status written by SetPBPMode is not examined, and the method returns true
            // whatever it holds.
            return true;
        }
    }
}
