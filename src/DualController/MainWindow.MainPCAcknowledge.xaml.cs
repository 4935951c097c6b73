/*
 * Handles two registered window messages that report how a sub PC answered the main PC: a direct
 * TCP connection status and a connection-request acknowledgement. Each handler decodes its wParam
 * and lParam and checks that the connection manager's app manager is initialized. It then branches
 * on the reported status, resetting the pending-target fields, the UIStatusManager flags, the list
 * colour and dimming state and the TCP client array. Some branches show a PopUpWindow, and some
 * advance m_lstSubPCAutoConnList as a queue. IsResponseFromSamePC tells whether a response came
 * from the sub PC the connection manager last controlled.
 */
using Dual_Controller.ConnecManager;
using Dual_Controller.EdgeHandler;
using Dual_Controller.WindowsMsg;
using Dual_Controller.Win32APIPorting;
using DualDual_Controller.Common;
using static DualDual_Controller.Common.DualControllerCommon;
using T_OS_TYPE = DualDual_Controller.Common.DualControllerCommon.T_E_OS_TYPE;
using Dual_Controller_2._0.UIConstants;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Dual_Controller.DCStackAPI;
using Dual_Controller_2._0.PopUpWindow;
using System.Windows.Interop;
using System.Windows.Automation;

namespace DualController
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
        #region Private Member Function

        /*************************** Start of On_Received_SubPC_Direct_TCP_Connect_Status ********************************************/
        /*!
        * @brief                 On_Received_SubPC_Direct_TCP_Connect_Status
        * @param[in]             WParam,LParam
        * @param[out]            none
        * @return                long
        */

        public long OnRecievedSubPCDirectTCPConnectStatusRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            // wParam carries the status enum value as an integer; any value other than Failed or
            // Success falls through the switch and the handler only returns 0.
            var status = (T_E_DIRECT_TCP_CONNECTION_STATUS)wParam.ToInt32();
            // lParam must point to a null-terminated ANSI string; this address is compared below
            // with the latest controlled sub PC and the pending target, and is then removed from
            // the TCP client array.
            string strMacAddress = Marshal.PtrToStringAnsi(lParam);
            // Queried once and reused; when the app manager is not initialized a failure report
            // changes nothing.
            var bIsAppManagerInitialized = m_objConnectionManager.IsAppManagerInitialized();
            switch (status)
            {
                case T_E_DIRECT_TCP_CONNECTION_STATUS.eDirectConnectionStatusFailed:
                    if (bIsAppManagerInitialized)
                    {
						// PC name entry is re-enabled before deciding which failure case applies,
						// so it ends up enabled whichever branch runs.
						UpdateEnterPCNameStatus(true);
						
					    if (bIsAppManagerInitialized)
					    {
                            // Cleared first so that fields the connection manager does not fill
                            // hold known values before the comparison below.
                            T_S_MASTER_PC_CONNECTION_REQUEST_ACK stActiveControlDeviceInfo = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
                            stActiveControlDeviceInfo.Clear();

                            // Fills the struct with the sub PC currently under control; its
                            // address decides whether this failure is the drop of an established
                            // connection.
                            m_objConnectionManager.GetLatestControlledSubPCStatusInfo(ref stActiveControlDeviceInfo);

                            // The branches are tried in order and at most one runs: established
                            // connection dropped, authentication popup open, pending target
                            // failed, or an Add Sub PC request failed. If none matches, only the
                            // shared cleanup after the chain runs.
                            if(strMacAddress.CompareTo(stActiveControlDeviceInfo.stDeviceConfiguration.ucarrMacAddress) == 0)
                            {
                                //We come here when a connected device is disconnected
					            UIStatusManager.bIsControllingPCInProgress = false;

						        // SendMessage is synchronous, so the window's own hot-key handler
						        // finishes before the active sub PC record is reset below.
						        Win32API.SendMessage(m_Handle, (int)DCWinMsg.WM_DUALCONTROL_HOT_KEY_PRESSED, IntPtr.Zero, IntPtr.Zero);

						        // Clears the connection manager's record of the active sub PC,
						        // passing false as its flag.
						        m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);

                                // Blanks both connected-device labels on the main PC page.
                                UpdateConnectedSubPCDetailsOnMainPCPage("N/A","N/A");

						        // The mode flag is cleared before both file transfer helper
						        // processes are closed, so the UI stops reporting a transfer as
						        // soon as the drop is handled.
						        UIStatusManager.m_stDCCurrentModeInformation.FileTransferStatus = false;
						        m_objConnectionManager.CloseExistingFileTransferServerProcess();
						        m_objConnectionManager.CloseExitsingFileTransferClientProcess();

						        // Returns the dropped device to the uncontrolled state in the
						        // discovered list.
						        UpdatedDiscoveredDeviceStatus(strMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

						        UIStatusManager.bIsControllingPCInProgress = false;

						        // Turns the opacity overlay off, using the position and size kept
						        // in AutoEdgeHandler.
						        SetOpacityWindow(false, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy,
						        AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);

						        // Clearing the pending target means a later failure for this
						        // address will not match the pending-target branch.
						        m_strSubPCstrIPAddress = "";
						        m_SubPCstrHostName = "";
                            }
                            else if (m_bIsAuthenticationPopupShown == true)
                            {
                                //We come here when connection is not possible b'cos some popup was opened in Sub PC
                                CloseAuthenticationOTPPopUp(0);
                                // The popup is closed first and the flag is then reset, so later
                                // BUSY responses from this address are no longer ignored.
                                m_bIsAuthenticationPopupShown = false;
                                UIStatusManager.bIsControllingPCInProgress = false;

                                UpdateEnterPCNameStatus(true);

						        // This case marks the device uncontrolled but does not set the red
						        // status or dim its background.
						        UpdatedDiscoveredDeviceStatus(strMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

						        m_strSubPCstrIPAddress = "";
						        m_SubPCstrHostName = "";
					        }
                            else if (strMacAddress.CompareTo(m_strSubPCstrIPAddress) == 0 && m_bIsAuthenticationPopupShown == false)
                            {
                                // Reached only when the popup flag is false and the failed address
                                // is the one being connected to; the entry is shown red and dimmed
                                // but is not marked uncontrolled.
                                UIStatusManager.bIsControllingPCInProgress = false;

                                ModifyConnectionStatusValueInPCConfigurationList(strMacAddress,(int)T_CONNECTION_STATUS_VALUE.Red);
                                UpdateDimmedImageForSubPCBackground(strMacAddress, true);

                                m_strSubPCstrIPAddress = "";
						        m_SubPCstrHostName = "";
					        }
                            else if (m_bIsAddSubPCInvoked == true)
                            {
                                // The flag is reset before the dialog opens, so the failed Add Sub
                                // PC request is reported only once.
                                m_bIsAddSubPCInvoked = false;
                                ShowShadowWindow();
                                PopUpWindow newFrameRedirection = new PopUpWindow((MainWindow)this, 10, true, "")
                                {
                                    Owner = Application.Current.MainWindow,
                                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                                };
                                // ShowDialog blocks this handler until the user closes popup type
                                // 10, so the red status and dimming below appear only afterwards.
                                newFrameRedirection.ShowDialog();

                                ModifyConnectionStatusValueInPCConfigurationList(strMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                                UpdateDimmedImageForSubPCBackground(strMacAddress, true);
                            }
					
                            // Runs for every failure that gets past the initialization check,
                            // whichever branch matched or if none did.
                            m_nControlMouseUpEventInProgressInPCList = 0;
                            // A direct-TCP failure passes 1 as the first argument; the
                            // acknowledgement handler passes 9, 8, 2 or 3 for its own cases.
                            RemoveIPFromTCPClientArray(strMacAddress, 1, 0);
                        }
                    }
                    break;

                case T_E_DIRECT_TCP_CONNECTION_STATUS.eDirectConnectionStatusSuccess:
					// Success needs no state change beyond releasing the mouse-up guard and
					// re-enabling PC name entry.
					m_nControlMouseUpEventInProgressInPCList = 0;

					UpdateEnterPCNameStatus(true);
                break;
            }

            // The return value is 0 for every status.
            return 0;
        }
        /*************************** End of On_Received_SubPC_Direct_TCP_Connect_Status **********************************************/

        /*************************** Start of OnReceiveMultipleMasterAcknoldgeRegistredMessage ********************************************/
        /*!
         * @brief                 OnReceiveMultipleMasterAcknoldgeRegistredMessage
         * @param[in]             WParam,LParam
         * @param[out]            none
         * @return                long
         */
        public long OnReceiveMultipleMasterAcknoldgeRegistredMessage(IntPtr wParam, IntPtr lParam)
        {
		        // wParam must point to a native structure laid out as
		        // T_S_MASTER_PC_CONNECTION_REQUEST_ACK; the values set by Clear are replaced by
		        // the marshalled copy.
		        T_S_MASTER_PC_CONNECTION_REQUEST_ACK pStatus = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
		        pStatus.Clear();

		        pStatus = (T_S_MASTER_PC_CONNECTION_REQUEST_ACK)Marshal.PtrToStructure(wParam, typeof(T_S_MASTER_PC_CONNECTION_REQUEST_ACK));

                // Takes the marshalled host name's bytes in the system default code page and
                // decodes them as UTF-8, so a UTF-8 name read through the ANSI path becomes
                // readable text inside pStatus.
                byte[] tempByte = Encoding.Default.GetBytes(pStatus.stDeviceConfiguration.ucarrHostName);
                pStatus.stDeviceConfiguration.ucarrHostName = Encoding.UTF8.GetString(tempByte);

                String strHostNameVal = "";
                T_OS_TYPE eOSType = pStatus.stDeviceConfiguration.eOSType;

				T_S_MASTER_PC_CONNECTION_REQUEST_ACK1 pStatusup = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK1();
				pStatusup.Clear();

		        // The same native memory is marshalled a second time with the ACK1 layout to reach
		        // its Test byte field.
		        pStatusup = (T_S_MASTER_PC_CONNECTION_REQUEST_ACK1)Marshal.PtrToStructure(wParam, typeof(T_S_MASTER_PC_CONNECTION_REQUEST_ACK1));

		        // Test is decoded as UTF-16; this string, not the ucarrHostName rewritten above,
		        // is the host name that is saved and moved to the history list later.
		        string strHostName = System.Text.Encoding.Unicode.GetString(pStatusup.stDeviceConfiguration.Test);
		        // The pattern is a literal NUL character, so every NUL, such as padding in a
		        // fixed-size buffer, is removed.
		        string strData = System.Text.RegularExpressions.Regex.Replace(strHostName, "\0", String.Empty);

                strHostNameVal = strData;

		        // Without an initialized app manager the message is decoded but otherwise ignored.
		        var bIsAppManagerInitialized = m_objConnectionManager.IsAppManagerInitialized();
		        if (bIsAppManagerInitialized)
		        {
			        // Computed before any case resets state, so it reflects the sub PC that was
			        // under control when the response arrived.
			        var isSamePCSendingResponse = IsResponseFromSamePC(pStatus);

			        // Any acknowledgement counts as a response: the flag is set and the response
			        // monitor stopped before the status is examined, even for statuses the switch
			        // does not handle.
			        UIStatusManager.m_bIsSubPCResponded = true;
			        m_objMonitorSub_PCResponse.Stop();

			        // Each case resets its own subset of state; CANCEL, BUSY, PIN_APPROVED and
			        // REJECTED also advance the auto-connect queue.
			        switch (pStatus.eConnRequestStatus)
			        {
                        case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_CANCEL:
                        {
					        // A cancelled request closes the authentication popup and returns the
					        // sub PC to uncontrolled, red and dimmed.
					        m_nControlMouseUpEventInProgressInPCList = 0;

					        CloseAuthenticationOTPPopUp(0);
					        m_bIsAuthenticationPopupShown = false;

					        m_strSubPCstrIPAddress = "";
					        m_SubPCstrHostName = "";

					        UIStatusManager.bIsControllingPCInProgress = false;

					        UpdateEnterPCNameStatus(true);

                            UpdatedDiscoveredDeviceStatus(pStatus.stDeviceConfiguration.ucarrMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

                            ModifyConnectionStatusValueInPCConfigurationList(pStatus.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                            UpdateDimmedImageForSubPCBackground(pStatus.stDeviceConfiguration.ucarrMacAddress, true);
                            // A cancelled request passes 9 as the first argument.
                            RemoveIPFromTCPClientArray(pStatus.stDeviceConfiguration.ucarrMacAddress, 9, 0);

                            // The entry whose strIPAddress equals the responding address is
                            // removed, then the new head, if any, is started, so each answer moves
                            // the queue on by one: [A, B, C] answered by A becomes [B, C] and B is
                            // started.
                            if (m_lstSubPCAutoConnList.Count > 0)
                            {
                                T_S_DUALCONTROL_SUBPC_CONNECTION objSubPCConnObj = new T_S_DUALCONTROL_SUBPC_CONNECTION();

                                objSubPCConnObj = m_lstSubPCAutoConnList.Find(x => x.strIPAddress.Equals(pStatus.stDeviceConfiguration.ucarrMacAddress));
                                int nIndex = m_lstSubPCAutoConnList.IndexOf(objSubPCConnObj);
                                if (nIndex > -1)
                                {
                                    m_lstSubPCAutoConnList.RemoveAt(nIndex);
                                }
                                if (m_lstSubPCAutoConnList.Count > 0)
                                {
                                    OnStartControlSubPC(m_lstSubPCAutoConnList[0]);
                                }
                            }
                        }
				        break;
			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_BUSY:
			            {
					        m_nControlMouseUpEventInProgressInPCList = 0;

                            // BUSY is ignored when it comes from the sub PC already being handled:
                            // the pending target while its authentication popup is open, or the
                            // last controlled sub PC while the apply button state is set.
                            var bIsResponseShouldBeProcessed = true;
                            if (m_bIsAuthenticationPopupShown)
                            {
                                if (pStatus.stDeviceConfiguration.ucarrMacAddress.CompareTo(m_strSubPCstrIPAddress) == 0)
                                {
                                    bIsResponseShouldBeProcessed = false;
                                }
                            }
                            else if (m_objConnectionManager.GetApplyButtonStateOnSelectedSubPC())
                            {
                                T_S_DUALCONTROL_SUBPC_CONNECTION stlastActiveSubPC = new T_S_DUALCONTROL_SUBPC_CONNECTION();
                                stlastActiveSubPC.Clear();
                                m_objConnectionManager.GetLastControlledSubPC(ref stlastActiveSubPC);
                                
                                if (pStatus.stDeviceConfiguration.ucarrMacAddress.CompareTo(stlastActiveSubPC.strIPAddress) == 0)
                                {
                                    bIsResponseShouldBeProcessed = false;
                                }
                            }

                            // Runs before the early return, so the address leaves the TCP client
                            // array even when the rest of the response is ignored.
                            RemoveIPFromTCPClientArray(pStatus.stDeviceConfiguration.ucarrMacAddress, 8, 0);

                            if (!bIsResponseShouldBeProcessed)
                            {
                                // Returning here keeps the pending target, the open popup and the
                                // in-progress flag as they were.
                                return 0;
                            }

                            m_strSubPCstrIPAddress = "";
                            m_SubPCstrHostName = "";

                            // Busy popup type 7 is shown only when no other popup is open, and
                            // without blocking, so the state updates below run at once.
                            var bIsAnyPopupWindowOpened = IsAnyPopupWindowOpened();
                            if (!bIsAnyPopupWindowOpened)
                            {
                                ShowShadowWindow();
                                PopUpWindow newFrameRedirection = new PopUpWindow((MainWindow)this, 7, true, "")
                                {
                                    Owner = Application.Current.MainWindow,
                                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                                };
                                newFrameRedirection.Show();
                            }

                            UIStatusManager.bIsControllingPCInProgress = false;

					        UpdateEnterPCNameStatus(true);

					        UpdatedDiscoveredDeviceStatus(pStatus.stDeviceConfiguration.ucarrMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

                            ModifyConnectionStatusValueInPCConfigurationList(pStatus.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                            UpdateDimmedImageForSubPCBackground(pStatus.stDeviceConfiguration.ucarrMacAddress, true);

                            // Same queue step as in CANCEL: drop the answered address, then start
                            // the new head if one remains.
                            if (m_lstSubPCAutoConnList.Count > 0)
                            {
                                T_S_DUALCONTROL_SUBPC_CONNECTION objSubPCConnObj = new T_S_DUALCONTROL_SUBPC_CONNECTION();

                                objSubPCConnObj = m_lstSubPCAutoConnList.Find(x => x.strIPAddress.Equals(pStatus.stDeviceConfiguration.ucarrMacAddress));
                                int nIndex = m_lstSubPCAutoConnList.IndexOf(objSubPCConnObj);
                                if (nIndex > -1)
                                {
                                    m_lstSubPCAutoConnList.RemoveAt(nIndex);
                                }
                                if (m_lstSubPCAutoConnList.Count > 0)
                                {
                                    OnStartControlSubPC(m_lstSubPCAutoConnList[0]);
                                }
                            }
                        }
				        break;
			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_NEW_PIN_AUTHENTICATION:
			        {
				        // The whole response is kept in UIStatusManager for the PIN popup to read.
				        UIStatusManager.pSubPCInfo = pStatus;

                        // The OS type in the stored copy is then overwritten with the value the
                        // connection manager reports.
                        m_objConnectionManager.GetOSType(ref UIStatusManager.pSubPCInfo.stDeviceConfiguration.eOSType);

				        // Cleared before the popup opens so a cancel flag left from an earlier PIN
				        // exchange does not carry over.
				        UIStatusManager.bIsPinTransactionCancelled = false;
				        // Set before the popup opens; CANCEL, REJECTED and TOGGLE_OFF, and the
				        // pending-target cases of the direct-TCP handler, close the popup and
				        // reset this flag.
				        m_bIsAuthenticationPopupShown = true;

				        ShowShadowWindow();
                        PopUpWindow newFrameRedirection = new PopUpWindow((MainWindow)this, 4, true,"")
                        {
                            Owner = Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        };
                        // Show does not block: the handler returns while the user enters the PIN,
                        // and the outcome arrives as a later acknowledgement.
                        newFrameRedirection.Show();
                    }
				        break;
                        case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eNOMASTER_PC_CONNECTION_REQUEST:
			        {
                        // No popup and no red status here; the active sub PC record is reset only
                        // if this response came from it.
                        m_strSubPCstrIPAddress = "";
                        m_SubPCstrHostName = "";

				        if (isSamePCSendingResponse)
				        {
					        m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);
				        }
				        
                        UpdatedDiscoveredDeviceStatus(pStatus.stDeviceConfiguration.ucarrMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

                        UpdateEnterPCNameStatus(true);

				        UIStatusManager.bIsControllingPCInProgress = false;

				        m_nControlMouseUpEventInProgressInPCList = 0;
                    }
				        break;
			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_PIN_APPROVED:
			        {
                        string StringPinValue = string.Format("eMASTERPC_CONNECTION_PIN_APPROVED for IP = {0}", pStatus.stDeviceConfiguration.ucarrMacAddress);
                        npsLogger.Logger.Tracer_Log(StringPinValue);

                        if (bIsAppManagerInitialized)
                        {
                            // The pin passes through its text form; Convert.ToInt32 throws unless
                            // that text is a decimal integer within int range.
                            string strPinValue = UIStatusManager.m_AuthenticationPin.ToString();
                            int pin = Convert.ToInt32(strPinValue);
                            int pinsavedvalue = 0;
                            // Looks up the pin stored for the sub PC's unique ID; pinsavedvalue
                            // stays 0 when no key exists.
                            bool boolvalue = m_objConnectionManager.IsKeyExists(pStatus.stDeviceConfiguration.ucarrUniqueID, ref pinsavedvalue);
                            // The stored key is replaced only when it is missing or different:
                            // saved 1234 with current 5678 deletes "1234" and saves "5678", while
                            // saved 5678 leaves storage untouched. With no key, DeleteKey receives
                            // "0".
                            if (boolvalue == false || (pin != pinsavedvalue))
                            {
                                string strPinSavedValue = string.Format("{0}", pinsavedvalue);
                                m_objConnectionManager.DeleteKey(pStatus.stDeviceConfiguration.ucarrUniqueID, strPinSavedValue);
                                m_objConnectionManager.SaveKeyInformation(ref pStatus.stDeviceConfiguration.ucarrUniqueID,strPinValue);
                            }

                            // Records the address, the OS type as an int, the host name decoded
                            // from Test, and the unique ID.
                            m_objConnectionManager.SaveSubPCInfo(pStatus.stDeviceConfiguration.ucarrMacAddress, (int)pStatus.stDeviceConfiguration.eOSType, strHostNameVal, pStatus.stDeviceConfiguration.ucarrUniqueID);

                            UIStatusManager.bIsControllingPCInProgress = false;

                            UpdateEnterPCNameStatus(true);
                        }

                        // Receives pStatus with its host name already re-decoded through UTF-8.
                        MoveControlledSubPCFromDiscoveredToHistoryList(strHostNameVal, pStatus);//updating latest connected pc in TCP client

                        // Adds the approved address to the connection manager's pinger list.
                        m_objConnectionManager.AddIPToPingerList(pStatus.stDeviceConfiguration.ucarrMacAddress);

                        m_strSubPCstrIPAddress = "";
                        m_SubPCstrHostName = "";

                        // Hides the shadow background that was shown together with the PIN popup.
                        CollapseShadowBackgroudVisibility();

                        // Same queue step as in CANCEL, done after the approved sub PC has been
                        // recorded.
                        if (m_lstSubPCAutoConnList.Count > 0)
                        {
                            T_S_DUALCONTROL_SUBPC_CONNECTION objSubPCConnObj = new T_S_DUALCONTROL_SUBPC_CONNECTION();

                            objSubPCConnObj = m_lstSubPCAutoConnList.Find(x => x.strIPAddress.Equals(pStatus.stDeviceConfiguration.ucarrMacAddress));
                            int nIndex = m_lstSubPCAutoConnList.IndexOf(objSubPCConnObj);
                            if (nIndex > -1)
                            {
                                m_lstSubPCAutoConnList.RemoveAt(nIndex);
                            }
                            if(m_lstSubPCAutoConnList.Count >0)
                            {
                                OnStartControlSubPC(m_lstSubPCAutoConnList[0]);
                            }
                        }

                        // InstallHookingAgain runs last, after every UI, storage and queue update
                        // for the approval.
                        DCAppManagerWrapper.InstallHookingAgain();
				    }
				        break;

			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_REJECTED:
			            {
					        if (bIsAppManagerInitialized)
					        {
						        // A rejection closes the OTP popup with argument 4, unlike the 0
						        // used by CANCEL and TOGGLE_OFF.
						        CloseAuthenticationOTPPopUp(4);
                                m_bIsAuthenticationPopupShown = false;
                                // The active record and connected labels are cleared only when the
                                // rejecting sub PC is the one recorded as controlled.
                                if (isSamePCSendingResponse)
						        {
							        m_objConnectionManager.ReSetActiveSubPCIPAddressOnConnectionReject(false);
                                    UpdateConnectedSubPCDetailsOnMainPCPage("N/A", "N/A");
                                }

						        UpdatedDiscoveredDeviceStatus(pStatus.stDeviceConfiguration.ucarrMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

                                UIStatusManager.bIsControllingPCInProgress = false;
						        m_nControlMouseUpEventInProgressInPCList = 0;

						        // Shown modally and without ShowShadowWindow, unlike TOGGLE_OFF;
						        // the cleanup below waits until the popup is closed.
						        PopUpWindow newFrameRedirection = new PopUpWindow((MainWindow)this, 10, true, "")
						        {
							        Owner = Application.Current.MainWindow,
							        WindowStartupLocation = WindowStartupLocation.CenterOwner
						        };
						        newFrameRedirection.ShowDialog();

						        UpdateEnterPCNameStatus(true);

						        m_strSubPCstrIPAddress = "";
						        m_SubPCstrHostName = "";

                                ModifyConnectionStatusValueInPCConfigurationList(pStatus.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                                UpdateDimmedImageForSubPCBackground(pStatus.stDeviceConfiguration.ucarrMacAddress, true);
                                // A rejection passes 2 as the first argument.
                                RemoveIPFromTCPClientArray(pStatus.stDeviceConfiguration.ucarrMacAddress, 2, 0);

                                if (m_lstSubPCAutoConnList.Count > 0)
                                {
                                    T_S_DUALCONTROL_SUBPC_CONNECTION objSubPCConnObj = new T_S_DUALCONTROL_SUBPC_CONNECTION();

                                    objSubPCConnObj = m_lstSubPCAutoConnList.Find(x => x.strIPAddress.Equals(pStatus.stDeviceConfiguration.ucarrMacAddress));
                                    int nIndex = m_lstSubPCAutoConnList.IndexOf(objSubPCConnObj);
                                    if (nIndex > -1)
                                    {
                                        m_lstSubPCAutoConnList.RemoveAt(nIndex);
                                    }
                                    if (m_lstSubPCAutoConnList.Count > 0)
                                    {
                                        OnStartControlSubPC(m_lstSubPCAutoConnList[0]);
                                    }
                                }
                            }
				        }
				        break;
			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_REQUEST_MAX_CONNECTION:
                        {
                            // Only the address is removed, with 3 as the first argument; the
                            // pending target, in-progress flag and PC name entry are left as they
                            // were.
                            RemoveIPFromTCPClientArray(pStatus.stDeviceConfiguration.ucarrMacAddress, 3, 0);
                        }
				        break;
			            case T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eMASTERPC_CONNECTION_TOGGLE_OFF:
			        {
                        // Resets the same state as CANCEL, but shows a modal popup and neither
                        // removes the address from the TCP client array nor advances the queue.
                        CloseAuthenticationOTPPopUp(0);
                        m_bIsAuthenticationPopupShown = false;

                        m_strSubPCstrIPAddress = "";
                        m_SubPCstrHostName = "";

                        UIStatusManager.bIsControllingPCInProgress = false;

                        UpdateEnterPCNameStatus(true);

                        UpdatedDiscoveredDeviceStatus(pStatus.stDeviceConfiguration.ucarrMacAddress, T_E_Sub_PC_Status.eSubPC_UnControlled);

                        ShowShadowWindow();
                        PopUpWindow newFrameRedirection = new PopUpWindow((MainWindow)this, 10, true, "")
                        {
					        Owner = Application.Current.MainWindow,
					        WindowStartupLocation = WindowStartupLocation.CenterOwner
				        };
				        // Blocks until the popup is closed, so the red status and dimming are
				        // applied afterwards.
				        newFrameRedirection.ShowDialog();


                        ModifyConnectionStatusValueInPCConfigurationList(pStatus.stDeviceConfiguration.ucarrMacAddress, (int)T_CONNECTION_STATUS_VALUE.Red);
                        UpdateDimmedImageForSubPCBackground(pStatus.stDeviceConfiguration.ucarrMacAddress, true);
                    }
				        break;
			        }
		        }

            // The return value is 0 for every status, including the early BUSY return.
            return 0;
        }
		/*************************** End of OnReceiveMultipleMasterAcknoldgeRegistredMessage ********************************************/

		private bool IsResponseFromSamePC(T_S_MASTER_PC_CONNECTION_REQUEST_ACK i_stSubPCInfo)
		{
			// Stays false unless the comparison below finds a match.
			bool bIsIPAddressMatch = false;

            T_S_MASTER_PC_CONNECTION_REQUEST_ACK stActiveControlDeviceInfo = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK();
            stActiveControlDeviceInfo.Clear();

            // Reads the sub PC the connection manager last recorded as controlled.
            m_objConnectionManager.GetLatestControlledSubPCStatusInfo(ref stActiveControlDeviceInfo);

            // False when no controlled address is recorded; otherwise string.CompareTo, a
            // culture-sensitive comparison, must return 0 for the two addresses to count as the
            // same PC.
            if (stActiveControlDeviceInfo.stDeviceConfiguration.ucarrMacAddress != null && 
                i_stSubPCInfo.stDeviceConfiguration.ucarrMacAddress.CompareTo(stActiveControlDeviceInfo.stDeviceConfiguration.ucarrMacAddress) == 0)
            {
				bIsIPAddressMatch = true;
			}

			return bIsIPAddressMatch;
		}

        #endregion

	}

}
