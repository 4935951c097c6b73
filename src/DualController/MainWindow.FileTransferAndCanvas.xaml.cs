/*
 * Starts drag-and-drop file transfers between the main PC and sub PCs, and places sub PC tiles on
 * the PC configuration canvas. A transfer begins in StartFileTransferBetweenSourceAndDestination,
 * which either honours a pending cancel or calls SendInfoToGetDestinationPCForDragAndDrop. In sub
 * PC mode that request is sent to the main PC; in main PC mode
 * SendPasteAckFromMainPCToSubPCForDragAndDrop handles it locally, updating the shared
 * m_stFileTransferSharedInfo and m_DictonaryFileTransferInfo and telling the destination to start.
 * On the canvas side, FitSubPCToAppropriatePosition either builds a new tile in the first free
 * slot beside the main PC or revives an existing one, then refreshes neighbours, lines and the
 * saved configuration. The drag handlers share m_bIsLeftButtonDown, m_objCanvasToDrag and
 * pMouseDownLoc, so a drag must start in the mouse-down handler before move and up have any
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.ConnecManager;
using System.IO;
using DualDual_Controller.Common;
using Microsoft.Win32;
using System.Management;
using Dual_Controller_2._0.Properties;
using System.Windows.Threading;
using Dual_Controller_2._0.UIConstants;
using DualDual_Controller;
using T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST = DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST;
using T_S_MASTER_PC_CONNECTION_REQUEST_ACK = DualDual_Controller.Common.DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK;
using T_S_SHARE_DRAG_FILE_TRANSFER_INFO = DualDual_Controller.Common.DualControllerCommon.T_S_SHARE_DRAG_FILE_TRANSFER_INFO;
using T_E_DCModeInfo = DualDual_Controller.Common.DualControllerCommon.T_E_DCModeInfo;
using T_S_SUBPCCANVASPOSITION = Dual_Controller.SubPCCanvasPosition.SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region File Transfer and DragDrop Variables

        /// <summary>
        /// Picks the source PC from the current mode and forwards a drag-drop request: in main PC
        /// mode it is handled on this PC, in sub PC mode it is sent to the main PC. The result is
        /// true on every path, including a mode that is neither.
        /// </summary>
        private bool SendInfoToGetDestinationPCForDragAndDrop()
        {
            bool bRet = true;
            string strLogMessage;
            // GetControlledMainPCAndSubPCIPAddress fills these by ref; if the mode is neither main
            // nor sub, strControledSourcePCIPAddress stays empty.
            string strMainPCIPAddress = "";
            string strSubPCIPAddress = "";
            string strControledSourcePCIPAddress = "";

            m_objConnectionManager.GetControlledMainPCAndSubPCIPAddress(UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode, ref strMainPCIPAddress, ref strSubPCIPAddress);

            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
            {
                strControledSourcePCIPAddress = strMainPCIPAddress;
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eSubPCMode)
            {
                strControledSourcePCIPAddress = strSubPCIPAddress;
            }

            // The request carries only the drag direction, cast to int from m_nDragDropDirection,
            // and the source address; the destination is resolved on the main PC from
            // m_strFileTransferDestinationPCIPAddress.
            T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
            stFileTransferInfo.eDragFileDirection = (int)m_nDragDropDirection;
            stFileTransferInfo.m_szSourceIPAddress = strControledSourcePCIPAddress;
            stFileTransferInfo.m_nFileTransferInfoType = (int)EFileTransferInfoType.E_SEND_DRAG_DROP_SERVER_DETAILS;  // This is just to bypass transmission check in socket layer, it will be else part in file transfer thread for this
            stFileTransferInfo.m_nFileTranferActionType = (int)EFileTransferActionType.E_SEND;								  // This is just to bypass transmission check in socket layer, it will be else part in file transfer thread for this

            // The same mode test is repeated so that a mode other than main or sub sends nothing,
            // yet still returns true.
            if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
            {
                strLogMessage = string.Format("SendInfoToGetDestinationPCForDragAndDrop -> Drag & Drop on Main PC strMainPCIPAddress:[{0}]", strMainPCIPAddress);
                npsLogger.Logger.Tracer_Log(strLogMessage);

                SendPasteAckFromMainPCToSubPCForDragAndDrop(stFileTransferInfo);
            }
            else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eSubPCMode)
            {
                strLogMessage = string.Format("SendInfoToGetDestinationPCForDragAndDrop -> sending Drag & Drop info to Main PC strMainPCIPAddress:[{0}], stFileTransferInfo.m_szSourceIPAddress:[{1}],  stFileTransferInfo.eDragFileDirection:[{2}], stFileTransferInfo.m_nFileTransferInfoType:[{3}]", strMainPCIPAddress, stFileTransferInfo.m_szSourceIPAddress, stFileTransferInfo.eDragFileDirection, stFileTransferInfo.m_nFileTransferInfoType);
                npsLogger.Logger.Tracer_Log(strLogMessage);

                // Goes to the main PC address, so the main PC runs
                // SendPasteAckFromMainPCToSubPCForDragAndDrop on its side to resolve the
                // destination.
                m_objConnectionManager.SendFileTranferInfoToConnectedPC(strMainPCIPAddress, stFileTransferInfo);
            }
            return bRet;
        }
        #endregion

        #region File And Drag Drop Methods
         /// <summary>
         /// Runs on the main PC: copies direction and source into m_stFileTransferSharedInfo, takes
         /// the destination from m_strFileTransferDestinationPCIPAddress, checks that a new
         /// transfer is allowed for that pair, sends E_START_SEND_FILE to the destination, records
         /// the pair and sets the destination display name.
         /// </summary>
         private void SendPasteAckFromMainPCToSubPCForDragAndDrop(T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTransferInfo)
        {
            string strLogMessage;
            strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop -> Sending File Transfer from Main PC to Sub PC in Drag & Drop on Main PC");
            npsLogger.Logger.Tracer_Log(strLogMessage);

            m_stFileTransferSharedInfo.eDragFileDirection = stFileTransferInfo.eDragFileDirection;
            m_stFileTransferSharedInfo.m_szSourceIPAddress = stFileTransferInfo.m_szSourceIPAddress;

            string strDestinationIPAddress = "";

            // The destination must already have been stored by whatever tracks the drop target; a
            // null value ends the method before any message is sent.
            strDestinationIPAddress = m_strFileTransferDestinationPCIPAddress;
            m_stFileTransferSharedInfo.m_szDestinationIPAddress = strDestinationIPAddress;

            strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop -> strDestinationIPAddress:[{0}]", strDestinationIPAddress);
            npsLogger.Logger.Tracer_Log(strLogMessage);

            if (strDestinationIPAddress == null)
            {
                strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop-> in Main PC-> strDestinationIPAddress is null. Hence File Transfer is not started..");
                npsLogger.Logger.Tracer_Log(strLogMessage);
                return;
            }

            // Both addresses come from the shared state just filled above, so this check sees the
            // pair for the current drag.
            bool bNextDragAndDropPossible = IsNextDragDropAllowedWithSourceOrDestination(m_stFileTransferSharedInfo.m_szDestinationIPAddress,
                                                                                                    m_stFileTransferSharedInfo.m_szSourceIPAddress);

            if (bNextDragAndDropPossible == false)
            {
                // When the transfer is refused for two different PCs, the user sees a balloon for
                // 1000 and the main PC transfer is cancelled; a drop back onto the same PC returns
                // with no notice.
                if (m_stFileTransferSharedInfo.m_szDestinationIPAddress != m_stFileTransferSharedInfo.m_szSourceIPAddress)
                {
                    string strNotificationText = Dual_Controller_2._0.Properties.Resources.NotificationFTTryAgain;
                    ShowBalloonMessage(strNotificationText, "Dual Controller", 1000);
                    CancelMainPCFileTransfer();
                }
                return;
            }

            // A new struct is built and reset by InitializeInfo, so only source, destination,
            // action type and the start type are sent; the action type is whatever
            // m_stFileTransferSharedInfo already holds, as this method does not set it.
            T_S_SHARE_DRAG_FILE_TRANSFER_INFO stFileTraferSharedDragDropPasteInfo = new T_S_SHARE_DRAG_FILE_TRANSFER_INFO();
            stFileTraferSharedDragDropPasteInfo.InitializeInfo();
            stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress = m_stFileTransferSharedInfo.m_szSourceIPAddress;
            stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress = m_stFileTransferSharedInfo.m_szDestinationIPAddress;
            stFileTraferSharedDragDropPasteInfo.m_nFileTranferActionType = m_stFileTransferSharedInfo.m_nFileTranferActionType;
            stFileTraferSharedDragDropPasteInfo.m_nFileTransferInfoType = (int)EFileTransferInfoType.E_START_SEND_FILE;
            // Sent to the destination address, so the receiving PC is the one told to start the
            // transfer from the given source.
            m_objConnectionManager.SendFileTranferInfoToConnectedPC(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress, stFileTraferSharedDragDropPasteInfo);

            strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop -> Start file transfer on Destination PC strDestinationIPAddress:[{0}] from source PC stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress:[{1}]", strDestinationIPAddress, stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress);
            npsLogger.Logger.Tracer_Log(strLogMessage);

            // The dictionary maps destination to source and keeps only the first pair per
            // destination; a later transfer to the same destination leaves the old source entry
            // and does not reset the in-progress status to E_IDLE_OR_READY.
            if(!m_DictonaryFileTransferInfo.ContainsKey(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress))
            {
                m_stFileTransferSharedInfo.m_nFileTransferInprogress = (int)EFileTransferStatus.E_IDLE_OR_READY;
                stFileTraferSharedDragDropPasteInfo.m_nFileTransferInprogress = m_stFileTransferSharedInfo.m_nFileTransferInprogress;
                m_DictonaryFileTransferInfo.Add(stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress, stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress);
                strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop -> Key is added in dictionary for File Transfer Destination PC stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress:[{0}], stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress:[{1}]", stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress, stFileTraferSharedDragDropPasteInfo.m_szSourceIPAddress);
                npsLogger.Logger.Tracer_Log(strLogMessage);
            }

            string strDestinationSubPCName = "";
            // Matches the destination against configured sub PCs by their stored address to build
            // a label from the SubPC resource text, a space and the priority, e.g. priority 2
            // gives that text followed by " 2".
            foreach (T_S_SUBPCCANVASPOSITION sub_pc in m_lstPCConfigurationSubPCData)
            {
                if (sub_pc.strSubPCIPAddr == stFileTraferSharedDragDropPasteInfo.m_szDestinationIPAddress)
                {
                    strDestinationSubPCName = Dual_Controller_2._0.Properties.Resources.SubPC + " " + sub_pc.nSubPCPriority;
                    break;
                }
            }

            // Stays empty when the destination is not in m_lstPCConfigurationSubPCData, for
            // example when it is the main PC itself.
            m_strFileTransferMainPCDisplayName = strDestinationSubPCName;

            strLogMessage = string.Format("SendPasteAckFromMainPCToSubPCForDragAndDrop-> destination PC name strDestinationSubPCName:[{0}]", strDestinationSubPCName);
            npsLogger.Logger.Tracer_Log(strLogMessage);
        }

         /// <summary>
         /// Entry point for a transfer: a pending press of the cancel button is consumed here and
         /// cancels by mode instead of starting a new request.
         /// </summary>
         private void StartFileTransferBetweenSourceAndDestination()
         {
             npsLogger.Logger.Tracer_Log("StartFileTransferBetweenSourceAndDestination -> Calling to send file from source to destination -> Enter");

             #region Cancelling File Transfer
             if (m_bFileTransferCancelButtonPressed)
             {
                 npsLogger.Logger.Tracer_Log("StartFileTransferBetweenSourceAndDestination -> Calling to send file from source to destination -> File Transfer cancel is button is pressed...");

                 if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eMainPCMode)
                 {
                     CancelMainPCFileTransfer();
                     // The flag is cleared after the cancel so the next drag is not cancelled as
                     // well; the same is done in the sub PC branch.
                     m_bFileTransferCancelButtonPressed = false;
                     return;
                 }
                 else if (UIStatusManager.m_stDCCurrentModeInformation.eCurrentSelectedMode == T_E_DCModeInfo.eSubPCMode)
                 {
                     CancelSubPCPCFileTransfer();
                     m_bFileTransferCancelButtonPressed = false;
                     return;
                 }
             } 
             #endregion

             npsLogger.Logger.Tracer_Log("StartFileTransferBetweenSourceAndDestination -> Calling to send file from source to destination -> Calling to transfer destination PC");

             // The bool result is not used here.
             SendInfoToGetDestinationPCForDragAndDrop();
         }

        #endregion

         /// <summary>
         /// Every call raises m_nShadowWndRefCount by one, even when the overlay is already
         /// visible, and blocks resizing while it shows.
         /// </summary>
         public void ShowShadowWindow()
         {
             m_nShadowWndRefCount++;
             ShadowBackground.Visibility = Visibility.Visible;
             ResizeMode = ResizeMode.NoResize;
         }

        private void  HandleControlledSubDeviceConnectAndDisconnect()
        {
            
        }

        /// <summary>
        /// Passes straight through to FitSubPCToAppropriatePosition; the host name becomes the
        /// tile's stored sub PC name.
        /// </summary>
        private void AddSubPCToPCConfigurationArea(string i_strSPCHostname, T_S_MASTER_PC_CONNECTION_REQUEST_ACK stCanvasInfo)
        {
             FitSubPCToAppropriatePosition(i_strSPCHostname, stCanvasInfo);
        }

       
        /// <summary>
        /// Builds the tile of a sub PC: its name, ON/OFF switch and X button.
        /// </summary>
        private Canvas CreateSubPCCanvas(string objSubPCToFitCanvasName, int nSubPCCanvasPriority)
        {
            // Creation of Canvas On Device Connection

            Canvas objSubPCToFitCanvas = new Canvas();
            // WPF requires a Name that is a valid identifier, so the name from GetCorrectSubPCName
            // must follow those rules or this assignment throws.
            objSubPCToFitCanvas.Name = objSubPCToFitCanvasName;
            // The 120 by 68 size is repeated as literals in the drag start, the default slot sizes
            // and CheckIntersection, so changing it here means changing those too.
            objSubPCToFitCanvas.Width = 120;
            objSubPCToFitCanvas.Height = 68; //This change of sought dimension bcoz of fix issue, UI after restore to previous canvas position
            // The preview handlers implement dragging of the tile; the enter, leave and move
            // handlers are hooked separately.
            objSubPCToFitCanvas.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Canvas_PreviewMouseLeftButtonDown);
            objSubPCToFitCanvas.PreviewMouseMove += new MouseEventHandler(Canvas_PreviewMouseMove);
            objSubPCToFitCanvas.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(Canvas_PreviewMouseLeftButtonUp);
            objSubPCToFitCanvas.MouseEnter += new MouseEventHandler(Canvas_MouseEnter);
            objSubPCToFitCanvas.MouseLeave += new MouseEventHandler(Canvas_MouseLeave);
            objSubPCToFitCanvas.MouseMove += new MouseEventHandler(Canvas_MouseMove);
            // Tiles rest at z-index 0; the mouse-down handler raises the dragged tile to 1 so it
            // draws above the others while moving.
            Canvas.SetZIndex(objSubPCToFitCanvas, 0);

            // Create an ImageBrush.
            string strImagePath = m_strAppPath + "\\Images\\PC_EDGE_SUB.png";
            ImageBrush myBrush = new ImageBrush();
            // The image is loaded from the Images folder under m_strAppPath, so the file must
            // exist at that path.
            myBrush.ImageSource = new BitmapImage(new Uri(strImagePath, UriKind.RelativeOrAbsolute));

            // Use the brush to paint the button's background.
            objSubPCToFitCanvas.Background = myBrush;

            TextBlock txtblkSubPCName = new TextBlock();
            txtblkSubPCName.Text = Dual_Controller_2._0.Properties.Resources.SubPC + " " + nSubPCCanvasPriority;
            txtblkSubPCName.Style = (Style)FindResource("PcConfig_SubPC_TextBlock");
            // The text, checkbox and button are added in that order below, which makes the
            // checkbox Children[1]; the reconnect branch of FitSubPCToAppropriatePosition reads it
            // by that index.
            Canvas.SetTop(txtblkSubPCName, 10);

            CheckBox chkToggleToConnectOrDisconnect = new CheckBox();
           
            Canvas.SetLeft(chkToggleToConnectOrDisconnect, 35);
            Canvas.SetTop(chkToggleToConnectOrDisconnect, 30);
            chkToggleToConnectOrDisconnect.Style = (Style)FindResource("PCConfig_SubPC_ToggleButton");
            // A new tile starts switched on, matching bToggleButtonStatus true and the green state
            // stored for it.
            chkToggleToConnectOrDisconnect.IsChecked = true;
            chkToggleToConnectOrDisconnect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(SubPCCheckBox_PreviewMouseLeftButtonDown);
            chkToggleToConnectOrDisconnect.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SubPCCheckBox_PreviewMouseLeftButtonUp);

            Button btnXToConnectOrDisconnect = new Button();
            btnXToConnectOrDisconnect.Width = 20;
            btnXToConnectOrDisconnect.Height = 20;
            Canvas.SetTop(btnXToConnectOrDisconnect, 3);
            // Left 96 plus width 20 puts the button's right edge at 116, inside the 120-wide tile.
            Canvas.SetLeft(btnXToConnectOrDisconnect, 96);
            btnXToConnectOrDisconnect.Style = (Style)FindResource("PCConfiguration_PC_X_Btn");
            btnXToConnectOrDisconnect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(SubPC_X_PreviewMouseLeftButtonDown);
            btnXToConnectOrDisconnect.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SubPC_X_PreviewMouseLeftButtonUp);

            objSubPCToFitCanvas.Children.Add(txtblkSubPCName);
            objSubPCToFitCanvas.Children.Add(chkToggleToConnectOrDisconnect);
            objSubPCToFitCanvas.Children.Add(btnXToConnectOrDisconnect);
            return objSubPCToFitCanvas;
        }

        /// <summary>
        /// For a sub PC not yet known by unique ID, builds a tile, puts it in a free slot and adds
        /// it to m_lstAllControls, m_lstSubPCControls and m_lstPCConfigurationSubPCData; for a
        /// known one, switches its tile back on and marks it connected. Both paths end with the
        /// same refresh and save sequence.
        /// </summary>
        private void FitSubPCToAppropriatePosition(string i_strHostName, T_S_MASTER_PC_CONNECTION_REQUEST_ACK stSPCanvasInfo)
        {
            // Fit the new SPC to appropriate position.
            bool bIsSubPCAlreadyPresent = m_lstPCConfigurationSubPCData.Exists(x => x.strSubPCUniqueAddr.Equals(stSPCanvasInfo.stDeviceConfiguration.ucarrUniqueID));

            // Presence is decided by unique ID only, so a changed host name or address for the
            // same ID revives the old tile instead of adding one.
            if (!bIsSubPCAlreadyPresent)
            {
                int nSubPCCanvasPriority = -1;
                // GetCorrectSubPCName returns the tile name and sets the priority by ref; -1 is
                // only the starting value.
                string objSubPCToFitCanvasName = GetCorrectSubPCName(m_lstPCConfigurationSubPCData, ref nSubPCCanvasPriority);

                Canvas objSubPCToFitCanvas = CreateSubPCCanvas(objSubPCToFitCanvasName, nSubPCCanvasPriority);

                UIStatusManager.SubPCDefaultPosition eSubPCDefaultPosition = CheckPositionForSubPCToFit();
                // NONE_OF_MAINPC means all three slots are taken; it shares the right slot, so the
                // new tile is placed over whatever already sits there.
                switch (eSubPCDefaultPosition)
                {
                    case UIStatusManager.SubPCDefaultPosition.NONE_OF_MAINPC:
                    case UIStatusManager.SubPCDefaultPosition.RIGHT_OF_MAINPC:
                        Canvas.SetLeft(objSubPCToFitCanvas, m_objUIStatusManager.RightDefaultPosition.nX);
                        Canvas.SetTop(objSubPCToFitCanvas, m_objUIStatusManager.RightDefaultPosition.nY);
                        break;
                    case UIStatusManager.SubPCDefaultPosition.LEFT_OF_MAINPC:
                        Canvas.SetLeft(objSubPCToFitCanvas, m_objUIStatusManager.LeftDefaultPosition.nX);
                        Canvas.SetTop(objSubPCToFitCanvas, m_objUIStatusManager.LeftDefaultPosition.nY);
                        break;
                    case UIStatusManager.SubPCDefaultPosition.TOP_OF_MAINPC:
                        Canvas.SetLeft(objSubPCToFitCanvas, m_objUIStatusManager.TopDefaultPosition.nX);
                        Canvas.SetTop(objSubPCToFitCanvas, m_objUIStatusManager.TopDefaultPosition.nY);
                        break;
                }

                MainCanvas.Children.Add(objSubPCToFitCanvas);

                // Fill information for new SPC
                T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stSubPCInfoAfterNewSubPCIsFitted = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                // Cleared first so fields not set below start from their reset values.
                stSubPCInfoAfterNewSubPCIsFitted.Clear();
                stSubPCInfoAfterNewSubPCIsFitted.objSubPCCanvas = objSubPCToFitCanvas;
                stSubPCInfoAfterNewSubPCIsFitted.stSubPCInfoForList.eConnRequestStatus = stSPCanvasInfo.eConnRequestStatus;
                stSubPCInfoAfterNewSubPCIsFitted.stSubPCInfoForList.stDeviceConfiguration.ucarrHostName = i_strHostName;
                stSubPCInfoAfterNewSubPCIsFitted.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress = stSPCanvasInfo.stDeviceConfiguration.ucarrMacAddress;
                stSubPCInfoAfterNewSubPCIsFitted.stSubPCInfoForList.stDeviceConfiguration.ucarrUniqueID = stSPCanvasInfo.stDeviceConfiguration.ucarrUniqueID;
                stSubPCInfoAfterNewSubPCIsFitted.stSubPCInfoForList.stDeviceConfiguration.eOSType = stSPCanvasInfo.stDeviceConfiguration.eOSType;
                // The canvas name links this control entry to the saved position entry built
                // below, which stores the same name.
                stSubPCInfoAfterNewSubPCIsFitted.strSubPCCanvasName = objSubPCToFitCanvasName;

                // Add to connected List objects
                m_lstAllControls.Add(stSubPCInfoAfterNewSubPCIsFitted);
                m_lstSubPCControls.Add(stSubPCInfoAfterNewSubPCIsFitted);

                // Update info t List
                T_S_SUBPCCANVASPOSITION stSubPCInfo = new T_S_SUBPCCANVASPOSITION();
                stSubPCInfo.Clear();
                stSubPCInfo.strCanvasName = objSubPCToFitCanvasName;
                stSubPCInfo.strSubPCName = i_strHostName;
                stSubPCInfo.strSubPCIPAddr = stSPCanvasInfo.stDeviceConfiguration.ucarrMacAddress;
                stSubPCInfo.strSubPCUniqueAddr = stSPCanvasInfo.stDeviceConfiguration.ucarrUniqueID;
                // Position and size are read back from the tile after the slot was applied, so the
                // stored values match where it was placed.
                stSubPCInfo.nSubPCCanvasLeft = Canvas.GetLeft(objSubPCToFitCanvas);
                stSubPCInfo.nSubPCCanvasTop = Canvas.GetTop(objSubPCToFitCanvas);
                stSubPCInfo.nSubPCCanvasWidth = objSubPCToFitCanvas.Width;
                stSubPCInfo.nSubPCCanvasHeight = objSubPCToFitCanvas.Height;
                stSubPCInfo.bToggleButtonStatus = true;
                stSubPCInfo.eSubPCOSType = (int)stSPCanvasInfo.stDeviceConfiguration.eOSType;

                // A new sub PC is stored as connected (green), in line with its switch being on.
                stSubPCInfo.bIsState = (int)T_CONNECTION_STATUS_VALUE.Green;

                stSubPCInfo.nSubPCPriority = nSubPCCanvasPriority;

                m_lstPCConfigurationSubPCData.Add(stSubPCInfo);

                m_nControlMouseUpEventInProgressInPCList = 0;

                // Only new tiles raise the connected count here; the reconnect branch does so only
                // when m_IsConnectedFromSubPCCheckButton is not true.
                IncrementCurrentConnectedSubPCCount();
            }
            else
            {
                // If SPC gets connected again after MPC disconnected power failure / network failure, then ToggleButton status will be false, 
                //change its state to connected

                T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stControl = new T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
                stControl.Clear();
                // Assumes the ID found in m_lstPCConfigurationSubPCData also has an entry in
                // m_lstSubPCControls, since both lists get the same ID when the tile is created.
                stControl = m_lstSubPCControls.Find(x => x.stSubPCInfoForList.stDeviceConfiguration.ucarrUniqueID.Equals(stSPCanvasInfo.stDeviceConfiguration.ucarrUniqueID));
                // Children[1] is the ON/OFF checkbox because of the add order in
                // CreateSubPCCanvas.
                if ((((stControl.objSubPCCanvas as Canvas).Children[1] as CheckBox).IsChecked) == false)
                {
                    ((stControl.objSubPCCanvas as Canvas).Children[1] as CheckBox).IsChecked = true;
                }

                T_S_SUBPCCANVASPOSITION objCanvasPositionInfo = new T_S_SUBPCCANVASPOSITION();
                objCanvasPositionInfo.Clear();
                objCanvasPositionInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCUniqueAddr.Equals(stSPCanvasInfo.stDeviceConfiguration.ucarrUniqueID));
                // The updated entry is removed and inserted again at nIndex, so the list keeps its
                // order while the switch status and green state are refreshed.
                int nIndex = m_lstPCConfigurationSubPCData.IndexOf(objCanvasPositionInfo);
                if(nIndex > -1)
                {
                    m_lstPCConfigurationSubPCData.RemoveAt(nIndex);
                    objCanvasPositionInfo.bToggleButtonStatus = true;

                    objCanvasPositionInfo.bIsState = (int)T_CONNECTION_STATUS_VALUE.Green;

                    m_nControlMouseUpEventInProgressInPCList = 0;
                    m_lstPCConfigurationSubPCData.Insert(nIndex, objCanvasPositionInfo);
                }
                if (m_IsConnectedFromSubPCCheckButton != true)
                {
                    IncrementCurrentConnectedSubPCCount();
                    m_IsConnectedFromSubPCCheckButton = false;
                }

                // The tile is looked up by the stored MAC address and shown undimmed (false) now
                // that the sub PC is back.
                UpdateDimmedImageForSubPCBackground(stSPCanvasInfo.stDeviceConfiguration.ucarrMacAddress, false);

            }

            // For new SPC or SPC connecting for first time : After fitting of SPC in positon, update the neighbour array
            UpdateBackgroundImageForPCListBoxItems();
            // Recentring runs before neighbours and lines are computed so they use the final
            // positions; saving comes last so the config file holds that final layout.
            RepositionCanvasToCentre();
            FindAndSaveNeighboursInPCConfigurationArea();
            SendSubPCDetailstoSubPC();
            UpdateConnectionLinesForPCInPCConfig();
            SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
        }

        #region Drag Canvas in PC Config
        
        /// <summary>
        /// A drag starts only when none is in progress: it records the tile, the grab point inside
        /// it, raises it above others and keeps its pre-drag position and size in
        /// m_stPrevDroppedCanvasPosition.
        /// </summary>
        private void Canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_bIsLeftButtonDown == false)
            {
                // Value 1 marks a drag begun here; the mouse-up handler aligns and saves only when
                // it still holds 1.
                m_nMouseDownEventNumber = 1;
                m_objCanvasToDrag = sender as Canvas;
                // The grab point is relative to the tile, e.g. pressing at (30,20) inside it keeps
                // that point under the cursor while moving.
                pMouseDownLoc = e.GetPosition(m_objCanvasToDrag);
                m_bIsLeftButtonDown = true;
                Canvas.SetZIndex(m_objCanvasToDrag, 1);

                m_stPrevDroppedCanvasPosition.nX = Canvas.GetLeft(m_objCanvasToDrag);
                m_stPrevDroppedCanvasPosition.nY = Canvas.GetTop(m_objCanvasToDrag);
                m_stPrevDroppedCanvasPosition.nWidth = 120;
                m_stPrevDroppedCanvasPosition.nHeight = 68;
            }
        }

        private void Canvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The cursor is taken in MainCanvas coordinates so tile positions and the 615 by 400
            // bounds share one frame.
            nRelativeX = e.GetPosition(MainCanvas).X;
            nRelativeY = e.GetPosition(MainCanvas).Y;

            // Leaving 0..615 horizontally or 0..400 vertically ends the drag and aligns the tile
            // where it is, e.g. a cursor at x 620 stops the move even though the button is still
            // held.
            if (((0 > nRelativeX || nRelativeX > 615) || (0 > nRelativeY || nRelativeY > 400)))
            {
                m_bIsLeftButtonDown = false;
                m_lstDirectlyConnectedToMainPC.Clear();
                AlignControlsOnMouseDrop(m_objCanvasToDrag);
                Canvas.SetZIndex(m_objCanvasToDrag, 0);
                return;
            }
            if (m_bIsLeftButtonDown == true)
            {
                // New position is cursor minus grab offset, e.g. cursor (300,200) with offset
                // (30,20) puts the tile at (270,180).
                Canvas.SetLeft(m_objCanvasToDrag, nRelativeX - pMouseDownLoc.X);
                Canvas.SetTop(m_objCanvasToDrag, nRelativeY - pMouseDownLoc.Y);
            }
        }

        /// <summary>
        /// Ends a drag: the flag is cleared every time, but aligning, saving and resetting happen
        /// only for a drag started by the mouse-down handler.
        /// </summary>
        private void Canvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bIsLeftButtonDown == true)
            {
                m_bIsLeftButtonDown = false;

                if (m_nMouseDownEventNumber != 1)
                {
                    return;
                }

                // Cleared before AlignControlsOnMouseDrop, in the same order as the out-of-bounds
                // path in the move handler.
                m_lstDirectlyConnectedToMainPC.Clear();
                AlignControlsOnMouseDrop(m_objCanvasToDrag);
                // Saved after aligning so the stored position is the aligned one, not the raw drop
                // point.
                SaveSubPCDetailsAndCanvasPositionDataInConfigFile();
                ResetMouseDownEventNumber();
                Canvas.SetZIndex(m_objCanvasToDrag, 0);
            }
        }

        /// <summary>
        /// Recomputes the three slots from the main PC's current position, then tries right, left
        /// and top in that order; the first slot no sub PC tile overlaps is returned, and
        /// NONE_OF_MAINPC when all overlap.
        /// </summary>
        private UIStatusManager.SubPCDefaultPosition CheckPositionForSubPCToFit()
        {
            UIStatusManager.SubPCDefaultPosition eSubPCDefaultPosition = UIStatusManager.SubPCDefaultPosition.NONE_OF_MAINPC;

            CalculateDefaultPositions();

            if (CheckIntersectionWithDefaultPos(m_objUIStatusManager.RightDefaultPosition) == false)
            {
                eSubPCDefaultPosition = UIStatusManager.SubPCDefaultPosition.RIGHT_OF_MAINPC;
            }
            else if (CheckIntersectionWithDefaultPos(m_objUIStatusManager.LeftDefaultPosition) == false)
            {
                eSubPCDefaultPosition = UIStatusManager.SubPCDefaultPosition.LEFT_OF_MAINPC;
            }
            else if (CheckIntersectionWithDefaultPos(m_objUIStatusManager.TopDefaultPosition) == false)
            {
                eSubPCDefaultPosition = UIStatusManager.SubPCDefaultPosition.TOP_OF_MAINPC;
            }

            return eSubPCDefaultPosition;
        }

        /// <summary>
        /// Places three 120 by 68 slots around the main PC tile with a 4 gap, taking the main tile
        /// as 120 wide and 68 high; e.g. main at (200,150) gives right (324,150), left (76,150) and
        /// top (200,78).
        /// </summary>
        private void CalculateDefaultPositions()
        {
            m_objUIStatusManager.RightDefaultPosition = new UIStatusManager.CanvasPosition();
            m_objUIStatusManager.RightDefaultPosition.clear();
            m_objUIStatusManager.RightDefaultPosition.nX = Canvas.GetLeft(MainPCCanvas) + 120 + 4;
            m_objUIStatusManager.RightDefaultPosition.nY = Canvas.GetTop(MainPCCanvas);
            m_objUIStatusManager.RightDefaultPosition.nWidth = 120;
            m_objUIStatusManager.RightDefaultPosition.nHeight = 68;

            m_objUIStatusManager.LeftDefaultPosition = new UIStatusManager.CanvasPosition();
            m_objUIStatusManager.LeftDefaultPosition.clear();
            m_objUIStatusManager.LeftDefaultPosition.nX = Canvas.GetLeft(MainPCCanvas) - 120 - 4;
            m_objUIStatusManager.LeftDefaultPosition.nY = Canvas.GetTop(MainPCCanvas);
            m_objUIStatusManager.LeftDefaultPosition.nWidth = 120;
            m_objUIStatusManager.LeftDefaultPosition.nHeight = 68;

            m_objUIStatusManager.TopDefaultPosition = new UIStatusManager.CanvasPosition();
            m_objUIStatusManager.TopDefaultPosition.clear();
            m_objUIStatusManager.TopDefaultPosition.nX = Canvas.GetLeft(MainPCCanvas);
            m_objUIStatusManager.TopDefaultPosition.nY = Canvas.GetTop(MainPCCanvas) - 68 - 4;
            m_objUIStatusManager.TopDefaultPosition.nWidth = 120;
            m_objUIStatusManager.TopDefaultPosition.nHeight = 68;
        }

        /// <summary>
        /// Returns true at the first sub PC tile that overlaps the slot and false when none do,
        /// including when m_lstSubPCControls is empty.
        /// </summary>
        private bool CheckIntersectionWithDefaultPos(UIStatusManager.CanvasPosition istDefaultPos)
        {
            bool bRet = false;

            foreach (T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST canv_item in m_lstSubPCControls)
            {
                bRet = CheckIntersection(canv_item.objSubPCCanvas, istDefaultPos);
                if (bRet == true)
                {
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// The sub PC rectangle uses the fixed 120 by 68 size, not the tile's actual size, and
        /// i_objSubPC must be a Canvas, since Canvas.GetLeft throws on null.
        /// </summary>
        public bool CheckIntersection(object i_objSubPC, UIStatusManager.CanvasPosition i_stDefaultPos)
        {
            bool bRet = false;
            Canvas objSubPC = i_objSubPC as Canvas;

            Rect objSPCRect = new Rect
            {
                X = Canvas.GetLeft(objSubPC),
                Y = Canvas.GetTop(objSubPC),
                Width = 120,
                Height = 68
            };

            Rect objDefaultPosRect = new Rect
            {
                X = i_stDefaultPos.nX,
                Y = i_stDefaultPos.nY,
                Width = i_stDefaultPos.nWidth,
                Height = i_stDefaultPos.nHeight
            };

            // Rect.IntersectsWith also counts touching edges, so a tile whose border exactly meets
            // the slot makes that slot count as taken.
            bRet = objSPCRect.IntersectsWith(objDefaultPosRect);
            return bRet;
        }
        #endregion 
    }
}
