using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Net;
using System.Windows.Media.Effects;
using System.Net.Sockets;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.IO;
//-------------Dual_Controller-----------------//
using Dual_Controller.WindowsMsg;
using Dual_Controller.ConnecManager;
using Dual_Controller.Win32APIPorting;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.EdgeHandler;
using Dual_Controller.DCNetworkCardInfo;
using DualDual_Controller.Common;
using static DualDual_Controller.Common.DualControllerCommon;
//---------------------------------------------//
//-------------Dual_Controller_2.0-------------//
using Dual_Controller_2._0.PopUpWindow;
using Dual_Controller_2._0.UIConstants;
//---------------------------------------------//


namespace DualController 
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        //On receiving drag and drop registered message
        private Int64 OnRecievedDagAndDropToDrawWndRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            // lRet stays 1 on every path, so the caller gets the same result whether the drop
            // window was shown, hidden or not notified at all.
            Int64 lRet = 1;
            // wParam carries the drag state. Only the value 1 can show the drop window; any other
            // value ends in the hide notification with code 2.
            int nMouseDragDrop = (int)wParam;
            // Until the app manager is initialized there is no edge map or connection data, so the
            // message is dropped and the drop window is not notified at all.
            if (!m_objConnectionManager.IsAppManagerInitialized())
            {
                return lRet;
            }
           
            //If PC Sequence is reversed, then ignore the drag and drop feature
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
            {
                // This check runs only in main PC mode. When ConnectionManager reports the
                // previous hot-key control state as true, the method returns before any show or
                // hide notification is sent. Sub PC mode skips the check.
                bool bPCIDArrangementStatus = ConnectionManager.GetPreviousHotKeyControlState();
                if (bPCIDArrangementStatus == true)
                {
                    return lRet;
                }
            }
            // These stay zero when no usable edge is found, so the hide notification carries an
            // empty rectangle.
            int nPopupWindowAppPositionX = 0;
            int nPopupWindowAppPositionY = 0;
            int nPopupWindowAppWidth = 0;
            int nPopupWindowAppHeight = 0;

            Win32API.Win32Point MousePoint;
            MousePoint = new Win32API.Win32Point();

            // GetCursorPos fills MousePoint with the cursor position in screen coordinates, which
            // the edge test below needs.
            Win32API.GetCursorPos(ref MousePoint);
            bool bShowPopUpWindow = false;
            // Starts at e_CENTER and is overwritten through the ref parameter when the edge test
            // finds an edge.
            int bMouseEdgePosition = (int)T_E_FRAME_DIRECTION.e_CENTER;
            Win32API.RECT stWorkingArea;
            stWorkingArea = new Win32API.RECT();

            Win32API.RECT stPrimaryRect;
            stPrimaryRect = new Win32API.RECT();
            stPrimaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

            // The edge handler returns whether the cursor is at an edge where a drop is allowed.
            // Through ref it also fills the edge direction and the working-area rectangle that the
            // drop window is sized to.
            bool bIsMouseAtEdge = AutoEdgeHandler.IsDragDropAllowedInPrimaryMonitor(MousePoint, ref bMouseEdgePosition, ref stWorkingArea);

            T_E_FRAME_DIRECTION eMouseEdgeDirection = (T_E_FRAME_DIRECTION)bMouseEdgePosition;

            if (bIsMouseAtEdge)
            {
                // Being at an edge is not enough: a PC must also exist beyond that edge, either
                // mapped and active in main PC mode or listed among the surrounding edges in sub
                // PC mode.
                bIsMouseAtEdge = IsAnyPCExistsToDrawDragDropWindow(eMouseEdgeDirection);
            }

            if (bIsMouseAtEdge)
            {
                bShowPopUpWindow = true;
                // The direction is kept in a field because the hide branch below also sends
                // m_nDragDropDirection. A hide therefore reports the last edge that had a PC, not
                // the current cursor position.
                m_nDragDropDirection = eMouseEdgeDirection;
                nPopupWindowAppPositionX = stWorkingArea.Left;
                nPopupWindowAppPositionY = stWorkingArea.Top;
                
                // Converts the edge rectangle to position plus size. For example, Left 1920 and
                // Right 3840 give a width of 1920, and Top 0 with Bottom 1080 gives a height of
                // 1080.
                nPopupWindowAppWidth = stWorkingArea.Right - stWorkingArea.Left;
                nPopupWindowAppHeight = stWorkingArea.Bottom - stWorkingArea.Top;
            }          
            // bShowPopUpWindow is only ever set together with a true bIsMouseAtEdge, so the drop
            // window is shown only when both edge checks passed and wParam was 1.
            if (bShowPopUpWindow == true && bIsMouseAtEdge != false && nMouseDragDrop == 1)
            {
                int nFileDragDrop = 1;
                NotifyToShowHideDragDropWindowForFileTransfer(nFileDragDrop, (int)m_nDragDropDirection, nPopupWindowAppPositionX, nPopupWindowAppPositionY, nPopupWindowAppWidth, nPopupWindowAppHeight);
            }
            else
            {
                // Code 2 asks the drop window to hide, for example when the drag left the edge or
                // wParam was not 1.
                int nFileUnknown = 2;
                NotifyToShowHideDragDropWindowForFileTransfer(nFileUnknown, (int)m_nDragDropDirection,nPopupWindowAppPositionX, nPopupWindowAppPositionY, nPopupWindowAppWidth, nPopupWindowAppHeight);
            }

            return lRet;
        }

        //On receiving Master PC's file transger registered message
        private Int64 OnRecievedMasterPCFileTransferToSubPCRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            Int64 lRet = 1;
            string strLog = "";
            T_S_SHARE_DRAG_FILE_TRANSFER_INFO NotifyFileTraferSharedInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
            NotifyFileTraferSharedInfo.InitializeInfo();
            // PtrToStructure replaces the defaults from InitializeInfo with the sender's data.
            // lParam must point to a structure with this layout for as long as this call runs.
            NotifyFileTraferSharedInfo = (T_S_SHARE_DRAG_FILE_TRANSFER_INFO)Marshal.PtrToStructure(lParam, typeof(T_S_SHARE_DRAG_FILE_TRANSFER_INFO));


            strLog = string.Format("OnRecievedMasterPCFileTransferToSubPCRegisteredMessage ->Entering with Info -> m_nFileTranferActionType:[{0}], m_nFileTransferInfoType:[{1}], m_szSourceIPAddress:[{2}], m_szDestinationIPAddress:[{3}], m_szUniqueAddress:[{4}]",
                 NotifyFileTraferSharedInfo.m_nFileTranferActionType,
                 NotifyFileTraferSharedInfo.m_nFileTransferInfoType,
                 NotifyFileTraferSharedInfo.m_szSourceIPAddress,
                 NotifyFileTraferSharedInfo.m_szDestinationIPAddress,
                 NotifyFileTraferSharedInfo.m_szUniqueAddress);
            npsLogger.Logger.Tracer_Log(strLog);

            //Confirmation for Source to store Destination PC name to display file transfer info
            if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_CopyAck)
            {
                string strDestinationSubPCName = NotifyFileTraferSharedInfo.m_szUniqueAddress;
                if (strDestinationSubPCName == "0")
                {
                    m_strFileTransferSubPCDisplayName = Dual_Controller_2._0.Properties.Resources.MainPC;
                }
                else
                {
                    // For example, m_szUniqueAddress "3" gives the SubPC resource text followed by
                    // " 3". GetFileTransferPCNamePair shows this name in sub PC mode.
                    m_strFileTransferSubPCDisplayName = Dual_Controller_2._0.Properties.Resources.SubPC + " " + strDestinationSubPCName;
                }

                // Remembers the destination IP for the transfer that this source PC is about to
                // run.
                m_strFileTransferDestinationPCIPAddress = NotifyFileTraferSharedInfo.m_szDestinationIPAddress;
                strLog = string.Format("OnRecievedMasterPCFileTransferToSubPCRegisteredMessage ->eFileType_CopyAck Destination Sub PC name Info -> strDestinationSubPCName:[{0}]",
                           strDestinationSubPCName);
                npsLogger.Logger.Tracer_Log(strLog);
            }
            else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileProcessRestrict)
            {
                // The main PC sends eFileProcessRestrict when it refuses a transfer. The try-again
                // balloon is always shown here.
                string strTryAgain = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                ShowBalloonMessage(strTryAgain, "Dual Controller", 1000);
                // The main PC marks a refused drag and drop with eCopyFile and a refused paste
                // with ePasteFolder, so only a refused drag and drop cancels the sub PC transfer
                // here.
                if (NotifyFileTraferSharedInfo.m_nFileTranferActionType == (int)T_E_FILE_TRANSFER_ACTION.eCopyFile)
                {
                    CancelSubPCPCFileTransfer();
                }

               

            }
            else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_PasteAck)//Tell source PC to start file transfer
            {
                strLog = string.Format("OnRecievedMasterPCFileTransferToSubPCRegisteredMessage ->eFileType_PasteAck Info -> stFileTraferSharedInfo.m_nFileTransferInprogress:[{0}]",
                         NotifyFileTraferSharedInfo.m_nFileTransferInprogress);
                npsLogger.Logger.Tracer_Log(strLog);

                // The value 0 selects the clipboard-paste path. The acknowledgement structure is
                // handed straight to the paste handler, which starts pulling the files from the
                // source it names.
                m_nFileMouseDragDrop = 0;
                OnReceiveClipboardPasteRegistredMessage(m_nFileMouseDragDrop, NotifyFileTraferSharedInfo);

                strLog = string.Format("OnRecievedMasterPCFileTransferToSubPCRegisteredMessage -> Starting file transfer  eFileType_PasteAck Info -> stFileTraferSharedInfo.m_nFileTransferInprogress:[{0}]",
                         NotifyFileTraferSharedInfo.m_nFileTransferInprogress);
                npsLogger.Logger.Tracer_Log(strLog);
            }
            else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDrop)
            {
                m_nFileMouseDragDrop = 1;
                // The paste handler reads the transfer it starts from the shared info.
                m_stFileTransferSharedInfo = NotifyFileTraferSharedInfo;
                // SendMessage to this window's own handle is synchronous, so the paste handler has
                // finished with the stored shared info before this method returns.
                Win32API.SendMessage(m_Handle, (int)DCWinMsg.WM_FILEMANAGER_RECEIVE_PASTE_CLIPBOARD_MESSAGE_FROM_TCP_QUEUE, (IntPtr)m_nFileMouseDragDrop, IntPtr.Zero);
            }
            return lRet;
        }

        //Get the destination PC IP address mapped to the drop direction of the source PC
        private string GetMappedIPAddressForDestinationPCForDragAndDrop(string strSourceIPAddress, int nDropFileDirection)
        {
            // The key is built from the source PC's IP address and the drop direction, and is
            // looked up in the connection manager's edge dictionary. If nothing is mapped, the
            // result stays empty, which the drag-drop handler treats as having no destination.
            string strKeyDirection = AutoEdgeHandler.GetKeyForGivenDirection(strSourceIPAddress, (T_E_FRAME_DIRECTION)nDropFileDirection);
            string strDestinationIPAddress = "";
            m_objConnectionManager.GetValueFromDictionaryForGivenKey(strKeyDirection, ref strDestinationIPAddress);

            string strMainPCIPAddress = "";
            string strSubPCIPAddress = "";
            m_objConnectionManager.GetControlledMainPCAndSubPCIPAddress(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode, ref strMainPCIPAddress, ref strSubPCIPAddress);
            return strDestinationIPAddress;
        }

        //On receiving source PC's file transger registered message
        private Int64 OnRecievedSubPCFileTransferToMasterPCRegisteredMessage(IntPtr wParam, IntPtr lParam)
        {
            Int64 lRet = 1;
            string strLog = "";
            T_S_SHARE_DRAG_FILE_TRANSFER_INFO NotifyFileTraferSharedInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
            NotifyFileTraferSharedInfo.InitializeInfo();
            // The same marshalling rule applies here: lParam must hold a valid structure of this
            // type while the call runs.
            NotifyFileTraferSharedInfo = (T_S_SHARE_DRAG_FILE_TRANSFER_INFO)Marshal.PtrToStructure(lParam, typeof(T_S_SHARE_DRAG_FILE_TRANSFER_INFO));

            strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> Entering with Master PC received File Transfer Info -> m_nFileTranferActionType:[{0}], m_nFileTransferInfoType:[{1}], m_szSourceIPAddress:[{2}], m_szDestinationIPAddress:[{3}], m_szUniqueAddress:[{4}]",
                                    NotifyFileTraferSharedInfo.m_nFileTranferActionType,
                                    NotifyFileTraferSharedInfo.m_nFileTransferInfoType,
                                    NotifyFileTraferSharedInfo.m_szSourceIPAddress,
                                    NotifyFileTraferSharedInfo.m_szDestinationIPAddress,
                                    NotifyFileTraferSharedInfo.m_szUniqueAddress);
            npsLogger.Logger.Tracer_Log(strLog);

            // A Copy message starts a clipboard transfer. InitializeInfo first clears anything
            // left from an earlier transfer. Only the source IP, action and info type are then
            // kept, and the later Paste message relies on the source IP being set here.
            if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Copy)
            {
                //To store file transfer info
                m_stFileTransferSharedInfo.InitializeInfo();
                m_stFileTransferSharedInfo.m_szSourceIPAddress = NotifyFileTraferSharedInfo.m_szSourceIPAddress;
                m_stFileTransferSharedInfo.m_nFileTranferActionType = NotifyFileTraferSharedInfo.m_nFileTranferActionType;
                m_stFileTransferSharedInfo.m_nFileTransferInfoType = NotifyFileTraferSharedInfo.m_nFileTransferInfoType;

                strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> eFileType_Copy Transfer Info stored in Main PC for source PC m_stFileTransferSharedInfo.m_szSourceIPAddress:[{0}]", m_stFileTransferSharedInfo.m_szSourceIPAddress);
                npsLogger.Logger.Tracer_Log(strLog);
            }
            else
            {
                // PasteStart arrives while a drag is over an edge. The main PC only resolves the
                // destination and replies with a CopyAck, so the source can show the destination
                // name. No transfer starts at this step.
                if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDrop_PasteStart)
                {
                    string strDestinationIPAddress = GetMappedIPAddressForDestinationPCForDragAndDrop(NotifyFileTraferSharedInfo.m_szSourceIPAddress, NotifyFileTraferSharedInfo.eDragFileDirection);
                    T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedDragDropPasteInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                    stFileTraferSharedDragDropPasteInfo.InitializeInfo();
                    stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress = NotifyFileTraferSharedInfo.m_szSourceIPAddress;
                    stFileTraferSharedDragDropPasteInfo.eDragFileDirection = NotifyFileTraferSharedInfo.eDragFileDirection;
                    stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress = strDestinationIPAddress;
                    // Saved so that a later DragDrop message from a non-Mac source can reuse this
                    // destination without mapping the direction again.
                    m_strFileTransferDestinationPCIPAddress = strDestinationIPAddress;

                    string strDestinationSubPCName = "";
                    // When the destination is another PC, its name is its priority from the
                    // configuration list, as text. The name stays empty if the IP address is not
                    // found in the list.
                    if (m_objDCNetworkCardInfo.GetCurrentIPAddress() != strDestinationIPAddress)
                    {
                        foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION getSubPCData in m_lstPCConfigurationSubPCData)
                        {
                            if (getSubPCData.strSubPCIPAddr == strDestinationIPAddress)
                            {
                                strDestinationSubPCName = getSubPCData.nSubPCPriority.ToString();
                                break;
                            }
                        }
                        stFileTraferSharedDragDropPasteInfo.m_szUniqueAddress = strDestinationSubPCName;
                    }
                    else
                    {
                        strDestinationSubPCName = MainPCName.Text;
                        // "0" tells the source PC that the destination is the main PC. The source
                        // handler turns it into the main PC resource name.
                        stFileTraferSharedDragDropPasteInfo.m_szUniqueAddress = "0";

                        //Condition for single monitor
                        stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress = m_objDCNetworkCardInfo.GetCurrentIPAddress();
                    }

                    stFileTraferSharedDragDropPasteInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_CopyAck;

                    // The reply goes to the source PC, which handles it as the CopyAck case of the
                    // master-to-sub handler.
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress, stFileTraferSharedDragDropPasteInfo);
                }
                else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_DragDrop)
                {
                    // Only the direction and source are copied into the shared info, without
                    // InitializeInfo. The action type from an earlier Copy therefore stays and is
                    // reused in the acknowledgement below.
                    m_stFileTransferSharedInfo.eDragFileDirection = NotifyFileTraferSharedInfo.eDragFileDirection;
                    m_stFileTransferSharedInfo.m_szSourceIPAddress = NotifyFileTraferSharedInfo.m_szSourceIPAddress;

                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> eFileType_DragDrop received in Main PC-> stFileTraferSharedInfo.eDragFileDirection:[{0}], stFileTraferSharedInfo.m_szSourceIPAddress:[{1}]",
                                                NotifyFileTraferSharedInfo.eDragFileDirection,
                                                NotifyFileTraferSharedInfo.m_szSourceIPAddress);
                    npsLogger.Logger.Tracer_Log(strLog);

                    string strDestinationIPAddress = "";
                    // For Mac sources the destination is mapped from the direction now. For other
                    // sources it comes from the address saved when PasteStart was handled.
                    if (IsSubPCMacOS(NotifyFileTraferSharedInfo.m_szSourceIPAddress))
                    {
                        strDestinationIPAddress = GetMappedIPAddressForDestinationPCForDragAndDrop(m_stFileTransferSharedInfo.m_szSourceIPAddress, m_stFileTransferSharedInfo.eDragFileDirection);
                    }
                    else
                    {
                        strDestinationIPAddress = m_strFileTransferDestinationPCIPAddress;
                    }
                    // When there is no destination, the drop is only logged. No message is sent to
                    // any PC and no entry is added to the transfer map.
                    if (strDestinationIPAddress == null || strDestinationIPAddress == "")
                    {
                        strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> eFileType_DragDrop received in Main PC-> strDestinationIPAddress is null. Hence File Transfer is not started..", strDestinationIPAddress);
                        npsLogger.Logger.Tracer_Log(strLog);
                        return lRet;
                    }
                    m_stFileTransferSharedInfo.m_szDestinationIPAddress = strDestinationIPAddress;
                    // A false result rejects this drop. The source gets eFileProcessRestrict with
                    // the eCopyFile action, which makes it cancel the transfer. Nothing is sent
                    // when source and destination are the same PC or when the source is this PC.
                    bool bIsFileTransferProcessRestrict = IsNextDragDropAllowedWithSourceOrDestination(m_stFileTransferSharedInfo.m_szDestinationIPAddress, m_stFileTransferSharedInfo.m_szSourceIPAddress);
                    if (!bIsFileTransferProcessRestrict)
                    {
                        //Retry only if both distination and sources are not same
                        if (m_stFileTransferSharedInfo.m_szDestinationIPAddress != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                        {
                            if (m_objDCNetworkCardInfo.GetCurrentIPAddress() != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                            {

                                T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedDragDropCancelInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                                stFileTraferSharedDragDropCancelInfo.InitializeInfo();
                                stFileTraferSharedDragDropCancelInfo.m_nFileTranferActionType = (int)T_E_FILE_TRANSFER_ACTION.eCopyFile;
                                stFileTraferSharedDragDropCancelInfo.m_szDestinationIPAddress = m_stFileTransferSharedInfo.m_szDestinationIPAddress;
                                stFileTraferSharedDragDropCancelInfo.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;

                                // The try-again text travels in m_szUniqueAddress, but the
                                // receiving handler shows its own resource string.
                                stFileTraferSharedDragDropCancelInfo.m_szUniqueAddress = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                                stFileTraferSharedDragDropCancelInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileProcessRestrict;
                                m_objConnectionManager.SendFileTranferInfoToConnectedPC(m_stFileTransferSharedInfo.m_szSourceIPAddress, stFileTraferSharedDragDropCancelInfo);
                            }
                        }
                        return lRet;
                    }

                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> eFileType_DragDrop received in Main PC-> strDestinationIPAddress:[{0}]", strDestinationIPAddress);
                    npsLogger.Logger.Tracer_Log(strLog);

                    // The acknowledgement is built from the shared info, so the destination set
                    // just above and the action type stored earlier travel with it.
                    T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedDragDropPasteInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                    stFileTraferSharedDragDropPasteInfo.InitializeInfo();
                    stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;
                    stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress = m_stFileTransferSharedInfo.m_szDestinationIPAddress;
                    stFileTraferSharedDragDropPasteInfo.m_nFileTranferActionType = m_stFileTransferSharedInfo.m_nFileTranferActionType;
                    stFileTraferSharedDragDropPasteInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_PasteAck;

                    string strDestinationSubPCName = "";
                    // A remote destination gets the PasteAck and starts pulling the files itself.
                    // When this PC is the destination, the paste handler is called directly with
                    // the drag-drop flag set to 1.
                    if (m_objDCNetworkCardInfo.GetCurrentIPAddress() != stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress)
                    {
                        m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress, stFileTraferSharedDragDropPasteInfo);
                        foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION getSubPCData in m_lstPCConfigurationSubPCData)
                        {
                            if (getSubPCData.strSubPCIPAddr == m_stFileTransferSharedInfo.m_szDestinationIPAddress)
                            {
                                strDestinationSubPCName = getSubPCData.nSubPCPriority.ToString();
                                break;
                            }
                        }
                        stFileTraferSharedDragDropPasteInfo.m_szUniqueAddress = strDestinationSubPCName;
                    }
                    else
                    {
                        m_nFileMouseDragDrop = 1;
                        OnReceiveClipboardPasteRegistredMessage(m_nFileMouseDragDrop, stFileTraferSharedDragDropPasteInfo);
                        
                        strDestinationSubPCName = "0";
                        stFileTraferSharedDragDropPasteInfo.m_szUniqueAddress = strDestinationSubPCName;
                    }

                    // The same structure is reused: its type is switched to CopyAck and it is sent
                    // to the source PC. The name it carries is "0" for this PC, or the priority
                    // number found above.
                    stFileTraferSharedDragDropPasteInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_CopyAck;
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress, stFileTraferSharedDragDropPasteInfo);

                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> Send Destination PC name to source PC in Drag & Drop stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress:[{0}] as strDestinationSubPCName:[{1}]",
                                          stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress,
                                          strDestinationSubPCName);
                    npsLogger.Logger.Tracer_Log(strLog);

                    if (!m_DictonaryFileTransferInfo.ContainsKey(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress))
                    {
                        m_stFileTransferSharedInfo.m_nFileTransferInprogress = 0;
                        stFileTraferSharedDragDropPasteInfo.m_nFileTransferInprogress = m_stFileTransferSharedInfo.m_nFileTransferInprogress;
                        m_DictonaryFileTransferInfo.Add(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress, stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress);
                    }
                    
                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> Send File Transfer Paste Ack on Drag & Drop to stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress:[{0}]",
                                           stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress);
                    npsLogger.Logger.Tracer_Log(strLog);
                }
                else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Paste)
                {
                    // A Paste with no preceding Copy leaves the source address empty, so there is
                    // nothing to transfer and the message is ignored.
                    if (m_stFileTransferSharedInfo.m_szSourceIPAddress.Length <= 0) 
                    {
                        return lRet;
                    }
                    // The destination is the PC where the user pasted, as reported in the Paste
                    // message.
                    m_stFileTransferSharedInfo.m_szDestinationIPAddress = NotifyFileTraferSharedInfo.m_szDestinationIPAddress;
                    // The rejection follows the drag-drop rules, with two differences: the source
                    // is told with the ePasteFolder action, and when the source is this PC the
                    // try-again balloon is shown locally instead.
                    bool bIsFileTransferProcessRestrict = IsNextDragDropAllowedWithSourceOrDestination(m_stFileTransferSharedInfo.m_szDestinationIPAddress, m_stFileTransferSharedInfo.m_szSourceIPAddress);
                    if (!bIsFileTransferProcessRestrict)
                    {

                        //Retry only if both distination and sources are not same
                        if (m_stFileTransferSharedInfo.m_szDestinationIPAddress != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                        {
                            if (m_objDCNetworkCardInfo.GetCurrentIPAddress() != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                            {
                                T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedDragDropCancelInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                                stFileTraferSharedDragDropCancelInfo.InitializeInfo();
                                stFileTraferSharedDragDropCancelInfo.m_nFileTranferActionType = (int)T_E_FILE_TRANSFER_ACTION.ePasteFolder;
                                stFileTraferSharedDragDropCancelInfo.m_szDestinationIPAddress = m_stFileTransferSharedInfo.m_szDestinationIPAddress;
                                stFileTraferSharedDragDropCancelInfo.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;

                                stFileTraferSharedDragDropCancelInfo.m_szUniqueAddress = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                                stFileTraferSharedDragDropCancelInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileProcessRestrict;

                                m_objConnectionManager.SendFileTranferInfoToConnectedPC(m_stFileTransferSharedInfo.m_szSourceIPAddress, stFileTraferSharedDragDropCancelInfo);

                            }
                            else
                            {
                                string strTryAgain = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                                ShowBalloonMessage(strTryAgain, "Dual Controller", 1000);
                            }

                        }

                        return lRet;
                    }
                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> With Master PC received File Transfer Info eFileType_Paste -> m_stFileTransferSharedInfo.m_szDestinationIPAddress:[{0}]",
                                            m_stFileTransferSharedInfo.m_szDestinationIPAddress);
                    npsLogger.Logger.Tracer_Log(strLog);

                    T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedPasteInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
                    stFileTraferSharedPasteInfo.InitializeInfo();
                    stFileTraferSharedPasteInfo.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;
                    stFileTraferSharedPasteInfo.m_szDestinationIPAddress = NotifyFileTraferSharedInfo.m_szDestinationIPAddress;
                    stFileTraferSharedPasteInfo.m_nFileTranferActionType = m_stFileTransferSharedInfo.m_nFileTranferActionType;
                    stFileTraferSharedPasteInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_PasteAck;
                    // The PasteAck goes to the destination PC, which starts the transfer from the
                    // source named in it.
                    m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedPasteInfo.m_szDestinationIPAddress, stFileTraferSharedPasteInfo);

                    if (!m_DictonaryFileTransferInfo.ContainsKey(stFileTraferSharedPasteInfo.m_szDestinationIPAddress))
                    {
                        m_stFileTransferSharedInfo.m_nFileTransferInprogress = 0;
                        stFileTraferSharedPasteInfo.m_nFileTransferInprogress = m_stFileTransferSharedInfo.m_nFileTransferInprogress;
                        m_DictonaryFileTransferInfo.Add(stFileTraferSharedPasteInfo.m_szDestinationIPAddress, stFileTraferSharedPasteInfo.m_szSourceIPAddress);
                    }

                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> Send File Transfer Past Ack to stFileTraferSharedPasteInfo.m_szDestinationIPAddress:[{0}]",
                        stFileTraferSharedPasteInfo.m_szDestinationIPAddress);
                    npsLogger.Logger.Tracer_Log(strLog);

                    //Fetch Destination PC name from configuration XML
                    string strDestinationSubPCName = "";
                    // Finds the destination's priority number for display. It stays empty when the
                    // destination is not in the configuration list, for example when it is the
                    // main PC.
                    foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION getSubPCData in m_lstPCConfigurationSubPCData)
                    {
                        if (getSubPCData.strSubPCIPAddr == m_stFileTransferSharedInfo.m_szDestinationIPAddress)
                        {
                            strDestinationSubPCName = getSubPCData.nSubPCPriority.ToString();
                            break;
                        }
                    }

                    // A remote source gets a CopyAck carrying the destination name. When this main
                    // PC is the source, the name is stored locally for GetFileTransferPCNamePair.
                    // For example, priority 2 gives the SubPC resource text followed by " 2".
                    if (m_objDCNetworkCardInfo.GetCurrentIPAddress() != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                    {
                        stFileTraferSharedPasteInfo.m_szUniqueAddress = strDestinationSubPCName;
                        stFileTraferSharedPasteInfo.m_nFileTransferInfoType = (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_CopyAck;
                        m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedPasteInfo.m_szSourceIPAddress, stFileTraferSharedPasteInfo);
                    }
                    else
                    {
                        m_strFileTransferMainPCDisplayName = Dual_Controller_2._0.Properties.Resources.SubPC + " " + strDestinationSubPCName;
                    }
                    strLog = string.Format("OnRecievedSubPCFileTransferToMasterPCRegisteredMessage-> Send Destination PC name to source PC stFileTraferSharedPasteInfo.m_szSourceIPAddress:[{0}] as strDestinationSubPCName:[{1}]",
                                          stFileTraferSharedPasteInfo.m_szSourceIPAddress,
                                          strDestinationSubPCName);
                    npsLogger.Logger.Tracer_Log(strLog);
                }
                else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_PasteEnd)
                {
                    string strSourceIPAddress = "";

                    strSourceIPAddress = "";

                    // The map is keyed by destination, so this reverse search finds the
                    // destination whose source matches the sender. When several destinations share
                    // that source, the loop stops at the first one found.
                    foreach (string strDesIPAddress in m_DictonaryFileTransferInfo.Keys)
                    {
                        string strSouIPAddress = m_DictonaryFileTransferInfo[strDesIPAddress];
                        if (strSouIPAddress == NotifyFileTraferSharedInfo.m_szSourceIPAddress)
                        {
                            strSourceIPAddress = strDesIPAddress;
                            break;
                        }
                    }
                    // Removing after the loop, rather than inside it, keeps the dictionary from
                    // being changed while its keys are enumerated, which would throw.
                    if (strSourceIPAddress != "")
                    {
                        m_DictonaryFileTransferInfo.Remove(strSourceIPAddress);
                    }
                }
                else if (NotifyFileTraferSharedInfo.m_nFileTransferInfoType == (int)T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Completed)
                {
                    // The destination sub PC reports the end with its own address as the source,
                    // and the map is keyed by destination.
                    m_DictonaryFileTransferInfo.Remove(NotifyFileTraferSharedInfo.m_szSourceIPAddress);
                }
            }
            return lRet;
        }


        //Check for sub PC's os type is MAC
        public bool IsSubPCMacOS(string strSourceIPAddress)
        {
            // Returns false when the IP address is not in the configuration list.
            bool bIsSubPCMacOS = false;
            int nSubPCOSType;
            // The loop stops at the first entry with the matching IP address, whether or not that
            // entry is a Mac.
            foreach (SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION getSubPCData in m_lstPCConfigurationSubPCData)
            {
                if (getSubPCData.strSubPCIPAddr == strSourceIPAddress)
                {
                    nSubPCOSType = getSubPCData.eSubPCOSType;

                    // Seven Mac OS type values count as Mac; any other OS type value gives false.
                    if (nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_5_8 ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_6 ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_7 ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_9 ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_10 ||
                        nSubPCOSType == (int)T_E_SUBPC_OSINFO.e_SP_OSTYPE_MAC_10_11
                        )
                    {
                        bIsSubPCMacOS = true;
                    }
                    break;
                }
            }
            return bIsSubPCMacOS;
        }

        //Return source PC 's pair name(main PC/SUb PC name)
        public string GetFileTransferPCNamePair()
        {
            string strPCNamePair = "";
            // In main PC mode the pair is this PC's name and the destination name stored by the
            // Paste handler. In sub PC mode it is the sub PC label and the name taken from a
            // CopyAck. The result looks like "[A -> SubPC 2] ", with a trailing space so it can
            // prefix a message.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
            {
                strPCNamePair = "[" + MainPCName.Text + " -> " + m_strFileTransferMainPCDisplayName + "] ";
            }
            else
            {
                strPCNamePair = "[" + SubPCSideSubPCLabel.Content.ToString() + " -> " + m_strFileTransferSubPCDisplayName + "] ";
            }
            return strPCNamePair;
        }

        //Getedge position
        private int GetEdgeMappedValue(T_E_SUBPC_POSITION eMouseEdgePosition)
        {
            // Translates a sub PC position into the matching mouse-edge value for the eight listed
            // sides. eSubPCIsNoSide and any other value return 0.
            int nEdgeValue = 0;
            switch (eMouseEdgePosition)
            {
                case T_E_SUBPC_POSITION.eSubPCInRightSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_RIGHT;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInLeftSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_LEFT;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInTopSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_TOP;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInBottomSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_BOTTOM;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInRightTopSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_RIGHT_TOP;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInRightBottomSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_RIGHT_BOTTOM;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInLeftBottomSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_LEFT_BOTTOM;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCInLeftTopSide:
                    {
                        nEdgeValue = (int)T_E_MOUSE_EDGE_POSITION.e_LEFT_TOP;
                    }
                    break;
                case T_E_SUBPC_POSITION.eSubPCIsNoSide:
                default:
                    {
                    }
                    break;
            }
            return nEdgeValue;
        }

        private bool IsAnyPCExistsToDrawDragDropWindow(T_E_FRAME_DIRECTION eMouseEdgePosition)
        {
            // Starts as false, so an edge with no PC behind it never shows the drop window.
            bool bIsSubPCExistsToDrawWindow = false;
            int nMouseEdgePos = (int)eMouseEdgePosition;

            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
            {
                //If main PC , get the destination sub PC available for given edge
                string strDestinationIPAddress = "";
                // In main PC mode the key is built from this PC's IP address and the edge, the
                // same scheme GetMappedIPAddressForDestinationPCForDragAndDrop uses for a source
                // PC.
                String strCurKeyDir = AutoEdgeHandler.GetKeyForGivenDirection(m_objDCNetworkCardInfo.GetCurrentIPAddress(), eMouseEdgePosition);
                // The lookup's return value is replaced by the configuration check below; what
                // carries forward from it is strDestinationIPAddress.
                bIsSubPCExistsToDrawWindow = m_objConnectionManager.GetValueFromDictionaryForGivenKey(strCurKeyDir, ref strDestinationIPAddress);

                List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> lstPCConfigurationSubPCData = GetSubPCPCConfigurationList();
                SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION stPCConfigurationSubPCData = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                stPCConfigurationSubPCData.Clear();
                //get the config data for that subpc
                stPCConfigurationSubPCData = lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(strDestinationIPAddress));
                // The drop window may open only when the mapped PC has a configuration entry with
                // an address and its state is eSubPCContextActive. An entry with a null address,
                // or any other state, counts as no PC.
                if ((stPCConfigurationSubPCData.strSubPCIPAddr != null) && (stPCConfigurationSubPCData.bIsState == (int)T_E_SUBPC_STATE.eSubPCContextActive))
                {
                    bIsSubPCExistsToDrawWindow = true;
                }
                else
                {
                    bIsSubPCExistsToDrawWindow = false;
                }
            }
            else
            {
                //If sub PC check for attached active edges
                foreach (int nMouseEdge in m_lstSurroundingSubPCEdges)
                {
                    if (nMouseEdgePos == nMouseEdge)
                    {
                        bIsSubPCExistsToDrawWindow = true;
                        break;
                    }
                }
            }
            return bIsSubPCExistsToDrawWindow;
        }

        //On clicking Sub On/Off checkbox on main PC GUI page
        private void UpdateConnOnOffCheckBoxStatusForSubPC()
        {
            // The image follows the checkbox: checked shows the connect-off bitmap and unchecked
            // shows the mobile-off image.
            if (GetSubPCOnOffStatus())
            {
                //Convert On to offline to On
                SubPC_Conn_OnOff_Image.Source = 
                new BitmapImage(new Uri(@".\Resources\Images\img_main_connect_off.bmp", UriKind.Relative));

            }
            else
            {
                //Convert On to On to Offline
                SubPC_Conn_OnOff_Image.Source =
                new BitmapImage(new Uri(@".\Resources\Images\img_pcmobile_off.png", UriKind.Relative));
            }
        }

        //On clicking Sub On/Off checkbox on main PC GUI page, get status change
        private bool GetSubPCOnOffStatus()
        {
            // IsChecked is a nullable bool, so an indeterminate checkbox counts as off.
            bool bConnStatus = SubPCSide_Swap_Conn_ChkBtn.IsChecked == true;

            return bConnStatus;
        }

        //On clicking Sub On/Off checkbox on main PC GUI page, set status change
        private void SetSubPCOnOffStatus(bool i_ConnStatus)
        {
            SubPCSide_Swap_Conn_ChkBtn.IsChecked = i_ConnStatus;
        }

        private void ToggleMulticastServerFunctionality(bool i_ConnStatus)
        {
            // Nothing happens until the app manager is initialized, so toggling the checkbox
            // before then changes no server state.
            bool bIsAppManagerInitialized = m_objConnectionManager.IsAppManagerInitialized();
            if (bIsAppManagerInitialized)
            {
                T_S_CONNECTION_CONFIGURATION stConfig = new T_S_CONNECTION_CONFIGURATION();
                stConfig.Clear();
                stConfig.eConncetionMode = T_E_CONNECTION_MODE.eMultiCastServer;
                if (i_ConnStatus)
                {
                    // Turning on starts the multicast server and then the TCP server, both bound
                    // to the IP address in the current mode information.
                    m_objConnectionManager.StartMulticastServer(stConfig, "", UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                    m_objConnectionManager.StartTCPServer(stConfig, "", UIStatusManager.m_stDCCurrentModeInformation.IPAddress);
                }
                else
                {
                    // Turning off first runs the main PC disconnect routine and stops multicast.
                    // Only when this PC is controlled by a main PC is that connection reset,
                    // marked not controlled, its TCP client closed and pStatus cleared. Last, all
                    // master PC records are removed.
                    m_objConnectionManager.ProcessMainPCDisconnectRoutineOnClientModeChange();
                    m_objConnectionManager.StopMulticastServer();
                    if (m_objConnectionManager.IsControlledbyMainPC())
                    {
                        m_objConnectionManager.ResetControlledMainPConnection();
                        m_objConnectionManager.UpdateControlledStateInfo(false);
                        m_objConnectionManager.CloseTCPClientConnection();
                        pStatus.Clear();
                    }
                    m_objConnectionManager.RemoveAllMasterPCInfo();
                }
            }
        }

        // Receiced from sub by main PC- Received sub PC detials as a call back
        private void UpdateConnectedSubPCDetailsOnMainPCPage(string i_strSubPCHostname, string i_strSubPCIPAddress)
        {
        }

        //Validate user entered IP address in manual connect dropdown
        private void ValidateIPAddress(object sender, EventArgs e)
        {
            // The wait cursor covers the blocking ping below.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Stopping m_objValidateIPAddress first means each start of it leads to one validation
            // of the entered IP address.
            m_objValidateIPAddress.Stop();
            string strMainPCName = "";
            // Ping.Send is synchronous, so the UI thread waits for a reply or a timeout before
            // going on.
            Ping PingConnection = new Ping();
            // Connetion test using ping to valdiate connection to IP address is exists 
            PingReply IPAddrPingStatus = null;
            try
            {
                // A PingException, for example from a host name that cannot be resolved, or an
                // ArgumentException, for example from an empty address, leaves the reply null.
                // That is then handled like an unreachable address.
                IPAddrPingStatus = PingConnection.Send(m_strUserEnteredIPAddress);
            }
            catch (PingException)
            {
            }
            catch (ArgumentException)
            {
            }
            // Only a Success status goes on to connect. Any other status or a null reply opens the
            // manual-input dialog again.
            if(IPAddrPingStatus != null && IPAddrPingStatus.Status == IPStatus.Success)
            {
                // The cursor is reset in both branches before connecting or opening the modal
                // dialog, so neither runs with the wait cursor.
                System.Windows.Input.Mouse.OverrideCursor = null;
                // The main PC name is passed as an empty string. m_bIsAddSubPCInvoked records that
                // this connection came from adding a sub PC by hand.
                InitiateTCPConnection(m_strUserEnteredIPAddress, strMainPCName);
                m_bIsAddSubPCInvoked = true;
            }
            else
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
                // The shadow window is shown before the modal manual-input dialog. The dialog is
                // owned by the application's main window and centred on it, and ShowDialog blocks
                // until it closes.
                ShowShadowWindow();
                PopUpWindow popUpWindow = new PopUpWindow(this, (int)T_E_DIALOG_BOX_ID.eLaunchManualInputDialog, true, "");
                popUpWindow.Owner = System.Windows.Application.Current.MainWindow;
                popUpWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                popUpWindow.ShowDialog();
            }
            //Clear the entered IP in attempt to get new IP next
            m_strUserEnteredIPAddress = "";
        }
    }
}
