/*
 * Wraps the DDC/CI communication layer for one monitor, turning feature requests into opcode reads
 * and writes. InitializeDDCCI must run first: it reloads the library, opens a session for a
 * display ID, and records that ID and a success flag. GetOpcode and SetOpCode check the flag, send
 * the stored ID, and turn any nonzero library return code into false. The feature methods
 * (picture-by-picture layout, keyboard/mouse side, mobile orientation and resolution) build on
 * those two calls. UnInitializeDDCCI closes the session and unloads the library.
 */
using DualController.DDCCISDKCommunication;
using System;
using System.Collections.Generic;

namespace DualController.DDCCISDKCommand
{
    public class DDCCICommand
    {
        /// <summary>
        /// SetPBPMode writes these numeric values to the monitor unchanged, so each value must
        /// match the code the monitor expects.
        /// </summary>
        public enum E_MONITOR_PBP_MODE
        {
            eMonitorPBPModeNone = 0x0,
            eMonitorPBPModeOffPC = 0x01,
            eMonitorPBPModeOffMobile = 0x02,
            eMonitorPBPMode5As9 = 0x03,
            eMonitorPBPModeLargePIP = 0x04,
            eMonitorPBPMode1As1 = 0x05,
            eMonitorPBPModeSmallPIP = 0x06,
            eMonitorSoundSwitch = 0x07,
            eMonitorInputSwitch = 0x08
        };

        public const int m_nManufacturerCode = 3;
        /// <summary>
        /// Holds the display ID of the open session, or 0 when none is open. GetOpcode and
        /// SetOpCode send this value with every request.
        /// </summary>
        public int m_nDDCCIDisplayID = 0x0;
        public bool m_bDDCCIInitialized = false;

        public void InitializeDDCCILib()
        {
            DDCCICommunication.InitializeDDCCILib();
        }
        public void UnInitializeDDCCILib()
        {
            DDCCICommunication.UnInitializeDDCCILib();
        }
        /// <summary>
        /// Returns true only when the library loads and the session opens. On any failure both
        /// fields are reset to their closed state, so no ID from an earlier session remains.
        /// </summary>
        public bool InitializeDDCCI(int i_nDisplayID)
        {
            bool bInitialized = false;
            try
            {
                // The library is unloaded before it is loaded again, so a repeated call starts
                // from a fresh library state.
                UnInitializeDDCCILib();
                InitializeDDCCILib();
                bInitialized = DDCCICommunication.DDCCIInitialize(i_nDisplayID);
            }
            catch (DllNotFoundException)
            {
                // Without the DDC/CI library no monitor has a DDC/CI session.
                npsLogger.Logger.Tracer_Log("[InitializeDDCCI] DDC/CI library is not installed");
            }
            if (true == bInitialized)
            {
                m_bDDCCIInitialized = true;
                m_nDDCCIDisplayID = i_nDisplayID;
            }
            else
            {
                m_bDDCCIInitialized = false;
                m_nDDCCIDisplayID = 0;
            }
            return bInitialized;
        }

        /// <summary>
        /// Closes the session for the stored display ID and returns the library's result. The
        /// fields are cleared whatever that result is, unless the call throws.
        /// </summary>
        public bool UnInitializeDDCCI()
        {
            bool bUninitialized = false;
            try
            {
                bUninitialized = DDCCICommunication.DDCCIUninitialize(m_nDDCCIDisplayID);
                m_bDDCCIInitialized = false;
                m_nDDCCIDisplayID = 0;
                UnInitializeDDCCILib();
            }
            catch (DllNotFoundException)
            {
                // Without the library no session was ever opened, so there is none to close.
            }
            return bUninitialized;
        }
        /// <summary>
        /// Fails at once without a session. Otherwise a zero return code from the library means
        /// success, and stMonitorInfo holds what was read.
        /// </summary>
        public bool GetOpcode(DDCCICommunication.T_E_OPCODE eOpcode, ref DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorInfo)
        {
            if (false == m_bDDCCIInitialized)
            {
                return false;
            }
            long nRetVal = DDCCICommunication.GetOpcode(m_nDDCCIDisplayID, eOpcode, ref stMonitorInfo);

            if (0 != nRetVal)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The trailing true argument is passed on to the library unchanged. Any nonzero return
        /// code is reported as false.
        /// </summary>
        public bool SetOpCode(DDCCICommunication.T_E_OPCODE eOpcode, ref int nCurrentValue)
        {
            if (m_bDDCCIInitialized == false)
            {
                return false;
            }

            long nRetVal = DDCCICommunication.SetOpcode(m_nDDCCIDisplayID, eOpcode, ref nCurrentValue, true);
            if (0 != nRetVal)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Support is taken from bit 7 of the value read for the manufacturer display ID opcode.
        /// For example, 0x85 gives (0x85 &amp; 0x80) &gt;&gt; 7 = 1, so the method returns true,
        /// while 0x05 gives 0 and false. The read's own success flag is not checked.
        /// </summary>
        public bool IsUSB_C_SupportedMonitor()
        {
            DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorOpCodeInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            bool bRetVal = GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_MANUFACTURER_DISPLAYID, ref stMonitorOpCodeInfo);
            int nUSBC_Supported = (stMonitorOpCodeInfo.unCurrentValue & 0x80) >> 7;
            if (0x01 != nUSBC_Supported)
            {
                return false;
            }
            return true;
        }
        public bool SetPBPMode(E_MONITOR_PBP_MODE ePBPLayoutSwitch, ref int nCurrentValue)
        {
            // The requested mode is copied into the caller's variable before the write, so the
            // caller sees that value even if the write fails.
            nCurrentValue = (int)ePBPLayoutSwitch;
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_MISC_AUXILLARY_POWER_OUTPUT, ref nCurrentValue);
            if (false == bRetVal)
            {
                return false;
            }
            return true;
        }

