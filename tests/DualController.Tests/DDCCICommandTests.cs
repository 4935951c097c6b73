using DualController.DDCCISDKCommand;
using DualController.DDCCISDKCommunication;
using Xunit;

namespace DualController.Tests
{
    /// <summary>
    /// The monitor check at main PC start, where the DDC/CI library is not installed.
    /// </summary>
    public class DDCCICommandTests
    {
        [Fact]
        public void MissingLibraryLeavesTheMonitorWithoutADDCCISession()
        {
            DDCCICommand objDDCCICommand = new DDCCICommand();
            Assert.False(objDDCCICommand.UnInitializeDDCCI());
            Assert.False(objDDCCICommand.InitializeDDCCI(1));
            DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION stMonitorInfo = new DDCCICommunication.T_S_MONITOR_OPCODE_INFORMATION();
            Assert.False(objDDCCICommand.GetOpcode(DDCCICommunication.T_E_OPCODE.eMCCS_OPCODE_MANUFACTURER_DISPLAYID, ref stMonitorInfo));
        }
    }
}
