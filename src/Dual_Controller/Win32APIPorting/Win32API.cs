/*
 * Holds the native signatures and matching structures for finding and messaging windows, reading
 * and moving the cursor, polling keys, and reading the monitor layout and display modes. Some
 * calls and structures go in pairs: GetMonitorInfo fills MONITORINFOEX, EnumDisplayDevices fills
 * DISPLAY_DEVICE, and EnumDisplaySettings fills DEVMODE. Each pair uses the same CharSet, so the
 * strings inside the struct are marshaled in the same width the function expects. Handles from
 * GetDC must be given back through ReleaseDC.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dual_Controller.Win32APIPorting
{
    /// <summary>
    /// P/Invoke declarations into user32, shell32 and gdi32, with the structures, constants and
    /// delegate the controller modules pass to them.
    /// </summary>
    public static class Win32API
    {
        public const int MAX_PATH = 260;
        /// <summary>
        /// Passed as dwFlags to SHGetFolderPath to get the folder's current path. The StringBuilder
        /// passed to it needs a capacity of at least MAX_PATH.
        /// </summary>
        public const int SHGFP_TYPE_CURRENT = 0;
        /// <summary>
        /// The lParam of this message points to a COPYDATASTRUCT. It has to be sent with
        /// SendMessage, because that pointer is only valid while the receiver handles the call.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;

        public enum eWINDOWSFOLDERPATH
        {
            CSIDL_COMMON_DOCUMENTS = 0x2E
        }

        public enum eHE_CONSTANT
        {
            eZERO = 0
        }

        public enum WM_Msgs
        {
            // Posted by the settings window to itself; kept apart from the stack's DCWinMsg range.
            WM_NETWORK_CONNECTION_STATUS = 0x0400 + 0x0300
        }

        public enum DeviceCaps
        {
            DESKTOPHORZRES = 118
        }

        /// <summary>
        /// A state value can carry several bits at once, so test one bit with a bitwise AND, for
        /// example to check for PRIMARY_DEVICE.
        /// </summary>
        [Flags]
        public enum DisplayDeviceStateFlags : int
        {
            DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x1,
            DISPLAY_DEVICE_PRIMARY_DEVICE = 0x4,
            DISPLAY_DEVICE_MIRRORING_DRIVER = 0x8
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public struct DRECT
        {
            public double Left;
            public double Top;
            public double Right;
            public double Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Win32Point
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// The field order follows the native MSG structure, which PeekMessage fills in place.
        /// Reordering the fields would corrupt what it returns.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NativeMessage
        {
            public IntPtr handle;
            public uint msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public POINT p;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            /// <summary>
            /// The size in bytes of the block that lpData points to.
            /// </summary>
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct T_S_DRAGDROP_INFO
        {
            public int nType;
            public int nWindowLocation;
            public int nX;
            public int nY;
            public int nWidth;
            public int nHeight;
        }

        public struct DISPLAYINFO
        {
            public bool m_bIsPrimary;
            public int m_nDisplayID;
            public string m_strDisplayName;
            public RECT m_rectBound;
            public int m_nBoundWidth;
            public int m_nBoundHeight;
            public RECT m_rectWorkArea;
            public int m_nWorkAreaWidth;
            public int m_nWorkAreaHeight;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct MONITORINFOEX
        {
            public int Size;
            public RECT Monitor;
            public RECT WorkArea;
            public uint Flags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public DisplayDeviceStateFlags StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        /// <summary>
        /// This is the display form of DEVMODE: dmPositionX through dmDisplayFixedOutput take the
        /// place of the printer fields. Set dmSize before the call. A modeNum of -1 asks
        /// EnumDisplaySettings for the current mode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        /// <summary>
        /// Called once for each monitor. Returning false stops the enumeration early.
        /// </summary>
        public delegate bool MonitorEnumDelegate(IntPtr hMonitor, IntPtr hdcMonitor, ref System.Windows.Rect lprcMonitor, IntPtr dwData);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder pszPath);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Queues the message and returns at once, unlike SendMessage, which waits until the target
        /// has handled it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool PeekMessage(out NativeMessage lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Win32Point pt);

        [DllImport("user32.dll")]
        public static extern bool SetCursorPos(int X, int Y);

        /// <summary>
        /// The short is negative while the key is held down at the moment of the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// The low bit reports a toggle key such as Caps Lock. The high bit reflects the key state
        /// as of the calling thread's message queue.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// A DC obtained here must be returned with ReleaseDC, or the handle is kept.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFOEX lpmi);

        [DllImport("user32.dll")]
        public static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MonitorEnumDelegate lpfnEnum, IntPtr dwData);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// With DESKTOPHORZRES this returns the desktop width in physical pixels. Dividing that by
        /// a scaled width gives the scale factor, for example 2880 / 1920 = 1.5.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, DeviceCaps nIndex);
    }
}
