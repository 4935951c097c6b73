namespace Dual_Controller.KeyHandler
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using DualDual_Controller.Common;

    /// <summary>
    /// Registers the device-switch and file-transfer hot keys on a window. Windows then posts
    /// WM_HOTKEY to that window with the hot key's id in wParam.
    /// </summary>
    public class HotKeyHandler
    {
        public const int WM_HOTKEY = 0x0312;

        public const int HOTKEY_ID_SWITCH = 1;

        public const int HOTKEY_ID_FILETRANSFER = 2;

        private const uint MOD_ALT = 0x0001;
        private const uint MOD_CONTROL = 0x0002;
        private const uint MOD_SHIFT = 0x0004;

        private Window m_objWindow;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public HotKeyHandler(Window i_objWindow)
        {
            m_objWindow = i_objWindow;
        }

        /// <summary>
        /// Registers the switch hot key, or the file-transfer one when bIsFileTransferHotKey is
        /// true. A disabled setting only removes the hot key. Any earlier registration of the same
        /// id is replaced.
        /// </summary>
        public bool RegisterHotKeys(DualControllerCommon.T_S_REGISTER_HOT_KEY_VALUES stHotKeyValues, bool bIsFileTransferHotKey)
        {
            UnRegisterHotKeys(bIsFileTransferHotKey);
            if (!stHotKeyValues.bSettingKeyState)
            {
                return false;
            }

            uint unModifiers = 0;
            if (stHotKeyValues.bAltKeyState)
                unModifiers |= MOD_ALT;
            if (stHotKeyValues.bCtrlKeyState)
                unModifiers |= MOD_CONTROL;
            if (stHotKeyValues.bShiftKeyState)
                unModifiers |= MOD_SHIFT;

            // The keys the settings window shows: the right arrow to switch, F7 for file transfer.
            Keys eKey = bIsFileTransferHotKey ? Keys.F7 : Keys.Right;
            return RegisterHotKey(GetWindowHandle(), GetHotKeyID(bIsFileTransferHotKey), unModifiers, (uint)eKey);
        }

        public bool UnRegisterHotKeys(bool bIsFileTransferHotKey)
        {
            return UnregisterHotKey(GetWindowHandle(), GetHotKeyID(bIsFileTransferHotKey));
        }

        private static int GetHotKeyID(bool bIsFileTransferHotKey)
        {
            return bIsFileTransferHotKey ? HOTKEY_ID_FILETRANSFER : HOTKEY_ID_SWITCH;
        }

        private IntPtr GetWindowHandle()
        {
            return new WindowInteropHelper(m_objWindow).Handle;
        }
    }
}
