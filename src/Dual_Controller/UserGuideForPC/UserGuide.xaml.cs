/*
 * Shows a four-page guide for connecting two PCs, in its own window sized to the monitor's DPI and
 * to the current main window. Each ShowConnectionGuidePageN method hides the controls of the other
 * three pages, then shows its own page's text, image, button grid and flow picture, loading that
 * step's bitmap. The button handlers move one page forward or back and store the page in a static
 * counter, so the guide reopens on page 2 or 3 if it was left there, and on page 1 otherwise. The
 * constructor registers the window with the main window, and every close path clears that flag and
 * collapses the main window's shadow before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System.Management;
using DualController;

namespace Dual_Controller.UserGuideForPC
{
    /* This Window it for the PC-PC Connection Process */
    //PCPC_Connection_Guide
    public partial class UserGuide : Window
    {
        #region Private Members


        /// <summary>
        /// Main window that opened this guide; it gets the open flag and this window's reference,
        /// and its shadow background is collapsed whenever the guide closes.
        /// </summary>
        private MainWindow m_objMainWindow;
        /// <summary>
        /// DPI scale factor read once in the constructor; the design sizes are divided by it to get
        /// the window size.
        /// </summary>
        private double m_ScaleFactor;
        /// <summary>
        /// Static, so it outlives each window instance and lets a new UserGuide resume on the page
        /// the last one showed. It is 0 before the first open, and 1 to 4 after that; it is not
        /// reset when the window closes.
        /// </summary>
        private static int nPCPCConnectionGuidePageNumber = 0;

        #endregion
        /************************************************************************
        *  Function Name        : UserGuide                                                                                        *
        *  Parameters           : i_objMainWindow - main window                                                                    *
        *  Return Value         : Instance of UserGuide  class                                                             *
        *  Functionality        : This function will create UserGuideForPC,       *
        *                         It will show all required instruction for connetion *
        *************************************************************************/
        public UserGuide(MainWindow i_objMainWindow)
        {
            // Must run first: the Show methods below set the Visibility of named XAML controls,
            // which exist only after InitializeComponent.
            InitializeComponent();
            m_objMainWindow = i_objMainWindow;
            // Fetched before sizing, since both the height and the width are divided by it.
            m_ScaleFactor = MonitorDPISetting.MonitorDPIConstants.GetScaleFactor(); 

            // Converts the design height to the current DPI; for example, a design height of 600
            // with a scale factor of 1.5 gives 400.
            this.Height = MonitorDPISetting.MonitorDPIConstants.m_nPCPCUserGuideWindowHeight / m_ScaleFactor;
            // The width set here is only an intermediate value: the next line reads this.Width and
            // overwrites it, so these two lines must stay in this order.
            this.Width = MonitorDPISetting.MonitorDPIConstants.m_nPCPCUserGuideWindowWidth / m_ScaleFactor;
            // Scales the width by how large the main window is now compared with its design width.
            // For example, a width of 400, a main window 1200 wide and a design width of 1600 give
            // 400 × 1200 / 1600 = 300.
            this.Width = (DualController.MainWindow.GetMainWindowWidth() * this.Width / MonitorDPISetting.MonitorDPIConstants.m_nMainWindowWidth);
            // Same proportional step for the height, using the main window's current and design
            // heights, applied to the DPI-adjusted height from the first sizing line.
            this.Height = (DualController.MainWindow.GetMainWindowHeight() * this.Height / MonitorDPISetting.MonitorDPIConstants.m_nMainWindowHeight);
            // Resumes on the page stored by an earlier instance; only pages 2 and 3 are restored
            // here.
            if (nPCPCConnectionGuidePageNumber == 2)
            {
                // The counter already holds 2, so it is not set again.
                ShowConnectionGuidePage2();
            }
            else if (nPCPCConnectionGuidePageNumber == 3)
            {
                // Counter already holds 3; page 3's handlers decide where the user goes next.
                ShowConnectionGuidePage3();
            }
            else
            {
                // Reached for 0 (first open in this process), for 1, and for 4, so a guide left on
                // its last page starts over at page 1.
                ShowConnectionGuidePage1();
                // Normalises 0 or 4 to 1, keeping the counter in step with the page now shown.
                nPCPCConnectionGuidePageNumber = 1;
            }
            // Tells the main window a guide is open; the close handlers set it back to false.
            m_objMainWindow.m_bUserGuideWindow = true; 
            // Gives the main window a reference to this instance, so it can reach the open guide.
            m_objMainWindow.m_objUserGuideWindow = this;
        }

        /************************************************************************
        *  Function Name        : ShowConnectionGuidePage1                                                                                        *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will display Connection Guide Page 1        *
        *************************************************************************/
        private void ShowConnectionGuidePage1()
        {
            // Every control of pages 2, 3 and 4 is hidden before page 1's controls are shown, so
            // only one page is visible. A control added to any page has to be added to the hide
            // lists of the other three Show methods.
            UserGuidePage2Text.Visibility = Visibility.Hidden;
            UserguideImg_2.Visibility = Visibility.Hidden;
            GridBtn_UGPage2.Visibility = Visibility.Hidden;
            UGFlowImg2.Visibility = Visibility.Hidden;

            UserGuidePage3Text.Visibility = Visibility.Hidden;
            UserguideImg_3.Visibility = Visibility.Hidden;
            GridBtn_UGPage3.Visibility = Visibility.Hidden;
            UGFlowImg3.Visibility = Visibility.Hidden;

            // The three captions of page 3's images are separate from its main controls and must
            // be hidden on their own.
            UserGuidePage3Image1_Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage3Image2_Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage3Image3_Textblock3.Visibility = Visibility.Hidden;

            // Page 4 has the most controls: its three text blocks and a second image need hiding
            // along with its text, image, button grid and flow picture.
            UserGuidePage4Text.Visibility = Visibility.Hidden;
            UserguideImg_4.Visibility = Visibility.Hidden;
            GridBtn_UGPage4.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock3.Visibility = Visibility.Hidden;
            UserguideImg_4_1.Visibility = Visibility.Hidden;
            UGFlowImg4.Visibility = Visibility.Hidden;

            // Shows page 1's text, image and the button grid that holds its Next and Cancel
            // buttons, which are wired to the page 1 handlers.
            UserGuidePage1Text.Visibility = Visibility.Visible;
            UserguideImg_1.Visibility = Visibility.Visible;
            GridBtn_UGPage1.Visibility = Visibility.Visible;

            UGFlowImg1.Visibility = Visibility.Visible;
            // Each call builds a new BitmapImage from a relative path, so the step picture is
            // reloaded every time page 1 is shown.
            UGFlowImg1.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_01.bmp", UriKind.Relative));
        }
        /************************************************************************
        *  Function Name        : ShowConnectionGuidePage2                                                                                        *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will display Connection Guide Page 2        *
        *************************************************************************/
        private void ShowConnectionGuidePage2()
        {
            // Hides pages 1, 3 and 4, including page 3's captions and page 4's extra blocks and
            // image, before page 2 is shown.
            UserGuidePage1Text.Visibility = Visibility.Hidden;
            UserguideImg_1.Visibility = Visibility.Hidden;
            GridBtn_UGPage1.Visibility = Visibility.Hidden;
            UGFlowImg1.Visibility = Visibility.Hidden;

            UserGuidePage3Text.Visibility = Visibility.Hidden;
            UserguideImg_3.Visibility = Visibility.Hidden;
            GridBtn_UGPage3.Visibility = Visibility.Hidden;
            UGFlowImg3.Visibility = Visibility.Hidden;

            UserGuidePage3Image1_Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage3Image2_Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage3Image3_Textblock3.Visibility = Visibility.Hidden;

            UserGuidePage4Text.Visibility = Visibility.Hidden;
            UserguideImg_4.Visibility = Visibility.Hidden;
            GridBtn_UGPage4.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock3.Visibility = Visibility.Hidden;
            UserguideImg_4_1.Visibility = Visibility.Hidden;
            UGFlowImg4.Visibility = Visibility.Hidden;

            // Page 2 has no extra captions; its text, image and button grid are enough.
            UserGuidePage2Text.Visibility = Visibility.Visible;
            UserguideImg_2.Visibility = Visibility.Visible;
            GridBtn_UGPage2.Visibility = Visibility.Visible;

            UGFlowImg2.Visibility = Visibility.Visible;
            // Loads step 2's picture into this page's own flow image control; each page has its
            // own.
            UGFlowImg2.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_02.bmp", UriKind.Relative));
        }
        /********************************************************************************
        *  Function Name        : ShowConnectionGuidePage3                                 * 
        *  Parameters           : None                                                     *
        *  Return Value         : None                                                     *
        *  Functionality        : This function will display Connection Guide Page 3       *
        ********************************************************************************/
        private void ShowConnectionGuidePage3()
        {
            // Hides pages 1, 2 and 4 before page 3 is shown; page 3's own captions are left for
            // the show step below.
            UserGuidePage1Text.Visibility = Visibility.Hidden;
            UserguideImg_1.Visibility = Visibility.Hidden;
            GridBtn_UGPage1.Visibility = Visibility.Hidden;
            UGFlowImg1.Visibility = Visibility.Hidden;

            UserGuidePage2Text.Visibility = Visibility.Hidden;
            UserguideImg_2.Visibility = Visibility.Hidden;
            GridBtn_UGPage2.Visibility = Visibility.Hidden;
            UGFlowImg2.Visibility = Visibility.Hidden;

            UserGuidePage4Text.Visibility = Visibility.Hidden;
            UserguideImg_4.Visibility = Visibility.Hidden;
            GridBtn_UGPage4.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage4Textblock3.Visibility = Visibility.Hidden;
            UserguideImg_4_1.Visibility = Visibility.Hidden;
            UGFlowImg4.Visibility = Visibility.Hidden;

            UserGuidePage3Text.Visibility = Visibility.Visible;
            UserguideImg_3.Visibility = Visibility.Visible;
            GridBtn_UGPage3.Visibility = Visibility.Visible;

            // Page 3's image captions are shown with the page; the other Show methods hide them.
            UserGuidePage3Image1_Textblock1.Visibility = Visibility.Visible;
            UserGuidePage3Image2_Textblock2.Visibility = Visibility.Visible;
            UserGuidePage3Image3_Textblock3.Visibility = Visibility.Visible;

            UGFlowImg3.Visibility = Visibility.Visible;
            // Step 3's bitmap is loaded on each visit, the same way as the other pages.
            UGFlowImg3.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_03.bmp", UriKind.Relative));
        }
        /*********************************************************************** 
        *  Function Name        : ShowConnectionGuidePage4                         *
        *  Parameters           : None                                             *
        *  Return Value         : None                                             *
        *  Functionality        : This function will display Connection Guide Page 4        *
        ***********************************************************************/
        private void ShowConnectionGuidePage4()
        {
            // Hides pages 1, 2 and 3, including page 3's three captions, so none of them shows
            // over page 4.
            UserGuidePage1Text.Visibility = Visibility.Hidden;
            UserguideImg_1.Visibility = Visibility.Hidden;
            GridBtn_UGPage1.Visibility = Visibility.Hidden;
            UGFlowImg1.Visibility = Visibility.Hidden;

            UserGuidePage2Text.Visibility = Visibility.Hidden;
            UserguideImg_2.Visibility = Visibility.Hidden;
            GridBtn_UGPage2.Visibility = Visibility.Hidden;
            UGFlowImg2.Visibility = Visibility.Hidden;

            UserGuidePage3Text.Visibility = Visibility.Hidden;
            UserguideImg_3.Visibility = Visibility.Hidden;
            GridBtn_UGPage3.Visibility = Visibility.Hidden;
            UGFlowImg3.Visibility = Visibility.Hidden;
            UserGuidePage3Image1_Textblock1.Visibility = Visibility.Hidden;
            UserGuidePage3Image2_Textblock2.Visibility = Visibility.Hidden;
            UserGuidePage3Image3_Textblock3.Visibility = Visibility.Hidden;

            UserGuidePage4Text.Visibility = Visibility.Visible;
            UserguideImg_4.Visibility = Visibility.Visible;
            GridBtn_UGPage4.Visibility = Visibility.Visible;
            // Page 4's three text blocks and its second image are shown together with its main
            // text and image.
            UserGuidePage4Textblock1.Visibility = Visibility.Visible;
            UserGuidePage4Textblock2.Visibility = Visibility.Visible;
            UserGuidePage4Textblock3.Visibility = Visibility.Visible;
            UserguideImg_4_1.Visibility = Visibility.Visible;

            UGFlowImg4.Visibility = Visibility.Visible;
            // Last step picture; page 4 is reached only from page 3's Next button.
            UGFlowImg4.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_04.bmp", UriKind.Relative));
        }
        /************************************************************************
        *  Function Name        : UserGuide_ButtonClose_Click                                                                                     *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will close UserGuideForPC                 *
        *************************************************************************/
        private void UserGuide_ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Clears the main window's open flag and collapses its shadow before Close; the page
            // counter is left as it is, so reopening resumes on page 2 or 3.
            m_objMainWindow.m_bUserGuideWindow = false; 
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }
        /************************************************************************
        *  Function Name        : UserGuideNextCancelPage1_Click                                                                                     *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 1 to page 2                *
        *************************************************************************/
        private void UserGuideNextCancelPage1_Click(object sender, RoutedEventArgs e)
        {
            // Shows the page first, then records it, so the stored number matches the visible page
            // for the next UserGuide instance.
            ShowConnectionGuidePage2();
            nPCPCConnectionGuidePageNumber = 2;
        }
        /************************************************************************
        *  Function Name        : UserGuideBtnPrevCancelPage2_Click                                                                                    *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 2 to page 1                *
        *************************************************************************/
        private void UserGuideBtnPrevCancelPage2_Click(object sender, RoutedEventArgs e)
        {

            // Going back from page 2 to page 1; the counter is set to 1, which the constructor
            // also treats as a fresh start.
            ShowConnectionGuidePage1();
            nPCPCConnectionGuidePageNumber = 1;
        }
        /************************************************************************
        *  Function Name        : UserGuideNextCancelPage2_Click                                                                                     *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 2 to page 3                *
        *************************************************************************/
        private void UserGuideNextCancelPage2_Click(object sender, RoutedEventArgs e)
        {
            // Page 3's captions become visible here along with the page.
            ShowConnectionGuidePage3();
            nPCPCConnectionGuidePageNumber = 3;
        }
        /************************************************************************
        *  Function Name        : UserGuideBtnPrevCancelPage3_Click                                                                                    *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 3 to page 2                *
        *************************************************************************/
        private void UserGuideBtnPrevCancelPage3_Click(object sender, RoutedEventArgs e)
        {
            // Back from page 3; storing 2 means a window closed now reopens on page 2.
            ShowConnectionGuidePage2();
            nPCPCConnectionGuidePageNumber = 2;
        }
        /************************************************************************
        *  Function Name        : UserGuideNextCancelPage3_Click                                                                                     *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 3 to page 4                *
        *************************************************************************/
        private void UserGuideNextCancelPage3_Click(object sender, RoutedEventArgs e)
        {
            // Stores 4; the constructor does not restore page 4, so the next open starts on page
            // 1.
            ShowConnectionGuidePage4();
            nPCPCConnectionGuidePageNumber = 4;
        }
        /************************************************************************
        *  Function Name        : UserGuideBtnCancelPage1_Click                                                                                    *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will cancel UserGuideForPC               *
        *************************************************************************/
        private void UserGuideBtnCancelPage1_Click(object sender, RoutedEventArgs e)
        {
            // Cancel on page 1 follows the same close path as the close button: clear the flag,
            // collapse the shadow, then close.
            m_objMainWindow.m_bUserGuideWindow = false; 
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }
        /************************************************************************
        *  Function Name        : UserGuideBtnPrevCancelPage4_Click                                                                                    *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch user guide page 4 to page 3                *
        *************************************************************************/
        private void UserGuideBtnPrevCancelPage4_Click(object sender, RoutedEventArgs e)
        {
            // Back from page 4 to page 3; storing 3 means a later open resumes on page 3.
            ShowConnectionGuidePage3();
            nPCPCConnectionGuidePageNumber = 3;
        }
        /************************************************************************
        *  Function Name        : UserGuideNextCancelPage4_Click                                                                                     *
        *  Parameters           : None                                                                                             *
        *  Return Value         : None                                                                                             *
        *  Functionality        : This function will switch cancel userguide window                *
        *************************************************************************/
        private void UserGuideNextCancelPage4_Click(object sender, RoutedEventArgs e)
        {
            // Next on the last page finishes the guide through the same close path. The counter
            // stays at 4, so the next guide opens on page 1.
            m_objMainWindow.m_bUserGuideWindow = false; 
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }


        /************************************************************************
       *  Function Name        : Window_KeyDown                                                                                     *
       *  Parameters           : System.Object sender    - sender (or source)                                                                              *
         *                        System.Windows.Input.KeyEventArgs e - event data                                                                                              *
       *  Return Value         : None                                                                                             *
       *  Functionality        : This event function to handle windows KeyDown event               *
       *************************************************************************/
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks every key press that reaches this handler as handled, so later KeyDown
            // handlers that skip handled events do not react to keys pressed in the guide.
            e.Handled = true;
        }
    }
}
