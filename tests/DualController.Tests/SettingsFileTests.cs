/*
 * Writes each settings group through one object and reads it back through a new one in the same
 * per-test folder, the way the next launch would. When nothing was saved, the tests expect mode 0,
 * the main PC toggle on, auto start on and width 0. Two tests overwrite DualControllerFile.txt in
 * UTF-16 with a line whose value is not a number and expect 0 from the getter. The last two tests
 * check the PIN cipher round trip and the keys used to find edge neighbours.
 */
using System.IO;
using System.Text;
using Dual_Controller.Authentication;
using Dual_Controller.EdgeHandler;
using Dual_Controller.MainPCSubPCToggleBtnMgr;
using Dual_Controller.MonitorDPISetting;
using Dual_Controller.NetworkCardSelectPopup;
using Dual_Controller.SettingsWindow;
using DualDual_Controller.Common;
using Xunit;
using ModeInfoManager = Dual_Controller.DCModeInfoManager.DCModeInfoManager;

namespace DualController.Tests
{
    /// <summary>
    /// The name;value settings files under the shared documents folder, each written by one
    /// instance and read back by a new one, as at the next launch.
    /// </summary>
    public class SettingsFileTests : TestFolder
    {
        [Fact]
        public void SelectedModeAndMainPCSideAreKeptAcrossLaunches()
        {
            // The folder is new and has no settings file yet, so the mode reads 0.
            Assert.Equal(0, new ModeInfoManager().GetModeSelectionSettingsParameterValue());

            ModeInfoManager objModeInfo = new ModeInfoManager();
            Assert.True(objModeInfo.SetModeSelectionParameterValueInFile((int)DualControllerCommon.T_E_DCModeInfo.eSubPCMode));
            Assert.True(objModeInfo.SetMainPCLocationParameterValueInFileForPCToPCMode(1));
            // The mode is written twice with the location in between. The second write must
            // replace the first value without losing the location line.
            Assert.True(objModeInfo.SetModeSelectionParameterValueInFile((int)DualControllerCommon.T_E_DCModeInfo.eMainPCMode));

            ModeInfoManager objNextLaunch = new ModeInfoManager();
            Assert.Equal((int)DualControllerCommon.T_E_DCModeInfo.eMainPCMode, objNextLaunch.GetModeSelectionSettingsParameterValue());
            Assert.Equal(1, objNextLaunch.GetMainPCLocationSettingsParameterValueInPCToPCMode());
            // The PC-to-mobile location is never written, so it reads its default of 0.
            Assert.Equal(0, objNextLaunch.GetMainPCLocationSettingsParameterValueInPCToMobileMode());

            // Encoding.Unicode writes UTF-16 with a byte order mark. The file then holds only this
            // line, and its value "main" must read as 0.
            File.WriteAllText(Path.Combine(m_strFolder, "DualController", "DualControllerFile.txt"), "DCACTIVEMODE;main\r\n", Encoding.Unicode);
            Assert.Equal(0, new ModeInfoManager().GetModeSelectionSettingsParameterValue());
        }

        [Fact]
        public void MainPCToggleIsOnUntilSwitchedOff()
        {
            string strValue = "";
            // The getter returns the toggle state and fills strValue as well. With no file, the
            // toggle is on.
            Assert.True(new MainPCSubPCToggleBtnMgr().GetMainPCToggleButtonParameterValue(ref strValue));

            new MainPCSubPCToggleBtnMgr().SetMainPCToggleButtonParameterValue(false);
            Assert.False(new MainPCSubPCToggleBtnMgr().GetMainPCToggleButtonParameterValue(ref strValue));
            // Switching the toggle off is stored as "0".
            Assert.Equal("0", strValue);

            new MainPCSubPCToggleBtnMgr().SetMainPCToggleButtonParameterValue(true);
            Assert.True(new MainPCSubPCToggleBtnMgr().GetMainPCToggleButtonParameterValue(ref strValue));
        }

