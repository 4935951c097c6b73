/*
 * Shows a message window whose text and buttons depend on an integer option read as WindowType,
 * and passes the user's answer back to the main window. The constructor builds the text from a
 * resource lookup and sets the buttons for the option. For the two PIN options it also starts a
 * one-second countdown. The OK button checks the typed PIN or IP address before closing. OK, the
 * close button and the countdown reaching zero all go through CloseWithChoice, which closes the
 * window, hides the main window's shadow and then calls the main window method for the option.
 */
namespace Dual_Controller_2._0.PopUpWindow
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using DualController;
    using DualDual_Controller.Common;

    /// <summary>
    /// The options the main window opens the pop-up with; each shows its own message.
    /// </summary>
    public enum WindowType
    {
        ModeChangeConfirmationScreen = 1,
        SubPCShowPINScreen = 3,
        MainPCEnterPINScreen = 4,
        SubPCBusyScreen = 7,
        NotSupportedMonitorScreen = 9,
        SubPCNotReachableScreen = 10,
        OverrideFileConfirmationScreen = 11,
        OverrideDirConfirmationScreen = 12,
        NoSpaceOnServerPathScreen = 13,
        MaxNumberFilesOrFoldersScreen = 14,
        MaxFolderDepthScreen = 15,
        MaxFileSizeScreen = 16,
        SubPCConnectionFailedScreen = 20,
        SubPCAlreadyConnectedScreen = 24,
        /// <summary>
        /// The value comes from the dialog-box id enum, so the integer a caller passes for the
        /// manual IP dialog selects this member, and GetMessage looks up
        /// "PopUpManualIPAddressInputScreen".
        /// </summary>
        ManualIPAddressInputScreen = (int)T_E_DIALOG_BOX_ID.eLaunchManualInputDialog
    }

    /// <summary>
    /// The program's message pop-up. The option picks the message and buttons; the user's choice
    /// goes back to the main window through the method that option belongs to.
    /// </summary>
    public partial class PopUpWindow : Window
    {
        /// <summary>
        /// At one tick per second, a PIN pop-up answers "no" by itself on the 60th tick.
        /// </summary>
        private const int PIN_TIMEOUT_SECONDS = 60;

        /// <summary>
        /// The option is kept as an int and cast at each switch. A value that matches no member
        /// falls through every switch: its message key becomes "PopUp" plus the number, so the
        /// given text is shown unless such a resource exists, and closing it calls nothing on the
        /// main window.
        /// </summary>
        public int m_nOption;

        private MainWindow m_objMainWindow;

        /// <summary>
        /// The timer is created only for the PIN options and stays null otherwise, which
        /// StopCountDownTimer checks.
        /// </summary>
        private DispatcherTimer m_objCountDownTimer;

        private int m_nRemainingSeconds;

        public PopUpWindow(MainWindow i_objMainWindow, int i_nOption, bool i_bShowCloseButton)
            : this(i_objMainWindow, i_nOption, i_bShowCloseButton, "")
        {
        }

        /// <summary>
        /// InitializeComponent has to run before the named controls are touched. Options left out
        /// of the switch keep the buttons as the markup sets them.
        /// </summary>
        public PopUpWindow(MainWindow i_objMainWindow, int i_nOption, bool i_bShowCloseButton, string i_strText)
        {
            InitializeComponent();
            m_objMainWindow = i_objMainWindow;
            m_nOption = i_nOption;
            PopUp_CloseBtn.Visibility = i_bShowCloseButton ? Visibility.Visible : Visibility.Collapsed;
            // For example, with i_strText "1234" and a resource text "PIN: {0}", the window shows
            // "PIN: 1234".
            PopUp_MessageTxtBlk.Text = GetMessage((WindowType)i_nOption, i_strText);

            switch ((WindowType)i_nOption)
            {
                case WindowType.ModeChangeConfirmationScreen:
                case WindowType.OverrideFileConfirmationScreen:
                case WindowType.OverrideDirConfirmationScreen:
                    // The three confirmation options relabel OK and Cancel as Yes and No. Yes
                    // answers true and No answers false.
                    PopUp_OKBtn.Content = Properties.Resources.PopUpYes;
                    PopUp_CancelBtn.Content = Properties.Resources.PopUpNo;
                    PopUp_CancelBtn.Visibility = Visibility.Visible;
                    break;
                case WindowType.SubPCShowPINScreen:
                    // The PIN is accepted on the main PC; here the user can only refuse.
                    PopUp_OKBtn.Visibility = Visibility.Collapsed;
                    PopUp_CancelBtn.Visibility = Visibility.Visible;
                    break;
                // These two options show the input box, and PopUp_OKBtn_Click checks its text
                // before the window can close with true.
                case WindowType.MainPCEnterPINScreen:
                case WindowType.ManualIPAddressInputScreen:
                    PopUp_InputTxtBox.Visibility = Visibility.Visible;
                    PopUp_CancelBtn.Visibility = Visibility.Visible;
                    break;
            }

            // The countdown runs on the main PC and on the sub PC alike.
            if (i_nOption == (int)WindowType.SubPCShowPINScreen || i_nOption == (int)WindowType.MainPCEnterPINScreen)
            {
                StartCountDownTimer();
            }
        }

        /// <summary>
        /// The message of each option is the resource "PopUp" + its name; the PIN or another text
        /// given fills its {0}. An option without a message shows the text given.
        /// </summary>
        public static string GetMessage(WindowType eWindowType, string strText)
        {
            // Concatenating the enum gives its name, for example "PopUpSubPCShowPINScreen". When
            // Culture is null, ResourceManager uses the current UI culture, and it returns null
            // for a key that no culture has.
            string strMessage = Properties.Resources.ResourceManager.GetString("PopUp" + eWindowType, Properties.Resources.Culture);
            // A message without {0} drops strText. A message found for an empty strText shows with
            // {0} replaced by nothing.
            return strMessage == null ? strText : string.Format(strMessage, strText);
        }

        private void StartCountDownTimer()
        {
            // The first value is shown at once, so "60" is on screen before the first tick.
            m_nRemainingSeconds = PIN_TIMEOUT_SECONDS;
            PopUp_CountDownTxtBlk.Text = m_nRemainingSeconds.ToString();
            PopUp_CountDownTxtBlk.Visibility = Visibility.Visible;
            m_objCountDownTimer = new DispatcherTimer();
            m_objCountDownTimer.Interval = TimeSpan.FromSeconds(1);
            m_objCountDownTimer.Tick += CountDownTimer_Tick;
            m_objCountDownTimer.Start();
        }

        private void CountDownTimer_Tick(object sender, EventArgs e)
        {
            // The count is decremented before it is shown, so the 60th tick displays 0 and then
            // closes the window with false.
            m_nRemainingSeconds--;
            PopUp_CountDownTxtBlk.Text = m_nRemainingSeconds.ToString();
            if (m_nRemainingSeconds <= 0)
            {
                CloseWithChoice(false);
            }
        }

        /// <summary>
        /// Public, so it can be called from outside the window. It does nothing when no timer was
        /// created.
        /// </summary>
        public void StopCountDownTimer()
        {
            if (m_objCountDownTimer != null)
            {
                m_objCountDownTimer.Stop();
            }
        }

        /// <summary>
        /// Rejected input returns early and leaves the window open with nothing sent. Options
        /// without input close with true at once.
        /// </summary>
        private void PopUp_OKBtn_Click(object sender, RoutedEventArgs e)
        {
            switch ((WindowType)m_nOption)
            {
                case WindowType.MainPCEnterPINScreen:
                    int nPIN;
                    // int.TryParse allows surrounding spaces and leading zeros, so " 0042" is
                    // stored as 42, while "12ab" or an empty box is refused.
                    if (!int.TryParse(PopUp_InputTxtBox.Text, out nPIN))
                    {
                        return;
                    }
                    // The PIN is stored in the main window's static field before CloseWithChoice
                    // calls MainPCAuthenticationPopUpConfirmButtonClicked.
                    MainWindow.m_ManuallyEnteredAuthentiationPin = nPIN;
                    break;
                case WindowType.ManualIPAddressInputScreen:
                    System.Net.IPAddress objIPAddress;
                    // The parsed address is only a check and is not used. IPAddress.TryParse also
                    // accepts IPv6 and short forms such as "1", and the raw box text is what gets
                    // passed on later.
                    if (!System.Net.IPAddress.TryParse(PopUp_InputTxtBox.Text, out objIPAddress))
                    {
                        return;
                    }
                    break;
            }
            CloseWithChoice(true);
        }

        private void PopUp_CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // The close button always answers false, like No or Cancel.
            CloseWithChoice(false);
        }

        /// <summary>
        /// The user's answer (a button or the countdown running out) goes to the main window
        /// through the method of this option. A pop-up the main window closes itself answers
        /// nothing, and the main window then hides the shadow itself.
        /// </summary>
        private void CloseWithChoice(bool bIsConfirmed)
        {
            // Close raises Closed, which stops the timer, so a countdown that ends here fires no
            // further ticks. The shadow is hidden before the option's callback runs.
            Close();
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            switch ((WindowType)m_nOption)
            {
                case WindowType.ModeChangeConfirmationScreen:
                    m_objMainWindow.ShouldModeNeedToBeUpdated(bIsConfirmed);
                    break;
                case WindowType.SubPCShowPINScreen:
                    // The sub PC side reports the close the same way whatever the answer.
                    m_objMainWindow.SubPCAuthenticationPopUpwindowClosed();
                    break;
                case WindowType.MainPCEnterPINScreen:
                    if (bIsConfirmed)
                        m_objMainWindow.MainPCAuthenticationPopUpConfirmButtonClicked();
                    else
                        m_objMainWindow.MainPCSideAuthenticationPopUpwindowClosed();
                    break;
                case WindowType.ManualIPAddressInputScreen:
                    // An address is stored only when it was confirmed and EnteredIPAddressExist
                    // returns 0. A cancel sends nothing.
                    if (bIsConfirmed && m_objMainWindow.EnteredIPAddressExist(PopUp_InputTxtBox.Text) == 0)
                        m_objMainWindow.SetManuallyEnteredIPAddress(PopUp_InputTxtBox.Text);
                    break;
                case WindowType.OverrideFileConfirmationScreen:
                case WindowType.OverrideDirConfirmationScreen:
                    m_objMainWindow.SetFileDirOverWriteOption((int)(bIsConfirmed ? T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_OVER_WRITE_YES : T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_OVER_WRITE_NO));
                    break;
                // Here and for the three limit options, any answer, including the close button,
                // sends the same fixed result.
                case WindowType.NoSpaceOnServerPathScreen:
                    m_objMainWindow.SetFileDirOverWriteOption((int)T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_NOT_ENOUGH_SPACE_ON_SERVER);
                    break;
                case WindowType.MaxNumberFilesOrFoldersScreen:
                case WindowType.MaxFolderDepthScreen:
                case WindowType.MaxFileSizeScreen:
                    m_objMainWindow.SetFileDirOverWriteOption((int)T_E_FILEDIR_OVER_WRITE_OPTION.eFILE_DIR_OVER_WRITE_ABORTED);
                    break;
            }
        }

        /// <summary>
        /// This runs however the window closes, including closes made by the main window, so the
        /// countdown cannot outlive the window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            StopCountDownTimer();
        }
    }
}
