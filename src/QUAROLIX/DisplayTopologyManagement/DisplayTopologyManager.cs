using System;
using System.Linq;

// Customized
using System.Runtime.InteropServices;
using QUAROLIX.CCDManager;

namespace QUAROLIX.DisplayTopologyManagement
{
    /// <summary>
    /// API helper class to manipulate the system display settings
    /// </summary>
    public class DisplayTopologyManager
    {
        /// <summary>
        /// For Success
        /// </summary>
        private const int ERROR_SUCCESS = 0;

        /// <summary>
        /// Query flag for the current topology from the persistence database
        /// </summary>
        private const UInt32 QDC_DATABASE_CURRENT = 4;

        /// <summary>
        /// Status of Clone Mode
        /// </summary>
        private bool m_bIsCloneModeEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayTopologyManager()
        {
        }

        /// <summary>
        /// To get the status of Clone mode
        /// </summary>
        /// <returns>returns true if enabled</returns>
        public bool IsCloneModeDetected()
        {
            UInt32 nNumPathArrayElements;
            UInt32 nNumModeInfoArrayElements;

            
            // The buffer sizes are queried with the ALL_PATHS flag, but the counts are then passed
            // to a query with QDC_DATABASE_CURRENT. The call may update the counts in place.
            int nStatus = CCDAPI.GetDisplayConfigBufferSizes((UInt32)CCDAPI.QDC_ALL_PATHS, out nNumPathArrayElements, out nNumModeInfoArrayElements);
            if (nStatus != (int)ERROR_SUCCESS)
            {
                return false;
            }

            
            // Each array gets a fixed buffer of SIZE_IN_BYTES_2048 times kINTEGER_2 bytes,
            // regardless of the counts returned above.
            IntPtr ptrToActivePathArray = Marshal.AllocHGlobal((int)QUAROLIX.GenericConstants.SIZE_IN_BYTES_2048 * (int)QUAROLIX.GenericConstants.kINTEGER_2);
            IntPtr ptrToModeInfoArray = Marshal.AllocHGlobal((int)QUAROLIX.GenericConstants.SIZE_IN_BYTES_2048 * (int)QUAROLIX.GenericConstants.kINTEGER_2);
            UInt32 nCurrentTopology = 0;
            nStatus = CCDAPI.QueryDisplayConfig(QDC_DATABASE_CURRENT, ref nNumPathArrayElements, ptrToActivePathArray, ref nNumModeInfoArrayElements, ptrToModeInfoArray, out nCurrentTopology);
            if (nStatus != (int)ERROR_SUCCESS)
            {
                // Both buffers are freed on this early return as well as on the normal path, so
                // every exit releases what was allocated.
                Marshal.FreeHGlobal(ptrToActivePathArray);
                Marshal.FreeHGlobal(ptrToModeInfoArray);
                return false;
            }
           
            // Only the CLONE topology id counts as mirrored. Extend, internal or external-only
            // topologies all report false.
            if ((UInt32)CCDAPI.DISPLAYCONFIG_TOPOLOGY_ID.DISPLAYCONFIG_TOPOLOGY_CLONE == nCurrentTopology)//Clone mode
            {
                m_bIsCloneModeEnabled = true;
            }
            else //Extend Mode
            {
                m_bIsCloneModeEnabled = false;
            }

            //clean up heap memory allocations
            Marshal.FreeHGlobal(ptrToActivePathArray);
            Marshal.FreeHGlobal(ptrToModeInfoArray);

           

            return m_bIsCloneModeEnabled;
        }
    }
}