        [Fact]
        public void SettingsWindowOptionsAreKeptAndDefaultOn()
        {
            string strValue = "";
            Settings objSettings = new Settings();
            // Auto start is on when it was never saved.
            Assert.True(objSettings.GetAutoStartSettingsParameterValue(ref strValue));

            objSettings.SetAutoStartSettingsParameterValue(false);
            objSettings.SetHotKeyOptionSettingsParameterValue(true);

            Settings objNextLaunch = new Settings();
            Assert.False(objNextLaunch.GetAutoStartSettingsParameterValue(ref strValue));
            Assert.True(objNextLaunch.GetHotkeyOptionParameterValue(ref strValue));
            // A hotkey option switched on is stored as "1".
            Assert.Equal("1", strValue);
        }

        [Fact]
        public void MainWindowSizeIsKeptAndZeroWhenNeverSaved()
        {
            UIWindowLayoutSettings objLayout = new UIWindowLayoutSettings();
            Assert.Equal(0, objLayout.GetWindowLayoutConfigWidth());

            objLayout.SetWindowLayoutConfigWidth(1024);
            objLayout.SetWindowLayoutConfigHeight(700);
            // The last width written, 900, wins, and the height written between the two widths is
            // kept.
            objLayout.SetWindowLayoutConfigWidth(900);

            UIWindowLayoutSettings objNextLaunch = new UIWindowLayoutSettings();
            Assert.Equal(900, objNextLaunch.GetWindowLayoutConfigWidth());
            Assert.Equal(700, objNextLaunch.GetWindowLayoutConfigHeight());

            // A non-numeric width reads as 0, the same as a width that was never saved.
            File.WriteAllText(Path.Combine(m_strFolder, "DualController", "DualControllerFile.txt"), "UI_MAINWINDOW_WIDTH;wide\r\n", Encoding.Unicode);
            Assert.Equal(0, new UIWindowLayoutSettings().GetWindowLayoutConfigWidth());
        }

        [Fact]
        public void SelectedNetworkCardIsKept()
        {
            NetworkCardPopUpSettings objNetworkCard = new NetworkCardPopUpSettings();
            // The address and MAC are kept as text, exactly as given.
            objNetworkCard.SetNetworkCardIPAddressValue("10.0.0.1");
            objNetworkCard.SetNetworkCardMACAddressValue("00-11-22-33-44-55");

            string strIPAddress = "";
            string strMACAddress = "";
            NetworkCardPopUpSettings objNextLaunch = new NetworkCardPopUpSettings();
            objNextLaunch.GetIPAddressValue(ref strIPAddress);
            objNextLaunch.GetMACAddressValue(ref strMACAddress);
            Assert.Equal("10.0.0.1", strIPAddress);
            Assert.Equal("00-11-22-33-44-55", strMACAddress);
        }

        [Fact]
        public void PairingLinesAreEncryptedAndReadBack()
        {
            EncryptDecryptAuthPin objCipher = new EncryptDecryptAuthPin();
            string strCipher = objCipher.EncryptString("MAINPC-ID;1234");
            // The PIN digits must not appear in the cipher text, and decrypting must give back the
            // exact line.
            Assert.DoesNotContain("1234", strCipher);
            Assert.Equal("MAINPC-ID;1234", objCipher.DecryptString(strCipher));
        }

        [Fact]
        public void EdgeSwitchLooksUpTheNeighbourByAddressAndSide()
        {
            Assert.Equal("10.0.0.1_R", AutoEdgeHandler.GetKeyForGivenDirection("10.0.0.1", DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT));
            Assert.Equal("10.0.0.1_LT", AutoEdgeHandler.GetKeyForGivenDirection("10.0.0.1", DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP));
            Assert.NotEqual(AutoEdgeHandler.GetKeyForGivenDirection("10.0.0.1", DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM),
                            AutoEdgeHandler.GetKeyForGivenDirection("10.0.0.1", DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM));
        }
    }
}
