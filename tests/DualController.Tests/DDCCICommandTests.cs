/*
 * Checks that DDCCICommand refuses opcode and PBP queries before it is initialized. It checks that
 * only the display index named by DC_DDCCI_USB_C_DISPLAY counts as a USB-C monitor. It also checks
 * that a PBP mode set on that display is read back after an uninitialize and a new initialize.
 */
using System;
using DualController.DDCCISDKCommand;
using DualController.DDCCISDKCommunication;
using Xunit;

namespace DualController.Tests
{
    /// <summary>
    /// The monitor check and the picture-by-picture mode, on the DDC/CI library's
    /// stand-in, where DC_DDCCI_USB_C_DISPLAY names the USB-C monitor.
    /// </summary>
    public class DDCCICommandTests
    {
        [Fact]
        public void USBCMonitorIsFoundAndKeepsThePBPModeSetOnIt()
        {
            // With "2", initializing display 1 reports no USB-C support and display 2 reports it.
            Environment.SetEnvironmentVariable("DC_DDCCI_USB_C_DISPLAY", "2");
            DDCCICommand objDDCCICommand = new DDCCICommand();
            int nPBPMode = 0;
            DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            Assert.False(objDDCCICommand.GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_MISC_AUXILLARY_POWER_OUTPUT, ref stMonitorInfo));
            Assert.False(objDDCCICommand.GetCurrentPBPMode(ref nPBPMode));

            Assert.True(objDDCCICommand.InitializeDDCCI(1));
            Assert.False(objDDCCICommand.IsUSB_C_SupportedMonitor());
            Assert.True(objDDCCICommand.InitializeDDCCI(2));
            Assert.True(objDDCCICommand.IsUSB_C_SupportedMonitor());

            Assert.True(objDDCCICommand.SetPBPMode(DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode5As9, ref nPBPMode));
            // The mode is read after a fresh initialize of the same display, so it must outlive
            // the earlier session.
            objDDCCICommand.UnInitializeDDCCI();
            objDDCCICommand.InitializeDDCCI(2);
            objDDCCICommand.GetCurrentPBPMode(ref nPBPMode);
            Assert.Equal((int)DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode5As9, nPBPMode);
        }
    }
}
