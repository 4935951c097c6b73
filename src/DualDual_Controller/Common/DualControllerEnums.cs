namespace DualDual_Controller.Common
{
    /// <summary>
    /// Screen edge sent to the stack as the side where control leaves; 0 is no edge.
    /// </summary>
    public enum T_E_MOUSE_EDGE_POSITION
    {
        e_LEFT = 1,
        e_RIGHT,
        e_TOP,
        e_BOTTOM,
        e_LEFT_TOP,
        e_LEFT_BOTTOM,
        e_RIGHT_TOP,
        e_RIGHT_BOTTOM
    }

    /// <summary>
    /// The Mac OS types among DualControllerCommon.T_E_OS_TYPE, with the same values.
    /// </summary>
    public enum T_E_SUBPC_OSINFO
    {
        e_SP_OSTYPE_MAC = 3,
        e_SP_OSTYPE_MAC_10_5_8 = 4,
        e_SP_OSTYPE_MAC_10_6 = 5,
        e_SP_OSTYPE_MAC_10_7 = 6,
        e_SP_OSTYPE_MAC_10_9 = 8,
        e_SP_OSTYPE_MAC_10_10 = 10,
        e_SP_OSTYPE_MAC_10_11 = 11
    }

    /// <summary>
    /// Connection colour of a sub PC tile on the PC configuration canvas.
    /// </summary>
    public enum T_CONNECTION_STATUS_VALUE
    {
        None = 0,
        Green = 1,
        Red = 2
    }

    /// <summary>
    /// Command bytes sent to the mobile.
    /// </summary>
    public enum T_E_COMMAND_TYPE
    {
        eCMD_TYPE_STARTSTOP_TEXT_SHARING = 1,
        eCMD_TYPE_SEND_EDGE_POSITION,
        eCMD_SEND_PBP_MODE,
        eCMD_TYPE_WAKEUP_TOGGLE_OFF_MAIN_PC,
        eCMD_TYPE_SEND_DISPLAY_CHANGE_EVENT
    }

    public enum T_E_TXT_TRANSFER_MODE_INFO
    {
        eTEXT_TRANSFER_NO,
        eTEXT_TRANSFER_YES
    }

    public enum T_E_POSITION_IN_SUBPC
    {
        eLEFT_SIDE_OF_SUBPC,
        eRIGHT_SIDE_OF_SUBPC
    }

    public enum T_E_DISPLAY_INPUT_RECOVER_FLAG
    {
        eDISPLAY_INPUT_RECOVER = 1
    }

    public enum T_DC_UI_RETVAL
    {
        DCWINMSG_OPERATION_PASS = 0,
        DCWINMSG_OPERATION_FAIL = 1
    }

    public enum T_E_TXT_FILEPATH_TRANSFER
    {
        eTEXT_TRANSFER,
        eFILE_TRANSFER
    }

    public enum T_E_FILETRANSFER_BALLOON_COUNT
    {
        eBallonFileTransferIgnoreCount = -1
    }

    /// <summary>
    /// The info type that tells the file-transfer router a transfer has ended.
    /// </summary>
    public enum T_E_FILETRANSFER_OPERATION
    {
        FILETRANSFER_STATUS = (int)DualDual_Controller.Common.DualControllerCommon.T_E_FILE_TRANSFER_INFO_TYPE.eFileType_Complete
    }

    public enum T_E_FILEDIR_OVER_WRITE_OPTION
    {
        eFILE_DIR_OVER_WRITE_NONE,
        eFILE_DIR_OVER_WRITE_YES,
        eFILE_DIR_OVER_WRITE_NO,
        eFILE_DIR_OVER_WRITE_ABORTED,
        eFILE_DIR_NOT_ENOUGH_SPACE_ON_SERVER
    }

    /// <summary>
    /// Option numbers of the message pop-up.
    /// </summary>
    public enum T_E_DIALOG_BOX_ID
    {
        eLaunchManualInputDialog = 100
    }

    /// <summary>
    /// Buttons of the licence agreement; the status stored for an accepted agreement is 2.
    /// </summary>
    public enum E_BUTTON_MODE
    {
        eDisagree = 1,
        eAgree = 2
    }

    public enum EFileTransferActionType
    {
        E_NONE,
        E_SEND,
        E_RECEIVE
    }

    public enum EFileTransferInfoType
    {
        E_NONE,
        E_START_SEND_FILE,
        E_SEND_DRAG_DROP_SERVER_DETAILS
    }

    public enum EFileTransferStatus
    {
        E_IDLE_OR_READY,
        E_IN_PROGRESS
    }
}
