/*
 * Declares three native entry points in DualControlNetworkLib.dll, all called with the cdecl
 * convention. Two take no arguments and return the library's DualControlError code. The third
 * reports a connection state through a ref Int32 argument and returns a 64-bit value.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;

using Dual_Controller.Error;
namespace Dual_Controller.NeworkStackAPI
{
     public class NetworkWrapper
    {

        #region Interop Service


        [DllImport("DualControlNetworkLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern DualControlError.T_E_KM_ERROR InitializeNetworkStatusHandler();

        [DllImport("DualControlNetworkLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern DualControlError.T_E_KM_ERROR UnInitializeNetworkStatusHandler();

        /**************************************************************!
        * Description: To check for Network Connection
        *************************************************************/
        [DllImport("DualControlNetworkLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern long IsConnected1(ref Int32 bState);

        #endregion
    }
}
