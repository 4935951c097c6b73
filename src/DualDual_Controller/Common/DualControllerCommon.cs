/*
 * Declares the shared vocabulary of the controller: enums for drag-drop and frame directions,
 * connection and file-transfer modes, balloon and network message kinds, plus constants and value
 * structs that carry device, connection, hot-key and transfer data. Many structs use MarshalAs
 * attributes with fixed-size inline strings and int flags, so their field order and sizes define a
 * fixed native byte layout. Many structs also have a Clear, clear or InitializeInfo method that
 * resets fields in place. Because these are value types, such a method must be called on the
 * stored variable, not on a copy. The class holds only nested types and constants, with no shared
 * runtime state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace DualDual_Controller.Common
{
    public class DualControllerCommon
    {
        /* Drag Drop Possibilities */
        public enum E_DRAG_FILE_DIRECTION
        {
            /// <summary>
            /// Giving None the value -1 makes the rest count from 0: RIGHT_SIDE is 0,
            /// RIGHT_BOTTOM_SIDE is 1, and so on up to RIGHT_TOP_SIDE at 7. That is the same number
            /// order as e_RIGHT through e_RIGHT_TOP in T_E_FRAME_DIRECTION, so an int cast between
            /// the two enums keeps the direction. None has no frame counterpart, and e_CENTER (8)
            /// has no drag counterpart.
            /// </summary>
            e_DRAG_None = -1,
            e_DRAG_RIGHT_SIDE,
            e_DRAG_RIGHT_BOTTOM_SIDE,
            e_DRAG_BOTTOM_SIDE,
            e_DRAG_LEFT_BOTTOM_SIDE,
            e_DRAG_LEFT_SIDE,
            e_DRAG_LEFT_TOP_SIDE,
            e_DRAG_TOP_SIDE,
            e_DRAG_RIGHT_TOP_SIDE,
        }

        /// <summary>
        /// Directions run clockwise on screen starting from the right. Reordering them would break
        /// any int cast to or from E_DRAG_FILE_DIRECTION, which relies on the same numbering for
        /// values 0 to 7.
        /// </summary>
        public enum T_E_FRAME_DIRECTION
        {
            e_RIGHT,        //0
            e_RIGHT_BOTTOM, //1
            e_BOTTOM,       //2
            e_LEFT_BOTTOM,  //3
            e_LEFT,         //4
            e_LEFT_TOP,     //5
            e_TOP,          //6
            e_RIGHT_TOP,    //7
            e_CENTER,       //8
        }

        //file transfer mode enum
        public enum T_E_FILE_MODE
        {
            /// <summary>
            /// NONE is 0, so both a default T_S_PROCESS_INFO and its Clear leave eFileMode in this
            /// state.
            /// </summary>
            eFILEMODE_NONE,
            eSERVER_MODE,
            eCLIENT_MODE,
        }

        /// <summary>
        /// Values are implicit from 0. The two multiple-main-PC members share names with members of
        /// T_E_FILETRANSFER_BALLOON_MESSAGE but not their numbers. Here Rejected is 14 and Accepted
        /// is 15, while there Accepted is 56 and Rejected is 57. Converting between the enums by
        /// int therefore gives the wrong message; map them by name.
        /// </summary>
        public enum T_E_BALLOON_MESSAGE
        {
            e_MSG_None,
            e_MSG_No_NetworkConnection,
            e_MSG_NetworkConnection,
            e_MSG_UnSupported_Monitor,
            e_MSG_SUB_PC_No_Main_PC_Description,
            e_MSG_SUB_PC_Launch_Success,
            e_MSG_MAIN_PC_Launch_Success,
            e_MSG_MAIN_PC_TO_MOBILE_Launch_Success,
            e_MSG_NW_Same_IP_Address,
            e_MSG_MAIN_PC_UnSupported_Monitor,
            e_MSG_FILE_Transfer_Cancelled,
            e_MSG_SubPCConnectionIsDisconnected,
            e_MSG_MasterPCConnectionRetry,
            e_MSG_DirectConnectionToSubFailed,
            eBallonMultipleMainPCConnectionIsRejected,
            eBallonMultipleMainPCConnectionIsAccepted,
        }

        public const int DRAG_DROP_WND_WIDTH = 20;

        //for corner drag
        public const int DRAG_DROP_CORNER_WND_WIDTH = 50;

        public const int DRAG_DROP_WND_WIDTH_OFFSET = 5;

        public const int DRAG_DROP_EVENT_WND_THRESHOLD = 18;

        //Mac Specific Special Keys mapping
        public enum T_E_MAC_SPECIAL_KEY_TYPE
        {
            eMacSpecialKeyNone = 100,
        }

        //windows specific special kats mapping
        public enum T_E_WIN_SPECIAL_KEY_TYPE
        {
            eWinSpecialKeyNone = 100,
        }

        public const short MAX_SPECIAL_KEY_COUNT = 9;

        /// <summary>
        /// Every value is implicit and counts from 0. Inserting a member anywhere but the end
        /// renumbers all later members, which changes any stored or transmitted integer value for
        /// them.
        /// </summary>
        public enum T_E_FILETRANSFER_BALLOON_MESSAGE
        {
            eNoBallonMessage,
            eNoSystemNetwork,
            eStackInitSuccess,
            eStackInitFailed,
            eModeChangeToMaster,
            eModeChangeToSub,
            eNewSubPCAdded,
            eNewSubPCRemoved,
            eSubPCKeyMouseControl,
            eMasterPCConnectionSuccess,
            eMasterPCConnectionRetry,
            eMasterPCConnectionFailed,
            eHotKeyPressedToControlDevice,
            eHotKeyPressedToRemoveControlFromDevice,
            eAutoEdgeDetectedToControlDevice,
            eAutoEdgeDetectedToRemoveControlFromDevice,
            eConnectedMonitorIsNotLGMonitor,
            eConnectedMonitorIsLGMonitor,
            eConnectedMonitorInitFailed,
            eHotKeyRegistredSuccess,
            eHotKeyRegistredFailed,
            eHoyKeyUnregisterSuccess,
            eHotKeyUnregisterFailed,
            eDirectConnectionToSubSuccess,
            eDirectConnectionToSubFailed,
            eDirectSubPCConectionAlreadyExist,
            eSubPCControlStartedOnApplyButton,
            eNetworkConnectionSuccess,
            eAutoStartEnabled,
            eAutoStartDisabled,
            ePCPositionMainIsRight,
            ePCPositionMainIsLeft,
            eHotKeySelectAnySpecialKey,
            eBallonFileNoStatus,
            eBallonFileTransferStarted,
            eBallonFileTransferInProgress,
            eBallonFileTransferCompleted,
            eBallonFileStatusAlreadyExist,
            eBallonFileStatusDirectoryAlreadyExist,
            eBallonFileStatusNoSpaceAtDestinationForFile,
            eBallonFileStatusNoSpaceAtDestinationForDirectory,
            eBallonFileTransferCancelled,
            eBallonFileStatusNetworkError,
            eBallonFileNoSelectedPath,
            eBallonFileStatusUnknownError,
            eBallonFileStatusFileOverriteAborted,
            eBallonFileStatusDirectoryOverriteAborted,
            eBallonFileStatusFileOverriteStarted,
            eBallonFileStatusDirectoryOverriteStarted,
            eBallonLocalCopyIsCopiedByUser,
            eBallonFileTransferAlreadyIsInProgress,
            eMessageAlreadySuBPCConnectionInProgress,
            eBallonFileProgressStatusMessage,
            eBallonFileTransferMaxmiumFileSize,
            eBallonFileTranfserMaximumNumber,
            eBallonFileTransferMaximumFolderDepth,
            eBallonMultipleMainPCConnectionIsAccepted,
            eBallonMultipleMainPCConnectionIsRejected,
            eBallonFileTransferHotKeyRegistredSuccess,
            eBallonFileTransferHotKeyRegistredFailed,
            eBallonFileTranfserHotKeyUnRegistredSuccess,
            eBallonFileTranfserHotKeyUnRegistredFailed,
            eBallonFileTransferFileNameUpdate,
            eBallonFileTransferFileCopyNewStatusUpdate,
            eBallonSubPCConnectionIsDisconnected,
            eBallonTextStatusClipboardDataExist,
            eBallonTextStatusNotSupportedFormat,
            eBallonTextStatusSizeExceedingLimit,
            eBallonFileTransferEnd,
            eBallonFileTransferErrorDuringTransfer,
        }

        /// <summary>
        /// eModeNone is 0 and is what default and Clear give. eUnInitialized is a separate value,
        /// 7, so "no mode chosen" and "not initialized" can be told apart.
        /// </summary>
        public enum T_E_CONNECTION_MODE
        {
            eModeNone,
            eServerMode,
            eClientMode,
            eMultiCastServer,
            eMultiCastClient,
            eUDPServer,
            eUDPClient,
            eUnInitialized
        }

        public enum T_E_MOUSE_POSITION
        {
            eMousePositionNone,
            eMousePositionInPrimaryDisplay,
            eMousePositionInExtendedDisplay

        }
        /// <summary>
        /// Numbers follow the order of declaration, not OS release order: eMAC_OS_10 is 6,
        /// eWINDOWS_OS_81 is 7, eMAC_OS_11 is 8 and eWINDOWS_OS_10 is 9. A numeric greater-than
        /// test does not rank versions. New members are appended so existing numbers stay fixed.
        /// </summary>
        public enum T_E_OS_TYPE
        {
            eNOOS,
            eWINDOWS_OS_7,
            eWINDOWS_OS_8,
            eMAC_OS_7,
            eMAC_OS_8,
            eMAC_OS_9,
            eMAC_OS_10,
            eWINDOWS_OS_81,
            eMAC_OS_11,
            eWINDOWS_OS_10,
            eMAC_OS_12,
            eMAC_OS_13,//MAC OS 13 Card No.22-2068
        }

        public enum T_E_RECEIVE_IP_ADDRESS_SOURCE
        {
            eSourceIsNone,
            eSourceIsMulticast,
            eSourceIsTCP,
            eSourceIsUDP,
            eSourceIsSubPCTCPServer
        }


        /// <summary>
        /// This numbering is independent of T_E_FRAME_DIRECTION and T_E_SUBPC_POSITION. For
        /// example, left is 2 and right is 3 here, while the frame enum has e_RIGHT at 0. Convert
        /// between these enums with an explicit mapping, never an int cast.
        /// </summary>
        public enum T_E_SET_MOUSE_POSITION
        {
            eMousePositionNone,
            eMousePositionCenter,
            eMousePositionLeftOfMainPC,
            eMousePositionRightOfMainPC,
            eMousePositionTopOfMainPC,
            eMousePositionBottomOfMainPC,
            eMousePositionLeftBottomOfMainPC,
            eMousePositionRightTopOfMainPC,
            eMousePositionRightBottomOfMainPC,
            eMousePositionLeftTopOfMainPC
        }

        public enum T_E_SUBPC_MASTER_PC_CONNECT_STATUS
        {
            eConnectionStatueNone,
            eConnectionFailed,
            eConnectionSuccess,
            eConnectionRetry,
            eConnectionForceRemove
        }

        public enum T_E_MASTER_PC_CONNECTION_REQUEST_ACK
        {
            eNOMASTER_PC_CONNECTION_REQUEST,
            eMASTERPC_CONNECTION_REQUEST_ACCEPTED,
            eMASTERPC_CONNECTION_REQUEST_REJECTED,
            eMASTERPC_CONNECTION_REQUEST_MAX_CONNECTION,
            eMASTERPC_REQUEST_VALIDATE_PIN,
            eMASTERPC_CONNECTION_REQUEST_NEW_PIN_AUTHENTICATION,
            eMASTERPC_CONNECTION_REQUEST_PIN_VERIFICATION,
            eMASTERPC_CONNECTION_PIN_APPROVED,
            eMASTERPC_CONNECTION_REQUEST_BUSY,
            eMASTERPC_CONNECTION_REQUEST_CANCEL,
            eMASTERPC_CONNECTION_TOGGLE_OFF,
        }

        public enum T_E_FILE_TRANSFER_PROGRESS_MODE
        {
            eNoneMode,
            eTextMode,
            eFileMode,
        }
        public enum T_E_FILE_TRANSFER_TYPE
        {
            eFileTrasferType_None,
            eFileTrasferType_HotKey,
            eFileTrasferType_DragDrop,
        }
        /// <summary>
        /// Values run implicitly from 0 (None) to 8 (DragDropDestName). Aliases and explicit
        /// restarts then reuse or pin numbers, so several names can share one value.
        /// </summary>
        public enum T_E_FILE_TRANSFER_INFO_TYPE
        {
            eFileType_None,
            eFileType_Copy,
            eFileType_CopyAck,
            eFileType_Paste,
            eFileType_PasteAck,
            eFileType_Complete,
            eFileType_DragDrop,
            eFileType_BalloonMsg,
            eFileType_DragDropDestName,
            /// <summary>
            /// Completed is another name for Complete (5). A switch cannot list both as separate
            /// case labels, and converting 5 to text may produce either name.
            /// </summary>
            eFileType_Completed = eFileType_Complete,
            /// <summary>
            /// The explicit restart at DragDropDestName + 1, which is 9, is needed. After the alias
            /// at 5 the next implicit value would be 6, which would collide with DragDrop. Later
            /// members continue from here: StartFileInitationSrcPC is 10, and so on up to
            /// eFileProcessRestrict at 16.
            /// </summary>
            eFileType_FileInfo = eFileType_DragDropDestName + 1,
            eFileType_StartFileInitationSrcPC,
            eFileType_FIleDstPCInitiationInfo,
            eFileType_DragDropNotifyDstpcForFT,
            eFileType_NextFTAreNotAllowedSrcOrDstPCFTProgress,
            eFileType_DragDrop_PasteStart,
            eFileType_PasteEnd,
            eFileProcessRestrict,
            /// <summary>
            /// eGET_DESTINATION_PC_IP_ADDRESS equals DragDrop_PasteStart (14). A received 14
            /// therefore stands for both, and a switch can handle only one of the two names.
            /// </summary>
            eGET_DESTINATION_PC_IP_ADDRESS = eFileType_DragDrop_PasteStart
        }

        public enum T_E_FILE_TRANSFER_ACTION
        {
            eCopyFile,
            ePasteFolder,
            eFileType_AppClipBoardPaste,
            eFileType_AppMouseDragDrop
        }

        public enum T_E_FILE_TRANSFER_STATE
        {
            eFileType_Idle,
            eFileType_Progress
        }

        public enum T_E_FILE_TRANSFER_STATUS
        {
            eFILE_TRANSFER_NONE,
            eFILE_TRANSFER_START
        }

        public enum T_E_CLIPBOAD_COPY_STATUS
        {
            eClipBoardCopyStatusNone,
            eClipBoardCopyStatusFile,
            eClipBoardCopyStatusText,
            eClipBoardNoCopyDataExist,
        }

        public enum T_E_CLIPBOARD_SIZE_STATUS
        {
            eClipBoardSizeIsNone,
            eClipBoardSizeIsInRange,
            eClipBoardSizeOutOfRange,
        }


        /// <summary>
        /// Implicit values run from None (0) to PIN_Authentication_Request (19). The explicit
        /// DeviceInfo = 22 leaves 20 and 21 unassigned.
        /// </summary>
        public enum T_E_MESSAGE_INFORMATION
        {
            eMessageInformation_None,
            eMessage_Authentication,
            eMessage_KeyBoardData,
            eMessage_MouseData,
            eMessage_Multicast,
            eMessage_NewClientAdded,
            eMessage_MasterDisconnected,
            eMessage_ConnAlive,
            eMessage_MasterConnectionRequest,
            eMessage_MasterConnectionAck,
            eMessage_UDPMouseData,
            eMessage_UDPKeyBoardData,
            eMessage_ClipBoard,
            eMessage_MultiMasterConnRequest,
            eMessage_MultipleMasterUDPStatus,
            eMessage_NetworkTCPConnStatus,
            eMessage_NetworkIPCMouseUDPData,
            eMessage_MasterPCLocation,
            eMessage_FileTransferClient,
            eMessage_PIN_Authentication_Request,
            eMessage_DeviceInfo = 22,//2.0 onwards added
            eMessage_DragWindowFileTransfer=23,

            /// <summary>
            /// MainPCLocation is pinned at 24, and it is a different value from MasterPCLocation
            /// (17). The members after it still count up implicitly: DisplayChangeEvent is 25, and
            /// so on to SUB_PC_NAME at 32. Inserting a member between them would renumber the later
            /// ones.
            /// </summary>
            eMessage_MainPCLocation = 24,
            eMessage_DisplayChangeEvent,
            eMessage_PBPMode,
            eMessage_MobileResolution_Orientation,

            eMessage_KM_Switch,

            eMessage_MobileDisconnected, //2.0.12 release

            eMessage_MobilePowerStateUpdate, //2.1.3 release

            eMessage_SubDevice_Relaunch, //2.0.18 release

            eMessage_SUB_PC_NAME,
        }




        public enum T_E_DIRECT_TCP_CONNECTION_MODE
        {
            eNoDirectTCPConnectionMode,
            eDirectConnectionModeIsEnterIPAddress,
            eDirectConnectionModeIsApplyButton,
        }

        public enum T_E_DIRECT_TCP_CONNECTION_STATUS
        {
            eDirectConnectionStatusNone,
            eDirectConnectionStatusFailed,
            eDirectConnectionStatusSuccess,
            eDirectConnectionMasterIPSendSuccess,
            eDirectConnectionMasterIPSendFailed,
            eDirectConnectionStatusAck,
            eDirectConnectionStatusAckRecOnSub,
        }

        public enum T_E_NETWORK_CONNECTION_UPDATE
        {
            eNetworkConnectionUpdateNone,
            eNetworkConnectionIsAlive,
            eNetworkConnectionDisconnectUpdate,
            eNetworkConnectionForceRemove,
            eNetworkConnectionForceRemoveFromDlg,
        }

        /// <summary>
        /// Here right is 1 and left is 2, and the corner values 5 to 8 are ordered differently from
        /// both T_E_SET_MOUSE_POSITION and T_E_FRAME_DIRECTION, so none of the three can be cast
        /// into another.
        /// </summary>
        public enum T_E_SUBPC_POSITION
        {
            eSubPCIsNoSide,
            eSubPCInRightSide,
            eSubPCInLeftSide,
            eSubPCInTopSide,
            eSubPCInBottomSide,
            eSubPCInRightTopSide,
            eSubPCInRightBottomSide,
            eSubPCInLeftBottomSide,
            eSubPCInLeftTopSide
        }

        public enum T_E_DISCONNECT_EVENT_TYPE
        {
            eDisconnect_None,
            eDisconnect_Refresh,
            eDisconnect_ToggleOff,
            eDisconnect_SubPCX,
        }

        /// <summary>
        /// eModeNoPage (4) is the explicit "no page" marker. A zero-initialised struct instead
        /// reads as eModeHomePage.
        /// </summary>
        public enum T_E_DCModeInfo
        {
            eModeHomePage = 0,
            eMainPCMode,
            eSubPCMode,
            eMobileMode,
            eModeNoPage
        }

        public enum T_E_Sub_PC_Status
        {
            eSubPC_Status_None,
            eSubPC_Disconnected, //for DualControl Home Page - showing as read
            eSubPC_Connected, //for DualControl Home Page - showing as orange
            eSubPC_Controlled, //for DualControl Home Page - showing as blue - Not used in v1.5 onwards
            eSubPC_UnControlled, //for DualControl Home Page - showing as not used on v1.5 onwards
        }

        /// <summary>
        /// eSubPCContextActive is an alias for eCONNECTEDSTATE (1). Any test against it also
        /// matches connected entries, and a switch cannot list both names as separate cases.
        /// </summary>
        public enum T_E_SUBPC_STATE
        {
            eNASTATE,
            eCONNECTEDSTATE,
            eDISCONNECTEDSTATE,
            // A canvas entry is context active while its sub PC is connected (state 1).
            eSubPCContextActive = eCONNECTEDSTATE
        }

        public enum T_E_DUALCONTROL_PC_CONNECTION_STATE
        {
            eNoDualControlPCConnectionState,
            eDualControlPCNeedToClose,
            eDualControlPCConnectionAlive,
            eDualControlPCDisconnected,
            eDualControlPCRelaunch,
        }

        /// <summary>
        /// The supported configuration is 0, so both a zero-initialised
        /// T_S_DCCurrentModeInformation and its Clear report a supported monitor.
        /// </summary>
        public enum T_E_DC_SUPPORTED_MONITOR_CONFIG
        {
            eMonitor_Supported_Config,
            eNotSupported_Monitor,
            eNoUSB_Monitor,
            eUSBMonitor_More_Than_One
        }

       

        //The below order should match as per the const MUST have "unsigned char"
        public struct T_S_CONNECTED_DEVICE_CONFIGURATION
        {
            /// <summary>
            /// The struct has no StructLayout attribute. It therefore gets the default sequential
            /// layout and the default Ansi charset, so each 260-slot string marshals as 260
            /// single-byte characters, even when nested inside a struct marked Unicode. ByValTStr
            /// reserves one slot for the terminator, so at most 259 characters survive marshalling;
            /// longer strings are truncated.
            /// </summary>
            public T_E_OS_TYPE eOSType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrMacAddress;


            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrHostName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrUniqueID;

            public int bKeyExists;

            public int iKeyPair;

            /// <summary>
            /// Strings are reset to empty rather than null, so code that reads the fields can call
            /// string members on them without a null check.
            /// </summary>
            public void Clear()
            {
                eOSType = T_E_OS_TYPE.eNOOS;
                ucarrMacAddress = "";
                ucarrHostName = "";
                ucarrUniqueID = "";
                bKeyExists = 0;
                iKeyPair = 0;
            }
        }

        //The below order should match as per the const MUST have "unsigned char"
        public struct T_S_CONNECTED_DEVICE_CONFIGURATION1
        {
            /// <summary>
            /// This matches T_S_CONNECTED_DEVICE_CONFIGURATION field for field, except that the
            /// host-name string slot is replaced by a 260-byte array. Under the default Ansi
            /// charset that slot is also 260 bytes, so both structs keep the same size and offsets.
            /// </summary>
            public T_E_OS_TYPE eOSType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrMacAddress;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            public byte[] Test;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrUniqueID;

            public int bKeyExists;

            public int iKeyPair;

            public void Clear()
            {
                eOSType = T_E_OS_TYPE.eNOOS;
                ucarrMacAddress = "";
                ucarrUniqueID = "";
                bKeyExists = 0;
                iKeyPair = 0;
            }
        }


        //The below order should match as per the const
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_MASTER_PC_CONNECTION_REQUEST_ACK
        {
            /// <summary>
            /// Clear calls the nested struct's Clear directly on the field. The field is accessed
            /// in place, so that call resets the stored configuration itself, not a temporary copy.
            /// </summary>
            public T_S_CONNECTED_DEVICE_CONFIGURATION stDeviceConfiguration;
            public T_E_MASTER_PC_CONNECTION_REQUEST_ACK eConnRequestStatus;

            public void Clear()
            {
                stDeviceConfiguration.Clear();
                eConnRequestStatus = T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eNOMASTER_PC_CONNECTION_REQUEST;
            }
        }


        //for-list
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST
        {
            /// <summary>
            /// The canvas and the position list are references. Copying this struct copies the
            /// references, so two copies share and modify the same list. Clear gives this copy a
            /// new empty list instead of emptying the shared one, so other copies keep the old
            /// contents.
            /// </summary>
            public object objSubPCCanvas;

            public List<T_E_FRAME_DIRECTION> lstPCPosition;

            public T_S_MASTER_PC_CONNECTION_REQUEST_ACK stSubPCInfoForList;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strSubPCCanvasName;

            public void Clear()
            {
                objSubPCCanvas = null;
                stSubPCInfoForList.Clear();
                strSubPCCanvasName = "";
                lstPCPosition = new List<T_E_FRAME_DIRECTION>();
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_PC_POSITION_IN_PC_CONFIG
        {
            /// <summary>
            /// Clear resets only the canvas reference; lstPCPosition keeps its current list and
            /// contents.
            /// </summary>
            public object objPCCanvas;
            public List<T_E_FRAME_DIRECTION> lstPCPosition;

            public void Clear()
            {
                objPCCanvas = null;
            }
        }

        //For Mobile Case - EOSWD-11163 - Hard coded pass mac address
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_MASTER_PC_CONNECTION_REQUEST_ACK1
        {
            /// <summary>
            /// Same shape as T_S_MASTER_PC_CONNECTION_REQUEST_ACK but built on the byte-array
            /// device variant. Its Clear likewise resets the nested struct in place through the
            /// field.
            /// </summary>
            public T_S_CONNECTED_DEVICE_CONFIGURATION1 stDeviceConfiguration;
            public T_E_MASTER_PC_CONNECTION_REQUEST_ACK eConnRequestStatus;

            public void Clear()
            {
                stDeviceConfiguration.Clear();
                eConnRequestStatus = T_E_MASTER_PC_CONNECTION_REQUEST_ACK.eNOMASTER_PC_CONNECTION_REQUEST;
            }
        }



        //The below order should match as per the const - Sub PC Info and its State
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_DUALCONTROL_SUBPC_CONNECTION
        {
            /// <summary>
            /// Under CharSet.Unicode each 260-slot string occupies 520 bytes. With default packing,
            /// strIPAddress fills offsets 0 to 519, bConnStatus sits at 520 and the short iCount at
            /// 524. Two padding bytes follow, so eOSType starts at 528. Changing a field's type or
            /// position shifts every later offset.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strIPAddress;

            public int bConnStatus;

            public short iCount; // Retry Connection Count

            public T_E_OS_TYPE eOSType;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strSubPCDomainName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strSubPCUniqueID;

            //Good Logic to support new saparate sub pc table.
            public int bApplyBtnStatus;

            public T_E_SUBPC_STATE bIsState; // subpc state NA,Connected, Disconnected

            public void Clear()
            {
                strIPAddress = "";
                strSubPCDomainName = "";
                strSubPCUniqueID = "";
                bConnStatus = 0;
                bIsState = T_E_SUBPC_STATE.eNASTATE;
                eOSType = T_E_OS_TYPE.eNOOS;
                iCount = 0;
                bApplyBtnStatus = 0;
            }

        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_DEVICE_IP_ADDRESS
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrIPAddress;//ipv4 222.222.222.222 3*4+3+1

            /// <summary>
            /// Under CharSet.Unicode the char marshals as two bytes. Clear sets it to the zero
            /// character.
            /// </summary>
            public char ucState;

            public void Clear()
            {
                ucState = Convert.ToChar(0);
                ucarrIPAddress = "";
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_CONNECTION_CONFIGURATION
        {
            /// <summary>
            /// Each plain bool field here marshals by default as a 4-byte Win32 BOOL, not one byte,
            /// unless given MarshalAs(UnmanagedType.U1). Each ushort field holds values from 0 to
            /// 65535.
            /// </summary>
            public T_E_CONNECTION_MODE eConncetionMode;

            public ushort unPingDuration;

            public ushort unTimeOut;
            /* bool does not work with C++. use bool as unsigned char, Should carefull for other parameteres who are using bool datatype */
            public bool bRetryNeeded;

            public ushort unBroadCastDuration;

            /* bool does not work with C++. use bool as unsigned char, Should carefull for other parameteres */
            public bool bEncryptionStatus;

            public bool bIsPCToPC;

            public bool bKeyExists;

            public int iKeyValue;

            public void Clear()
            {
                eConncetionMode = T_E_CONNECTION_MODE.eModeNone;
                unPingDuration = 0;
                unTimeOut = 0;
                unBroadCastDuration = 0;
                bEncryptionStatus = false;
                bIsPCToPC = false;
                bKeyExists = false;
            }
        }

        public struct T_S_MASTER_PC_CONNECTION_REQUEST_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string ucarrMacAddress;

            public void Clear()
            {
                ucarrMacAddress = "";
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_PROCESS_INFO
        {
            /// <summary>
            /// This holds a managed Process reference rather than a raw handle. Clear drops the
            /// reference by setting it to null and resets the mode to NONE.
            /// </summary>
            public Process m_hProcessHandle;

            public T_E_FILE_MODE eFileMode;

            public void Clear()
            {
                eFileMode = T_E_FILE_MODE.eFILEMODE_NONE;
                m_hProcessHandle = null;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_REGISTER_HOT_KEY_VALUES
        {
            /// <summary>
            /// Four modifier flags plus a key index. T_S_REGISTER_HOT_KEY_VALUESINFO carries the
            /// same fields as ints, so converting to it means mapping true to 1 and false to 0 for
            /// each flag.
            /// </summary>
            public bool bAltKeyState;

            public bool bShiftKeyState;

            public bool bCtrlKeyState;

            public bool bSettingKeyState;

            public int nKeyCodeIndex;

            public void Clear()
            {
                bAltKeyState = false;
                bShiftKeyState = false;
                bCtrlKeyState = false;
                bSettingKeyState = false;
                nKeyCodeIndex = 0;
            }
        }

        /// <summary>
        /// Both enums start at their None value, so Clear gives the same result as a
        /// zero-initialised struct.
        /// </summary>
        public struct T_S_CLIPBOARD_STATUS_MESSAGE
        {
            public T_E_CLIPBOAD_COPY_STATUS eCopyStatus;

            public T_E_CLIPBOARD_SIZE_STATUS eSizeStatus;

            public void Clear()
            {
                eCopyStatus = T_E_CLIPBOAD_COPY_STATUS.eClipBoardCopyStatusNone;
                eSizeStatus = T_E_CLIPBOARD_SIZE_STATUS.eClipBoardSizeIsNone;
            }
        }

        /// <summary>
        /// The fields are plain strings with no MarshalAs attributes, so this struct is only filled
        /// and read in managed code here.
        /// </summary>
        public struct DCNetworkAdapterInformation
        {
            public NetworkInterfaceType objInterFaceType;

            public string strUserFriendlyName;

            public string strMacAddress;

            public string strNetworkGUID;

            public string strNetworkIPAddress;

            public string SSID;

            public bool  bNetworkConnectionsStatus;

            public void Clear()
            {
                // Clear sets the display name to "N/A" rather than empty. That text stays in place
                // for any adapter type that UpdateUserFriendlyName does not rename.
                objInterFaceType = NetworkInterfaceType.Unknown;
                strUserFriendlyName = "N/A";
                strMacAddress = "";
                strNetworkGUID = "";
                strNetworkIPAddress = "";
                SSID = "";
                bNetworkConnectionsStatus = false;
            }

            /// <summary>
            /// The name is derived only from objInterFaceType, so set that field first. Ethernet
            /// becomes "Ethernet" and Wireless80211 becomes "Wi-Fi"; any other type, such as
            /// Loopback, keeps the current name, which is "N/A" after Clear. Calling this on a List
            /// element accessed by index changes only a temporary copy, so write the updated struct
            /// back.
            /// </summary>
            public void UpdateUserFriendlyName()
            {
                if (objInterFaceType == NetworkInterfaceType.Ethernet)
                    strUserFriendlyName = "Ethernet";
                else if (objInterFaceType == NetworkInterfaceType.Wireless80211)
                    strUserFriendlyName = "Wi-Fi";
            }
        }

        public struct T_S_DCCurrentModeInformation
        {
            public T_E_DCModeInfo ePreviousMode;

            public T_E_DCModeInfo eCurrentMode;

            public T_E_DCModeInfo eCurrentSelectedMode;

            public T_E_DC_SUPPORTED_MONITOR_CONFIG eMonitorConfig;

            public string OSName;

            public string strHostName;

            public string IPAddress;

            public bool iDCNWConnectionStatus;

            public bool iNetworkConnectionStatus;

            public bool bIsLGMonitor;

            public T_E_CONNECTION_MODE eConnectionMode;

            public bool FileTransferStatus;

            public int nMainPCLocation;

            public bool bIsCloneModeEnabled;

            /// <summary>
            /// Clear differs from a zero-initialised struct. Clear sets previous and selected to
            /// eModeNoPage and current to eModeHomePage, whereas the default value sets all three
            /// to eModeHomePage (0).
            /// </summary>
            public void Clear()
            {
                ePreviousMode = T_E_DCModeInfo.eModeNoPage;
                eCurrentMode = T_E_DCModeInfo.eModeHomePage;
                eCurrentSelectedMode = T_E_DCModeInfo.eModeNoPage;
                eConnectionMode = T_E_CONNECTION_MODE.eModeNone;
                eMonitorConfig = T_E_DC_SUPPORTED_MONITOR_CONFIG.eMonitor_Supported_Config;
                iDCNWConnectionStatus = false;
                iNetworkConnectionStatus = false;
                bIsLGMonitor = false;
                FileTransferStatus = false;
                bIsCloneModeEnabled = false;
                OSName = "";
                IPAddress = "";
                strHostName = "";
                nMainPCLocation = 0; //default mainpc is left
            }
        }


        /// <summary>
        /// No CharSet is declared, so the 256-slot Ansi buffer holds at most 255 characters plus
        /// the terminator.
        /// </summary>
        public struct T_S_DUALCONTROL_MULTILE_MAIN_PC_CONNECTION_STATE_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ucarrIPAddress;

            public int eConnectionState;

            public void Clear()
            {
                ucarrIPAddress = "";
                eConnectionState = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_REGISTER_HOT_KEY_VALUESINFO
        {
            /// <summary>
            /// Same flags as T_S_REGISTER_HOT_KEY_VALUES, but each takes a fixed 4-byte int slot,
            /// with 0 for off and 1 for on.
            /// </summary>
            public int bAltKeyState;

            public int bShiftKeyState;

            public int bCtrlKeyState;

            public int bSettingKeyState;

            public int nKeyCodeIndex;

            public void Clear()
            {
                bAltKeyState = 0;
                bShiftKeyState = 0;
                bCtrlKeyState = 0;
                bSettingKeyState = 0;
                nKeyCodeIndex = 0;
            }
        }


        /// <summary>
        /// Each address buffer holds up to 99 characters plus the terminator, which is enough for a
        /// dotted IPv4 string of at most 15 characters.
        /// </summary>
        public struct T_S_SHARE_DRAG_FILE_TRANSFER_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string m_szSourceIPAddress;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string m_szDestinationIPAddress;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string m_szUniqueAddress;

            public int m_nFileTransferInprogress;

            public int m_nFileTranferActionType;

            public int m_nFileTransferInfoType;

            public int eDragFileDirection;


            /// <summary>
            /// Call this before use. A zero-initialised struct has eDragFileDirection 0, which
            /// reads as e_DRAG_RIGHT_SIDE, while InitializeInfo sets it to -1 (e_DRAG_None). The
            /// enum values are stored as ints so the layout stays fixed at 4 bytes per field.
            /// </summary>
            public void InitializeInfo()
            {
                m_szSourceIPAddress = "";
                m_szDestinationIPAddress = "";
                m_szUniqueAddress = "";
                m_nFileTransferInprogress = 0;
                m_nFileTranferActionType = 0;
                m_nFileTransferInfoType = 0;
                eDragFileDirection = (int)E_DRAG_FILE_DIRECTION.e_DRAG_None;
            }
        }

        //2.3.0
        public struct T_S_MOBILE_RES_ORIENTATION_INFO
        {
            public int iWidth;
            public int iHeight;
            public int iOrientation;

            /// <summary>
            /// Clear zeroes all three fields, giving the same result as a zero-initialised struct.
            /// </summary>
            public void Clear()
            {
                iWidth = 0;
                iHeight = 0;
                iOrientation = 0;

            }
        }

        //DDC/CI
        public struct T_S_DDCIMonitorInfo
        {
            /// <summary>
            /// Clear zeroes the ID and both flags, giving the same result as a zero-initialised
            /// struct.
            /// </summary>
            public int iMonitorID;

            public bool bIsUSBSupportedMonitor;

            public bool bIsDDCCIInitialized;


            public void Clear()
            {
                iMonitorID = 0;
                bIsUSBSupportedMonitor = false;
                bIsDDCCIInitialized = false;
            }
        }

        /// <summary>
        /// Field order, types and sizes match T_S_SUB_PC_DETAILS_INFO exactly, so both marshal to
        /// the same bytes. The only difference is that this struct has the lowercase clear method.
        /// </summary>
        public struct T_S_SUB_PC_DETAILS
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string subPCID;

            public int nPacketDataLen;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string pcEdges;

            public void clear()
            {
                subPCID = "";
                nPacketDataLen = 0;
                pcEdges = "";
            }
        }

        /// <summary>
        /// Plain strings with no MarshalAs attributes. Note that the reset method here is the
        /// lowercase clear.
        /// </summary>
        public struct T_S_SUBPC_AUTOCONNECTION
        {
            public string strSubPCIPAddress;

            public string strUniqueAddress;

            public void clear()
            {
                strSubPCIPAddress = "";
                strUniqueAddress = "";
            }
        }

        public const int MOUSE_X_EDGE_MARGIN = 2;
        public const int MOUSE_Y_EDGE_MARGIN = 2;

        public struct SUB_PC_OVERLAPED_POSITION
        {
            /// <summary>
            /// The canvas is held as a plain object reference, so copies of this struct share one
            /// canvas. Clear drops the reference and sets the area to 0.0.
            /// </summary>
            public object overlaped_canvas;
            public double overlaped_area;

            public void Clear()
            {
                overlaped_canvas = null;
                overlaped_area = 0.0;
            }
        }

        /*network*/
        //TPC - 3 strings
        public struct T_S_MASTER_PC_CONNECTION_REQUEST_ACKINFO
        {
            /// <summary>
            /// Every enum and flag here is an int, and the strings use 256 slots. Its layout
            /// therefore differs from T_S_MASTER_PC_CONNECTION_REQUEST_ACK, which nests an enum and
            /// 260-slot strings, so converting between them must go field by field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string szDeviceId;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string ucarrMacAddress;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string ucarrHostName;

            public int eOSType;

            public int bKeyExists;

            public int iKeyPair;

            public int eConnRequestStatus;
        }

        public struct T_S_NEWTWORK_CONNECTION_INFO
        {
            /// <summary>
            /// All string fields are inline fixed buffers, not pointers. The 256-slot fields keep
            /// at most 255 characters, and i_ptrData keeps at most 1023.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string i_ptrDeviceID;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string i_ptrSource;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string i_ptrDestination;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string i_ptrData;

            /// <summary>
            /// The data length is carried separately from the data buffer, so it can disagree with
            /// the buffer contents if a caller sets only one of them.
            /// </summary>
            public int i_unDataLength;

            public int i_eDataType;

            public int i_nConnectionMode;
        }

        public struct T_S_NEWTWORK_TCP_DATA
        {
            #region InnerStruct

            //2 Strings
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string i_ptrDeviceID;

            //string
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1025)]
            public string i_ptrData;

            public int i_unDataLength;

            public int i_eDataType;

            #endregion
        }

        public struct T_S_CONNECTION_CONFIGURATION_IPADDRESSINFO
        {
            /// <summary>
            /// This is the int-only counterpart of T_S_CONNECTION_CONFIGURATION. The ushort
            /// durations are widened to int and the bool flags become ints holding 0 or 1. The
            /// field order also differs, for example iKeyValue comes before the flags, so convert
            /// field by field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string i_ptrSourceIPAddress;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string i_ptrDestinationIPAddress;

            public int nDirectTCPConnectionMode;

            public int nConncetionMode;

            public int unPingDuration;

            public int unTimeOut;

            public int unBroadCastDuration;

            public int iKeyValue;

            public int bRetryNeeded;

            public int bEncryptionStatus;

            public int bIsPCToPC;

            public int bKeyExists;
        }


        public struct T_S_CURRENT_CONTROLLED_IP_INFO
        {
            /// <summary>
            /// A single Ansi buffer of 256 slots, so at most 255 characters are kept.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strCurrentControlledIPAddress;
        }

        public struct T_S_DUALCONTROL_SUBPC_CONNECTION_INFO
        {
            /// <summary>
            /// Unlike T_S_DUALCONTROL_SUBPC_CONNECTION, the domain name comes right after the IP
            /// address, the unique ID is absent, iCount is an int rather than a short, and both
            /// enums are stored as ints. The two layouts therefore do not line up byte for byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strIPAddress;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strSubPCDomainName;

            public int bConnStatus;

            public int iCount; // Retry Connection Count

            public int eOSType;

            public int bApplyBtnStatus;

            public int bIsState; // subpc state NA,Connected, Disconnected
        }

        public struct T_S_DRAG_FILE_TRANSFER_INFO
        {
            /// <summary>
            /// This lone bool marshals by default as a 4-byte value, not one byte.
            /// </summary>
            public bool bDoesStartFileTransfer;
        }

        public struct T_S_MAIN_PC_LOCATION
        {
            /// <summary>
            /// Also a lone bool, so it too marshals by default as 4 bytes.
            /// </summary>
            public bool bIsMainPCOnLeftSide;
        }

        public struct T_S_STRING_INFO
        {
            /// <summary>
            /// The 1024-slot buffer keeps at most 1023 characters, because the last slot is the
            /// terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string i_ptrStrData;
        }

        public struct T_S_SUB_PC_DETAILS_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string subPCID;

            public int nPacketDataLen;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string pcEdges;
        }
    }
}
