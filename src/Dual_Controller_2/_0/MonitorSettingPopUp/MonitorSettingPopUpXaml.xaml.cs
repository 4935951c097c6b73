/*
 * Shows an always-on-top window in which three checkboxes select a PBP mode; each click forwards
 * the chosen mode to the owning MainWindow through PBPModeSelected. The constructor sizes the
 * window from DPI constants and the main window's current size. It then reads the current mode
 * from MainWindow to preset the checkboxes and registers the popup on MainWindow through m_bPBPWnd
 * and m_objPBPWnd. The checkboxes are kept mutually exclusive in code, so they act like radio
 * buttons. The close button clears the open flag and collapses the main window's shadow
 * background.
 */
namespace Dual_Controller_2._0.MonitorSettingPopUp
{
    using Dual_Controller.MonitorDPISetting;
    using DualController;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DualController.DDCCISDKCommand;

    /// <summary>
    /// Interaction logic for MonitorSettingPopUpXaml.xaml
    /// </summary>
    public partial class MonitorSettingPopUp : Window
    {
        /// <summary>
        /// Filled by MainWindow.GetCurrentSelectedPBPMode in the constructor and read once to set
        /// the initial checkbox state.
        /// </summary>
        private int nCurrentSelectedPBPMode;
        private MainWindow m_objMainWindow;
        private double m_ScaleFactor;

        public MonitorSettingPopUp(MainWindow i_objMainwindow)
        {
            InitializeComponent();

            m_objMainWindow = i_objMainwindow;

            m_ScaleFactor = MonitorDPIConstants.GetScaleFactor();

            // Sizing takes two steps: the base popup size is divided by the DPI scale factor, then
            // multiplied by the ratio of the main window's current size to its base size. For
            // example, a base width of 300 at scale 1.5 gives 200; with the main window at 1200
            // against a base of 800 this becomes 200 × 1200 / 800 = 300.
            this.Height = MonitorDPIConstants.m_nPBPWindowHeight / m_ScaleFactor;
            this.Width = MonitorDPIConstants.m_nPBPWindowWidth / m_ScaleFactor;

            this.Width = DualController.MainWindow.GetMainWindowWidth() * this.Width / MonitorDPIConstants.m_nMainWindowWidth;
            this.Height = DualController.MainWindow.GetMainWindowHeight() * this.Height / MonitorDPIConstants.m_nMainWindowHeight;

            // Runs after InitializeComponent, because SetCurrentSelectedPBPMode sets the checkbox
            // controls that it creates.
            m_objMainWindow.GetCurrentSelectedPBPMode(ref nCurrentSelectedPBPMode);

            SetCurrentSelectedPBPMode(nCurrentSelectedPBPMode);


            // Marks the popup as open on MainWindow and hands it this window; the close handler
            // resets only the flag.
            m_objMainWindow.m_bPBPWnd = true;
            m_objMainWindow.m_objPBPWnd = this;

            Topmost = true;
        }

        #region Event Handler

        private void MonitorSettingPopUp_ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            m_objMainWindow.m_bPBPWnd = false;

            m_objMainWindow.CollapseShadowBackgroudVisibility();

            Close();
        }

        /// <summary>
        /// WPF toggles IsChecked before Click fires, so SetPBPOffMode sees the new state. If the
        /// click unchecked the box, the other boxes are left as they were, but the mode is still
        /// sent to MainWindow; the other two handlers behave the same way.
        /// </summary>
        private void PBPOff_ChkBox_Click(object sender, RoutedEventArgs e)
        {
            SetPBPOffMode();

            m_objMainWindow.PBPModeSelected(DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPModeOffPC);
        }

        private void PBP11_ChkBox_Click(object sender, RoutedEventArgs e)
        {
            SetPBPOneOneMode();

            m_objMainWindow.PBPModeSelected(DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode1As1);
        }

        private void PBP59_ChkBox_Click(object sender, RoutedEventArgs e)
        {
            SetPBPFiveNineMode();

            m_objMainWindow.PBPModeSelected(DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode5As9);
        }

        /// <summary>
        /// Marking every key event handled during the tunnelling preview stage stops key presses
        /// from reaching any control inside the grid.
        /// </summary>
        private void MonitorSetting_Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        #endregion Event Handler


        #region Private

        private void SetPBPNoneMode()
        {
            PBPOff_ChkBox.IsChecked = false;
            PBP11_ChkBox.IsChecked = false;
            PBP59_ChkBox.IsChecked = false;
        }

        private void SetPBPOffMode()
        {
            if ((PBPOff_ChkBox.IsChecked == true))
            {
                PBP11_ChkBox.IsChecked = false;
                PBP59_ChkBox.IsChecked = false;
            }
        }

        private void SetPBPOneOneMode()
        {
            if ((PBP11_ChkBox.IsChecked == true))
            {
                PBPOff_ChkBox.IsChecked = false;
                PBP59_ChkBox.IsChecked = false;
            }
        }

        private void SetPBPFiveNineMode()
        {
            if ((PBP59_ChkBox.IsChecked == true))
            {
                PBPOff_ChkBox.IsChecked = false;
                PBP11_ChkBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Maps the integer mode to checkbox state by comparing it with the enum values cast to
        /// int. A value matching none of the four cases leaves the checkboxes as the XAML defines
        /// them.
        /// </summary>
        private void SetCurrentSelectedPBPMode(int nCurSelPBPMode)
        {
            switch (nCurSelPBPMode)
            {
                case (int)DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPModeNone:
                    {
                        SetPBPNoneMode();
                    }
                    break;
                case (int)DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPModeOffPC:
                    {
                        PBPOff_ChkBox.IsChecked = true;
                        SetPBPOffMode();
                    }
                    break;
                case (int)DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode1As1:
                    {
                        PBP11_ChkBox.IsChecked = true;
                        SetPBPOneOneMode();
                    }
                    break;
                case (int)DualController.DDCCISDKCommand.DDCCICommand.E_MONITOR_PBP_MODE.eMonitorPBPMode5As9:
                    {
                        PBP59_ChkBox.IsChecked = true;
                        SetPBPFiveNineMode();
                    }
                    break;
            }
        }
        #endregion Private
    }
}
