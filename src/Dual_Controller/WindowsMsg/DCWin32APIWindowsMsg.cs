namespace Dual_Controller.WindowsMsg
{
    /// <summary>
    /// Action types of the file-transfer router beyond DualControllerCommon.T_E_FILE_MODE.
    /// </summary>
    public enum DCWin32APIWindowsMsg
    {
        START_END_FILETRANSFER_OPERATION = 3
    }
}
