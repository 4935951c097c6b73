/*
 * Platform invoke declarations for the Windows display-configuration API: its enums, structs laid
 * out like the native ones, and the size, query and set functions. A caller first gets path and
 * mode counts from GetDisplayConfigBufferSizes with the same QDC flags it will query with. It then
 * allocates unmanaged buffers of that many DISPLAYCONFIG_PATH_INFO and DISPLAYCONFIG_MODE_INFO
 * elements and passes them as IntPtr to QueryDisplayConfig, which updates the counts to what it
 * filled. The two wrapper classes give those buffers a managed shape of 100 elements each, and
 * SetDisplayConfig takes buffers of the same form back.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace QUAROLIX.CCDManager
{
    public class CCDAPI
    {
        /// <summary>
        /// Returns DISPLAYCONFIG_PATH_INFO Array
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DisplayPathInfos
        {
            /// <summary>
            /// SizeConst makes marshalling copy exactly 100 elements, so more than 100 paths do not
            /// fit and unfilled trailing elements stay zeroed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public DISPLAYCONFIG_PATH_INFO[] DISPLAYCONFIG_PATH_INFO_ARRAY;
        }

        /// <summary>
        /// Returns DISPLAYCONFIG_MODE_INFO Array
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DisplayConfigModeInfos
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public DISPLAYCONFIG_MODE_INFO[] DISPLAYCONFIG_MODE_INFO_ARRAY;
        }

        /// <summary>
        /// The int base keeps each enum 4 bytes, like the native fields; FORCE_UINT32 members only
        /// fix that size and are never real values.
        /// </summary>
        public enum DISPLAYCONFIG_ROTATION : int
        {
            DISPLAYCONFIG_ROTATION_IDENTITY              = 1,
            DISPLAYCONFIG_ROTATION_ROTATE90              = 2,
            DISPLAYCONFIG_ROTATION_ROTATE180             = 3,
            DISPLAYCONFIG_ROTATION_ROTATE270             = 4,
            DISPLAYCONFIG_ROTATION_FORCE_UINT32          = 0x0FFFFFFF
        }

        public enum DISPLAYCONFIG_MODE_INFO_TYPE : int
        {
            DISPLAYCONFIG_MODE_INFO_TYPE_SOURCE             = 1,
            DISPLAYCONFIG_MODE_INFO_TYPE_TARGET             = 2,
            DISPLAYCONFIG_MODE_INFO_TYPE_FORCE_UINT32       = 0x0FFFFFFF
        }

        public enum DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY : int
        {
            /// <summary>
            /// OTHER is -1, which needs a signed base; there is no member for 7.
            /// </summary>
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_OTHER                     = -1,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HD15                      = 0,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SVIDEO                    = 1,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPOSITE_VIDEO           = 2,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPONENT_VIDEO           = 3,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DVI                       = 4,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HDMI                      = 5,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_LVDS                      = 6,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_D_JPN                     = 8,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDI                       = 9,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EXTERNAL      = 10,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EMBEDDED      = 11,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EXTERNAL              = 12,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EMBEDDED              = 13,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDTVDONGLE                = 14,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INTERNAL                  = 0x08000000,
            DISPLAYCONFIG_OUTPUT_TECHNOLOGY_FORCE_UINT32              = 0x0FFFFFFF,
        }

        public enum DISPLAYCONFIG_PIXELFORMAT : int
        {
            DISPLAYCONFIG_PIXELFORMAT_8BPP              = 1,
            DISPLAYCONFIG_PIXELFORMAT_16BPP             = 2,
            DISPLAYCONFIG_PIXELFORMAT_24BPP             = 3,
            DISPLAYCONFIG_PIXELFORMAT_32BPP             = 4,
            DISPLAYCONFIG_PIXELFORMAT_NONGDI            = 5,
            DISPLAYCONFIG_PIXELFORMAT_FORCE_UINT32      = 0x0fffffff
        } 

        public enum DISPLAYCONFIG_SCALING : int 
        {
            DISPLAYCONFIG_SCALING_IDENTITY                  = 1,
            DISPLAYCONFIG_SCALING_CENTERED                  = 2,
            DISPLAYCONFIG_SCALING_STRETCHED                 = 3,
            DISPLAYCONFIG_SCALING_ASPECTRATIOCENTEREDMAX    = 4,
            DISPLAYCONFIG_SCALING_CUSTOM                    = 5,
            /// <summary>
            /// PREFERRED sits apart from the 1–5 run, so it is compared as its own value.
            /// </summary>
            DISPLAYCONFIG_SCALING_PREFERRED                 = 128,
            DISPLAYCONFIG_SCALING_FORCE_UINT32          = 0x0FFFFFFF
        }

        public enum DISPLAYCONFIG_SCANLINE_ORDERING : int
        {
            DISPLAYCONFIG_SCANLINE_ORDERING_UNSPECIFIED             = 0,
            DISPLAYCONFIG_SCANLINE_ORDERING_PROGRESSIVE             = 1,
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED              = 2,
            /// <summary>
            /// INTERLACED and INTERLACED_UPPERFIELDFIRST are both 2, so converting 2 to a name may
            /// give either one.
            /// </summary>
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_UPPERFIELDFIRST  = 2,
            DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_LOWERFIELDFIRST  = 3,
            DISPLAYCONFIG_SCANLINE_ORDERING_FORCE_UINT32            = 0x0fffffff
        }

        public enum DISPLAYCONFIG_TOPOLOGY_ID : int
        {
            /// <summary>
            /// The values are distinct powers of two.
            /// </summary>
            DISPLAYCONFIG_TOPOLOGY_INTERNAL     = 1,
            DISPLAYCONFIG_TOPOLOGY_CLONE        = 2,
            DISPLAYCONFIG_TOPOLOGY_EXTEND       = 4,
            DISPLAYCONFIG_TOPOLOGY_EXTERNAL     = 8,
            DISPLAYCONFIG_TOPOLOGY_FORCE_UINT32 = 0x0FFFFFFF
        }

        /// <summary>
        /// A width and height pair, 8 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_2DREGION
        {
            uint cx;
            uint cy;
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct DISPLAYCONFIG_MODE_INFO
        {
            /// <summary>
            /// Field offsets must match the native struct exactly; targetMode and sourceMode
            /// share one union slot. infoType decides whether targetMode or sourceMode holds the
            /// data.
            /// </summary>
            [FieldOffset(0)]
            DISPLAYCONFIG_MODE_INFO_TYPE     infoType;
            /// <summary>
            /// infoType takes bytes 0–3, id 4–7 and the 8-byte LUID 8–15, which is why the union
            /// starts at 16.
            /// </summary>
            [FieldOffset(4)]
            uint                             id;
            [FieldOffset(8)]
            LUID                             adapterId;
            [FieldOffset(16)]
            DISPLAYCONFIG_TARGET_MODE        targetMode;
            [FieldOffset(16)]
            DISPLAYCONFIG_SOURCE_MODE        sourceMode;
        }

        /// <summary>
        /// Sequential layout of source info, target info and flags, in native order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_PATH_INFO
        {
            DISPLAYCONFIG_PATH_SOURCE_INFO      sourceInfo;
            DISPLAYCONFIG_PATH_TARGET_INFO      targetInfo;
            uint                                flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_PATH_SOURCE_INFO
        {
            LUID       adapterId;
            uint       id;
            /// <summary>
            /// An index into the mode array filled by the same QueryDisplayConfig call.
            /// </summary>
            uint       modeInfoIdx;
            uint       statusFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_PATH_TARGET_INFO 
        {
            LUID                                    adapterId;
            uint                                    id;
            uint                                    modeInfoIdx;
            DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY   outputTechnology;
            DISPLAYCONFIG_ROTATION                  rotation;
            DISPLAYCONFIG_SCALING                   scaling;
            DISPLAYCONFIG_RATIONAL                  refreshRate;
            DISPLAYCONFIG_SCANLINE_ORDERING         scanLineOrdering;
            /// <summary>
            /// By default bool marshals as a 4-byte Win32 BOOL, the width of the native field.
            /// </summary>
            bool                                    targetAvailable;
            uint                                    statusFlags; 
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_RATIONAL
        {
            /// <summary>
            /// A rate is Numerator / Denominator, e.g. 60000 / 1001 ≈ 59.94 Hz.
            /// </summary>
            uint     Numerator;
            uint     Denominator;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_SOURCE_MODE
        {
            uint                     width;
            uint                     height;
            DISPLAYCONFIG_PIXELFORMAT pixelFormat;
            /// <summary>
            /// Where this source sits on the desktop.
            /// </summary>
            POINTL                   position;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_TARGET_MODE
        {
            /// <summary>
            /// Used through the targetMode arm of the union in DISPLAYCONFIG_MODE_INFO.
            /// </summary>
            DISPLAYCONFIG_VIDEO_SIGNAL_INFO targetVideoSignalInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DISPLAYCONFIG_VIDEO_SIGNAL_INFO
        {
            /// <summary>
            /// Being 8 bytes, pixelRate sets the struct's alignment.
            /// </summary>
            ulong                          pixelRate; //should be unsigned 64-bit int 
            DISPLAYCONFIG_RATIONAL         hSyncFreq;
            DISPLAYCONFIG_RATIONAL         vSyncFreq;
            DISPLAYCONFIG_2DREGION         activeSize;
            DISPLAYCONFIG_2DREGION         totalSize;
            uint                           videoStandard;
            DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
        }
        
        /// <summary>
        /// A 64-bit adapter id split into two 32-bit halves; adapters match only when both halves
        /// match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LUID
        {
            uint LowPart;
            uint HighPart;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINTL 
        {
            UInt32 x;
            UInt32 y;
        }

        /// <summary>
        /// Each function below returns 0 on success and a Win32 error code otherwise.
        /// </summary>
        public const int ERROR_SUCCESS  = 0;
        /// <summary>
        /// QDC flags choose which paths are reported: all, only active, or the current database
        /// entry.
        /// </summary>
        public const int QDC_ALL_PATHS        = 0x00000001;
        public const int QDC_ONLY_ACTIVE_PATHS  = 0x00000002;
        public const int QDC_DATABASE_CURRENT = 0x00000004;

        /// <summary>
        /// Gives the element counts needed for the given flags; the buffers passed to
        /// QueryDisplayConfig must hold at least that many.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int GetDisplayConfigBufferSizes(uint Flags, out UInt32 NumPathArrayElements, out UInt32 NumModeInfoArrayElements);

        /// <summary>
        /// The topology ID is given only with QDC_DATABASE_CURRENT; with QDC_ALL_PATHS or
        /// QDC_ONLY_ACTIVE_PATHS the second form is called with IntPtr.Zero, as the API takes no
        /// topology pointer for them.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int QueryDisplayConfig(UInt32 Flags, [In, Out] ref UInt32 NumPathArrayElements, 
                                                       IntPtr pPathInfoArray, [In, Out] ref UInt32 NumModeInfoArrayElements, IntPtr pModeInfoArray, out UInt32 CurrentTopologyId);

        /// <summary>
        /// For QDC_ALL_PATHS and QDC_ONLY_ACTIVE_PATHS, called with IntPtr.Zero as the topology
        /// pointer.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int QueryDisplayConfig(UInt32 Flags, [In, Out] ref UInt32 NumPathArrayElements, 
                                                       IntPtr pPathInfoArray, [In, Out] ref UInt32 NumModeInfoArrayElements, IntPtr pModeInfoArray, IntPtr CurrentTopologyId);

        /// <summary>
        /// Applies paths and modes from unmanaged buffers in the same layout the query fills; Flags
        /// holds SDC_ values from the native API.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SetDisplayConfig(UInt32 NumPathArrayElements, IntPtr pPathInfoArray, UInt32 NumModeInfoArrayElements, IntPtr pModeInfoArray, UInt32 Flags);
    }
}
