/*
 * Declares the native DDC/CI entry points of DDCCIStackLib.dll as static P/Invoke methods, along
 * with the opcode enum and the two structs whose layouts must match what the DLL reads and writes.
 * The library-level and display-level calls come in initialize/uninitialize pairs, and the
 * per-display calls take an int display ID to choose the monitor. Opcode reads and support checks
 * fill a T_S_MONITOR_OPCODE_INFORMATION passed by reference, while SetValue and GetValue exchange
 * a T_S_DDCCIINFO. The class keeps no managed state, so every call goes straight to the DLL and
 * results come back only through return values and reference arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace DualController.DDCCISDKCommunication
{
    /// <summary>
    /// Native DDC/CI interface to interact with Monitors
    /// </summary>
    public class DDCCICommunication
    {
        /// <summary>
        /// Cdecl means the caller pops the arguments, so this must agree with how the DLL exports
        /// its functions; a mismatch corrupts the stack rather than failing cleanly. The DLL is
        /// resolved when one of these methods is first called, so a missing DLL surfaces as
        /// DllNotFoundException at that call, not at startup.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
        void InitializeDDCCILib();

        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
        void UnInitializeDDCCILib();

        /// <summary>
        /// With no MarshalAs on the return, the bool result is read as a 4-byte Win32 BOOL where
        /// any nonzero value maps to true.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
        bool DDCCIInitialize(int i_nDisplayID);

        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
        bool DDCCIUninitialize(int i_nDisplayID);

        /// <summary>
        /// The opcode travels as its int enum value, and i_nCurrentValue is passed by reference, so
        /// the native side receives a pointer and can write back into the caller's variable. When
        /// the optional flag is omitted, the C# compiler inserts true at the call site; without
        /// MarshalAs it is marshaled as a 4-byte BOOL.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            long SetOpcode(int i_nDisplayID, T_E_OPCODE i_nOpcode, ref int i_nCurrentValue, bool i_bIsGetOperationNeeded = true);

        /// <summary>
        /// The struct goes by reference and contains a ByValArray, so the marshaler copies it into
        /// a native buffer and copies it back after the call; changes made by the DLL are visible
        /// only once the call returns.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            long GetOpcode(int i_nDisplayID, T_E_OPCODE i_nOpcode, ref T_S_MONITOR_OPCODE_INFORMATION io_stMonitorOpcodeInformation);

        /// <summary>
        /// Takes the same in/out struct as GetOpcode, so one T_S_MONITOR_OPCODE_INFORMATION value
        /// can serve both calls; Clear resets its scalar fields between opcodes.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            bool IsOpcodeSupported(int i_nDisplayID, T_E_OPCODE i_nOpcode, ref T_S_MONITOR_OPCODE_INFORMATION io_stMonitorOpcodeInformation);

        /// <summary>
        /// The struct is passed by value, so the native side works on a copy and nothing it writes
        /// comes back; GetValue below takes the same struct by reference to receive results.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            int SetValue(T_S_DDCCIINFO stData);

        /// <summary>
        /// Passed by reference so the values the DLL writes into nValue, bValue and strData are
        /// copied back into the caller's struct.
        /// </summary>
        [DllImport(@"DDCCIStackLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern
            int GetValue(ref T_S_DDCCIINFO stData);

        /// <summary>
        /// Values are single-byte VCP codes, all within 0x01 to 0xFE, grouped by feature rather
        /// than sorted. The underlying type is int, so both P/Invoke arguments and the eOpcode
        /// field carry 4 bytes per opcode. Several names share one value, and Enum.ToString on such
        /// a value returns just one of them.
        /// </summary>
        public enum T_E_OPCODE
        {
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_POSITION = 0x20,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_SIZE = 0x22,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_PINCUSHION = 0x24,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_PINCUSHION_BALANCE = 0x26,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_CONVERGENCE_RB	 = 0x28,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_CONVERGENCE_MG = 0x29,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_LINEARITY = 0x2A,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_LINEARITY_BALANCE = 0x2C,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_POSITION = 0x30,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_SIZE = 0x32,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_PINCUSHION = 0x34,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_PINCUSHION_BALANCE = 0x36,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_CONVERGENCE_RB = 0x38,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_CONVERGENCE_MG = 0x39,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_LINEARITY = 0x3A,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_LINEARITY_BALANCE = 0x3C,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_PARELLELOGRAM = 0x40,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_PARELLELOGRAM = 0x41,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_KEYSTONE = 0x42,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_KEYSTONE = 0x43,
            eMCCS_OPCODE_GEOMETRY_ROTATIONS = 0x44,
            eMCCS_OPCODE_GEOMETRY_TOP_CORNER_FLARE = 0x46,
            eMCCS_OPCODE_GEOMETRY_TOP_CORNER_HOOK = 0x48,
            eMCCS_OPCODE_GEOMETRY_BOTTOM_CORNERF_LARE = 0x4A,
            eMCCS_OPCODE_GEOMETRY_BOTTOM_CORNER_HOOK = 0x4C,
            eMCCS_OPCODE_GEOMETRY_HORIZONTAL_MIRROR_FLIP = 0x82,
            eMCCS_OPCODE_GEOMETRY_VERTICAL_MIRROR_FLIP = 0x84,
            eMCCS_OPCODE_GEOMETRY_DISPLAY_SCALING = 0x86,
            eMCCS_OPCODE_GEOMETRY_WINDOW_POSITION_TLX = 0x95,
            eMCCS_OPCODE_GEOMETRY_WINDOW_POSITION_TLY = 0x96,
            eMCCS_OPCODE_GEOMETRY_WINDOW_POSITION_BRX = 0x97,
            eMCCS_OPCODE_GEOMETRY_WINDOW_POSITION_BRY = 0x98,
            eMCCS_OPCODE_GEOMETRY_SCAN_MODE = 0xDA,
            eMCCS_OPCODE_PRESET_RESTORE_FACTORY_DEFAULT = 0x04,
            eMCCS_OPCODE_PRESET_RESTORE_FACTORY_LUMINANCE_DEFAULT = 0x05,
            eMCCS_OPCODE_PRESET_RESTORE_FACTORY_GEOMETRY_DEFAULT = 0x06,
            eMCCS_OPCODE_PRESET_RESTORE_FACTORY_COLOR_DEFAULT = 0x08,
            eMCCS_OPCODE_PRESET_RESTORE_FACTORY_TV_DEFAULT = 0x0A,
            eMCCS_OPCODE_PRESET_SETTINGS = 0xB0,
            eMCCS_OPCODE_IMAGE_COLOR_TEMPARATURE_INCREMENT = 0x0B,
            eMCCS_OPCODE_IMAGE_COLOR_TEMPARATURE_REQUEST = 0x0C,
            eMCCS_OPCODE_IMAGE_CLOCK = 0x0E,
            eMCCS_OPCODE_IMAGE_LUMINANCE = 0x10,
            eMCCS_OPCODE_IMAGE_FLESH_TONE_ENHANCEMENT = 0x11,
            eMCCS_OPCODE_IMAGE_CONTRAST = 0x12,
            eMCCS_OPCODE_IMAGE_BLACKLIGHT_CONTROL = 0x13,
            eMCCS_OPCODE_IMAGE_COLOR_PRESET = 0x14,
            eMCCS_OPCODE_IMAGE_RED_VEDIO_GAIN = 0x16,
            eMCCS_OPCODE_IMAGE_USER_COLOR_VISION_COMPENSATION = 0x17,
            eMCCS_OPCODE_IMAGE_GREEN_VEDIO_GAIN = 0x18,
            eMCCS_OPCODE_IMAGE_BLUE_VEDIO_GAIN = 0x1A,
            eMCCS_OPCODE_IMAGE_FOCUS = 0x1C,
            eMCCS_OPCODE_IMAGE_AUTO_SETUP = 0x1E,
            eMCCS_OPCODE_IMAGE_AUTO_COLOR_SETUP = 0x1F,
            eMCCS_OPCODE_IMAGE_GRAY_SCALE_EXPANSION = 0x2E,
            eMCCS_OPCODE_IMAGE_CLOCK_PHASE = 0x3E,
            eMCCS_OPCODE_IMAGE_HORIZONTAL_MOIRE = 0x56,
            eMCCS_OPCODE_IMAGE_VERTICAL_MOIRE = 0x58,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLRED = 0x59,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLYELLOW = 0x5A,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLGREEN = 0x5B,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLCYAN = 0x5C,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLBLUE = 0x5D,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_SATURATION_CONTROLMAGENTA = 0x5E,
            eMCCS_OPCODE_IMAGE_RED_VEDIOBLACK_LEVEL = 0x6C,
            eMCCS_OPCODE_IMAGE_GREEN_VEDIOBLACK_LEVEL = 0x6E,
            eMCCS_OPCODE_IMAGE_BLUE_VEDIOBLACK_LEVEL = 0x70,
            eMCCS_OPCODE_IMAGE_GAMMA = 0x72,
            eMCCS_OPCODE_IMAGE_LUTSIZE = 0x73,
            eMCCS_OPCODE_IMAGE_SINGLEPOINT_LUT_OPERATION = 0x74,
            eMCCS_OPCODE_IMAGE_BLOCK_LUT_OPERATION = 0x75,
            eMCCS_OPCODE_IMAGE_ADJUST_ZOOM = 0x7C,
            eMCCS_OPCODE_IMAGE_SHARPNESS = 0x87,
            eMCCS_OPCODE_IMAGE_VELOCITY_SCAN_MODULATION = 0x88,
            eMCCS_OPCODE_IMAGE_COLOR_SATURATION = 0x8A,
            eMCCS_OPCODE_IMAGE_TV_SHARPNESS = 0x8C,
            eMCCS_OPCODE_IMAGE_TV_CONTRAST = 0x8E,
            eMCCS_OPCODE_IMAGE_HUE = 0x90,
            eMCCS_OPCODE_IMAGE_TV_BLACKLEVELLUMINANCE = 0x92,
            eMCCS_OPCODE_IMAGE_WINDOW_BACKGROUND = 0x9A,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLRED = 0x9B,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLYELLOW = 0x9C,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLGREEN = 0x9D,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLCYAN = 0x9E,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLBLUE = 0x9F,
            eMCCS_OPCODE_IMAGE_SIX_AXIS_HUE_CONTROLMAGENTA = 0xA0,
            eMCCS_OPCODE_IMAGE_AUTO_SETUP_ONOFF = 0xA2,
            eMCCS_OPCODE_IMAGE_WINDOCONTROL_ONOFF = 0xA4,
            eMCCS_OPCODE_IMAGE_WINDOW_SELECT = 0xA5,
            eMCCS_OPCODE_IMAGE_SCREEN_ORIENTATION = 0xAA,
            eMCCS_OPCODE_IMAGE_STEREO_VEDIO_MODE = 0xD4,
            eMCCS_OPCODE_IMAGE_DISPLAY_APPLICATION = 0xDC,
            eMCCS_OPCODE_AUDIO_SPEAKER_VOLUME = 0x62,
            eMCCS_OPCODE_AUDIO_MICROPHONE_VOLUME = 0x64,
            eMCCS_OPCODE_AUDIO_MUTE = 0x8D,
            eMCCS_OPCODE_AUDIO_TREBLE = 0x8D,
            eMCCS_OPCODE_AUDIO_BASS = 0x91,
            eMCCS_OPCODE_AUDIO_BALANCELR = 0x93,
            eMCCS_OPCODE_AUDIO_STEREO_MODE = 0x94,
            eMCCS_OPCODE_MISC_DEGAUSS = 0x01,
            eMCCS_OPCODE_MISC_NEW_CONTROL_VALUE = 0x02,
            eMCCS_OPCODE_MISC_SOFT_CONTROL_VALUE = 0x03,
            eMCCS_OPCODE_MISC_ACTIVE_CONTROL = 0x52,
            eMCCS_OPCODE_MISC_PERFORMANCE_PRESERVATION = 0x54,
            eMCCS_OPCODE_MISC_INPUT_SOURCE = 0x60,
            eMCCS_OPCODE_MISC_AMBIENT_LIGHT_SENSOR = 0x66,
            eMCCS_OPCODE_MISC_REMOTR_PROCEDURE_CALL = 0x76,
            eMCCS_OPCODE_MISC_EDID_OPERATION = 0x78,
            eMCCS_OPCODE_MISC_TVCHANNEL_UPORDOWN = 0x8B,
            eMCCS_OPCODE_MISC_FLATPANEL_SUBPIXEL_LAYOUT = 0xB2,
            eMCCS_OPCODE_MISC_DISPLAY_TECHNOLOGY_TYPE = 0xB6,
            eMCCS_OPCODE_MISC_DISPLAY_DESCRIPTOR_LENGTH = 0xC2,
            eMCCS_OPCODE_MISC_TRANSMIT_DISPLAY_DESCRIPTOR = 0xC3,
            eMCCS_OPCODE_MISC_ENABLE_DISPLAY_OF_DISPLAY_DESCRIPTOR = 0xC4,
            eMCCS_OPCODE_MISC_APPLICATION_ENABLEKEY = 0xC6,
            eMCCS_OPCODE_MISC_DISPLAY_ENABLEKEY = 0xC7,
            eMCCS_OPCODE_MISC_STATUS_INDICATORS = 0xCD,
            eMCCS_OPCODE_MISC_AUXILLARY_DISPLAY_SIZE = 0xCE,
            eMCCS_OPCODE_MISC_AUXILLARY_DISPLAY_DATA = 0xCF,
            eMCCS_OPCODE_MISC_OUTPUT_SELECT = 0xD0,
            eMCCS_OPCODE_MISC_AUXILLARY_POWER_OUTPUT = 0xD7,
            eMCCS_OPCODE_MISC_OPERATION_MODE = 0xDE,
            eMCCS_OPCODE_DISPLAY_HORIZONTAL_FREQUENCY = 0xAC,
            eMCCS_OPCODE_DISPLAY_VERTICAL_FREQUENCY = 0xAE,
            eMCCS_OPCODE_DISPLAY_DISPLY_USAGE_TIME = 0xC0,
            eMCCS_OPCODE_DISPLAY_DISPLY_CONTROLLER_TYPE = 0xC8,
            eMCCS_OPCODE_DISPLAY_DISPLY_FIRMWARE_LEVEL = 0xC9,
            eMCCS_OPCODE_DISPLAY_OSD = 0xCA,
            eMCCS_OPCODE_DISPLAY_OSD_LANGUAGE = 0xCC,
            eMCCS_OPCODE_DISPLAY_POWER_MODE = 0xD6,
            eMCCS_OPCODE_DISPLAY_VCP_VERSION = 0xDF,
            eMCCS_OPCODE_DPVL_MONITOR_STATUS = 0xB7,
            eMCCS_OPCODE_DPVL_PACKET_COUNT = 0xB8,
            eMCCS_OPCODE_DPVL_MONITOR_X_ORIGIN = 0xB9,
            eMCCS_OPCODE_DPVL_MONITOR_Y_ORIGIN = 0xBA,
            eMCCS_OPCODE_DPVL_HEADER_ERROR_COUNT = 0xBB,
            eMCCS_OPCODE_DPVL_BODY_CRC_ERROR_COUNT = 0xBC,
            eMCCS_OPCODE_DPVL_CLIENT_ID = 0xBD,
            eMCCS_OPCODE_DPVL_LINK_CONTROL = 0xBE,
            eMCCS_OPCODE_EYE_FINE_WINDOW = 0xE0,
            eMCCS_OPCODE_DUAL_WEB_MODE = 0xE1,
            eMCCS_OPCODE_IMAGE_BOOSTER = 0xE2,
            eMCCS_OPCODE_SMARTDUALMON = 0xE3,
            eMCCS_OPCODE_SMARTRESOLUTION = 0xEC,
            eMCCS_OPCODE_MANUFACTURER_DISPLAYID = 0xEF,
            eMCCS_OPCODE_MANUFACTURER_FENGINE_MODE_SELECT = 0xFC,
            eMCCS_OPCODE_MANUFACTURER_POWER_LAMP_INDICATOR = 0xFD,
            eMCCS_OPCODE_MANUFACTURER_FENGINE_BRIGHTNESS = 0xF1,
            eMCCS_OPCODE_MANUFACTURER_FENGINE_ACE = 0xF2,
            eMCCS_OPCODE_MANUFACTURER_FENGINE_RCM = 0xF3,
            eMCCS_OPCODE_MANUFACTURER_IMAGE_GAMMA_PRESET = 0xFE,
            eMCCS_OPCODE_MANUFACTURER_HEARTBEAT = 0xF0,
            eMCCS_OPCODE_MANUFACTURER_CALIBATION_COMMAND = 0xE4,
            eMCCS_OPCODE_MANUFACTURER_GETGAMMA_FROM_SCALER_COMMAND = 0xE5,
            eMCCS_OPCODE_MANUFACTURER_WRITE_GAMMA_LUT = 0xE6,
            eMCCS_OPCODE_MANUFACTURER_WRITE_COLOR_MATRIX = 0xE7,
            eMCCS_OPCODE_MANUFACTURER_SCALERBLOCK_ENABLE_DISABLE_COMMAND = 0xE8,
            eMCCS_OPCODE_MANUFACTURER_ENABLE_DISABLE_SCALER_PATTERN = 0xE9,
            eMCCS_OPCODE_MANUFACTURER_DISPLAY_SCALER_INTERNAL_PATTERN = 0xEA,
            eMCCS_OPCODE_MANUFACTURER_WRITE_NEW_COLOR_MATRIX = 0xEB,

            eMCCS_OPCODE_MANUFACTURER_PIPMODE_OPCODE = 0xED,
            eMCCS_OPCODE_SCREENSPLIT_OSD_MENU = 0xEE,
            eMCCS_OPCODE_MANUFACTURER_GET_RATIO_LIST = 0xF4,
            eMCCS_OPCODE_MANUFACTURER_RATIO_VALUE = 0xF5,
            eMCCS_OPCODE_MANUFACTURER_SES = 0xF6,
            eMCCS_OPCODE_MANUFACTURER_GET_PICTURE_MODE_LIST = 0x4D,
            eMCCS_OPCODE_MANUFACTURER_GET_PICTURE_MODE_LIST1 = 0x4E,
            eMCCS_OPCODE_MANUFACTURER_GET_PICTURE_MODE_LIST2 = 0x4F,
            eMCCS_OPCODE_MANUFACTURER_PICTURE_MODE_VALUE = 0x15,
            eMCCS_OPCODE_MANUFACTURER_RESPONSE_TIME = 0xF7,
            eMCCS_OPCODE_MANUFACTURER_FREE_SYNC = 0xF8,
            eMCCS_OPCODE_MANUFACTURER_BLACK_STABILIZER = 0xF9,
            eMCCS_OPCODE_MANUFACTURER_VOLUME = 0x62,
            eMCCS_OPCODE_MANUFACTURER_MOTION_BLUR = 0xFA,
            eMCCS_OPCODE_DPVL_KEYBOARD_MOUSE_SWITCH = 0x55,
            eMCCS_OPCODE_DPVL_ORIENTATION = 0xD5,
            eMCCS_OPCODE_DPVL_RESOLUTION_X = 0xD2,
            eMCCS_OPCODE_DPVL_RESOLUTION_Y = 0xD3,
            eMCCS_OPCODE_DPVL_PBP_PIP_MODE_SWITCH = 0xD7,
            eMCCS_OPCODE_DPVL_SCREEN_ON_OFF = 0xD9,
            eMCCS_OPCODE_DPVL_USB_C_STATUS = 0x61,
            eMCCS_OPCODE_DPVL_POWER_ON_OFF = 0xD8,
            eMCCS_OPCODE_PBP_MODE_LIST= 0xD8,
        }

        /// <summary>
        /// Sequential layout with CharSet.Unicode puts nValue at offset 0, bValue as one byte at
        /// offset 4 and strData as an inline 260-char UTF-16 buffer at offset 6. That is 526 bytes,
        /// padded to 528 for 4-byte alignment, and the native struct must match it exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct T_S_DDCCIINFO
        {
            public int nValue;
            /// <summary>
            /// I1 makes the bool a single byte, matching a C++ bool rather than the 4-byte default.
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool bValue;
            /// <summary>
            /// ByValTStr copies at most 259 characters plus a null terminator into the inline
            /// buffer; longer strings are cut off, and on return the string ends at the first null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string strData;
        }

        /// <summary>
        /// No StructLayout attribute is given, but C# structs default to sequential layout. The
        /// fields therefore sit at offset 0 (eOpcode, 4 bytes), 4, 6 and 8 (the three UInt16
        /// values), 10 (bISuccess, 1 byte), 12 (iNonContinuousValueCount) and 16 (the array), 176
        /// bytes in all.
        /// </summary>
        public struct T_S_MONITOR_OPCODE_INFORMATION
        {
            public T_E_OPCODE eOpcode;
            public UInt16 unCurrentValue;
            public UInt16 unMaxValue;
            public UInt16 unDisplayID;
            [MarshalAs(UnmanagedType.I1)]
            public bool bISuccess;
            public int iNonContinuousValueCount;
            /// <summary>
            /// Embedded inline as 40 ints (160 bytes) rather than as a pointer, so the native side
            /// sees a fixed array inside the struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            public int[] arrMonitorOpcodeInfo;

            /// <summary>
            /// Clears data inside the structure
            /// </summary>
            public void Clear()
            {
                // The enum has no member with value 0, so eOpcode is reset to a defined opcode
                // (0x12) instead. arrMonitorOpcodeInfo is not touched, so its previous contents
                // remain after Clear.
                eOpcode = T_E_OPCODE.eMCCS_OPCODE_IMAGE_CONTRAST;
                unCurrentValue = 0;
                unMaxValue = 0;
                unDisplayID = 0;
                iNonContinuousValueCount = 0;
                bISuccess = false;
            }
        }
    }
}