        public bool GetCurrentPBPMode(ref int nCurrentValue)
        {
            // The output is zeroed first, so the caller reads 0 whenever the read fails.
            nCurrentValue = 0;
            DualController.DDCCISDKCommunication.DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorOpCodeInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            bool bRetVal = GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_MISC_AUXILLARY_POWER_OUTPUT, ref stMonitorOpCodeInfo);
            if (false == bRetVal)
            {
                return false;
            }
            nCurrentValue = (int)stMonitorOpCodeInfo.unCurrentValue;
            return true;
        }

        /// <summary>
        /// The list is cleared before the read, so it comes back empty when the read fails.
        /// </summary>
        public bool GetSupportedOpcodeList(List<int> listSupportedPBPList)
        {
            int nOpcodelist = 0;

            listSupportedPBPList.Clear();
            DualController.DDCCISDKCommunication.DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorOpCodeInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            bool bRetVal = GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_POWER_ON_OFF, ref stMonitorOpCodeInfo);
            if (false == bRetVal)
            {
                return false;
            }
            nOpcodelist = (int)stMonitorOpCodeInfo.unCurrentValue;

            // Only bits 0 to 2 are examined, and each set bit adds its index to the list. For
            // example, a value of 5 (binary 101) gives [0, 2], and higher bits are ignored.
            for (int i = 0; i <= 2; ++i)
            {
                int nbits = (nOpcodelist >> i) & 0x01;

                if (0x01 == nbits)
                {
                    listSupportedPBPList.Add(i);
                }
            }
            return true;
        }



        public bool IsKMPositionAtPCSide()
        {

            // 0: PC
            // 1: Mobile
            DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorOpCodeInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            bool bRetVal = GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_KEYBOARD_MOUSE_SWITCH, ref stMonitorOpCodeInfo);
            // A failed read also returns false, so false does not tell "mobile side" apart from
            // "no answer".
            if (bRetVal && 0x00 == stMonitorOpCodeInfo.unCurrentValue)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Writes 0, which is the PC value in IsKMPositionAtPCSide's mapping.
        /// </summary>
        public bool SetKMMonitorSide()
        {
            int nKeyboardMouseSwitch = 0x0;
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_KEYBOARD_MOUSE_SWITCH, ref nKeyboardMouseSwitch);
            if (false == bRetVal)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes 1, which is the mobile value in that mapping.
        /// </summary>
        public bool SetKMMobileSide()
        {
            int nKeyboardMouseSwitch = 0x01;
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_KEYBOARD_MOUSE_SWITCH, ref nKeyboardMouseSwitch);
            if (false == bRetVal)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the caller's value straight through as the orientation code.
        /// </summary>
        public bool SetMobileOrientaion(ref int unCurrentValue)
        {
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_ORIENTATION, ref unCurrentValue);
            if (false == bRetVal)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes 1 for portrait. The caller's variable is updated only after a successful write.
        /// </summary>
        public bool SetMobileOrientaionPortrait(ref int unCurrentValue)
        {
            int nOrientiation = 0x01;

            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_ORIENTATION, ref nOrientiation);
            if (false == bRetVal)
            {
                return false;
            }
            unCurrentValue = nOrientiation;

            return true;
        }



        /// <summary>
        /// Writes 0 for the horizontal orientation. The caller's variable is updated only when the
        /// write succeeds.
        /// </summary>
        public bool SetMobileOrientaionHorizental(ref int unCurrentValue)
        {
            int nOrientiation = 0x00;
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_ORIENTATION, ref nOrientiation);
            if (false == bRetVal)
            {
                return false;
            }
            unCurrentValue = nOrientiation;
            return true;
        }


        /// <summary>
        /// X is written before Y. If the Y write fails, the new X value has already been sent and
        /// is not undone.
        /// </summary>
        public bool SetMobileResolutionInMonitor(int nX, int nY)
        {
            bool bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_RESOLUTION_X, ref nX);
            if (false == bRetVal)
            {
                return false;
            }
            bRetVal = SetOpCode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_DPVL_RESOLUTION_Y, ref nY);
            if (false == bRetVal)
            {
                return false;
            }

            return true;
        }

    }
}
