namespace DualController.FileTransferInfo
{
    /// <summary>
    /// The main window's file-transfer object; the transfer itself runs in the Dual Control stack.
    /// </summary>
    public class FileTransfer
    {
    }
}
