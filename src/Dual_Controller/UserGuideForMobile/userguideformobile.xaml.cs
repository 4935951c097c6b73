/*
 * Shows a five-page, step-by-step guide in its own window, sized from the display scale factor and
 * the main window's current size. Each page is a set of text, image, button-grid and step-image
 * elements. The navigation handlers hide the current set, show the target set and store the page
 * number in a static field. Because that field outlives the window, a later instance reopens on
 * the page last shown, except that page 5 and the start value restart at page 1. Closing by any
 * route first asks the owning main window to collapse its shadow background.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Threading;
using DualController;

namespace Dual_Controller.UserGuideForMobile
{
    /// <summary>
    /// Interaction logic for UserguideForMobile.xaml
    /// </summary>
    public partial class UserGuideForMobile : Window
    {
        /// <summary>
        /// The owning window, used only to remove its shadow background when this guide closes.
        /// </summary>
        MainWindow m_objMainWindow; 

        /// <summary>
        /// Static, so the last page shown survives across instances; 0 means no page has been
        /// recorded yet.
        /// </summary>
        static int nPCMobileConnectionGuidePagenumber = 0;
        private double m_ScaleFactor;

        public UserGuideForMobile(MainWindow i_objMainWindow)
        {
            InitializeComponent();
            m_objMainWindow = i_objMainWindow;

            m_ScaleFactor = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.GetScaleFactor();
            // The base size is divided by the display scale factor; for example, a base height of
            // 600 at scale 1.5 gives 400.
            this.Height = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nPCMobileUserGuideWindowHeight / m_ScaleFactor;
            this.Width = Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nPCMobileUserGuideWindowWidth / m_ScaleFactor;

            // Then scales the size in proportion to how the main window currently compares with
            // its reference size; for example, a height of 400 with the main window at 1200
            // against a reference of 1000 gives 480. Width is computed before height, but each
            // uses only its own axis.
            this.Width = MainWindow.GetMainWindowWidth() * this.Width / Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowWidth;
            this.Height = MainWindow.GetMainWindowHeight() * this.Height / Dual_Controller.MonitorDPISetting.MonitorDPIConstants.m_nMainWindowHeight; ;

            
            // Values 0, 1 and 5 open page 1, so finishing the guide makes the next viewing start
            // from the beginning. Values 2 and 3 open those pages, and any other value, which in
            // practice is 4, opens page 4.
            if (nPCMobileConnectionGuidePagenumber == 0 || nPCMobileConnectionGuidePagenumber == 1 || nPCMobileConnectionGuidePagenumber == 5)
            {
                ShowPCMobileConnectionuidePage1();
            }
            else if (nPCMobileConnectionGuidePagenumber == 2)
            {
                ShowPCMobileConnectionuidePage2();
            }
            else if (nPCMobileConnectionGuidePagenumber == 3)
            {
                ShowPCMobileConnectionuidePage3();
            }
            else
            {
                ShowPCMobileConnectionuidePage4();
            }


        }
        /// <summary>
        /// Makes page 1's text, image, button grid and step image visible. It does not hide other
        /// pages, so callers collapse the current page first.
        /// </summary>
        private void ShowPCMobileConnectionuidePage1()
        {
            //Mobile User guide
            MobileUserGuidePage1Text.Visibility = Visibility.Visible;
            MobileUserguideImg_1.Visibility = Visibility.Visible;
            GridBtn_MobileUGPage1.Visibility = Visibility.Visible;

            MobileUGFlowImg1.Visibility = Visibility.Visible;
            // A new BitmapImage is built from a relative path on every call, so the step image is
            // reloaded each time the page is shown.
            MobileUGFlowImg1.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_mobile_01.bmp",
                                                     UriKind.Relative));           
        }
        private void ShowPCMobileConnectionuidePage2()
        {
            //Mobile User guide
            MobileUserGuidePage2Text.Visibility = Visibility.Visible;
            MobileUserguideImg_2.Visibility = Visibility.Visible;
            GridBtn_MobileUGPage2.Visibility = Visibility.Visible;

            MobileUGFlowImg2.Visibility = Visibility.Visible;
            MobileUGFlowImg2.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_mobile_02.bmp",
                                                     UriKind.Relative));
        }
        private void ShowPCMobileConnectionuidePage3()
        {
            //Mobile User guide
            MobileUserGuidePage3Text.Visibility = Visibility.Visible;
            MobileUserguideImg_3.Visibility = Visibility.Visible;
            GridBtn_MobileUGPage3.Visibility = Visibility.Visible;

            MobileUGFlowImg3.Visibility = Visibility.Visible;
            MobileUGFlowImg3.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_mobile_03.bmp",
                                                      UriKind.Relative));
        }
        private void ShowPCMobileConnectionuidePage4()
        {
            //Mobile User guide
            MobileUserGuidePage4Text.Visibility = Visibility.Visible;
            MobileUserguideImg_4.Visibility = Visibility.Visible;
            GridBtn_MobileUGPage4.Visibility = Visibility.Visible;

            MobileUGFlowImg4.Visibility = Visibility.Visible;
            MobileUGFlowImg4.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_mobile_04.bmp",
                                                      UriKind.Relative));
        }
        private void ShowPCMobileConnectionuidePage5()
        {
            //Mobile User guide
            MobileUserGuidePage5Text.Visibility = Visibility.Visible;
            MobileUserguideImg_5.Visibility = Visibility.Visible;
            GridBtn_MobileUGPage5.Visibility = Visibility.Visible;

            MobileUGFlowImg5.Visibility = Visibility.Visible;
            MobileUGFlowImg5.Source = new BitmapImage(new Uri(@"..\Resources\Images\img_step_mobile_05.bmp",
                                                      UriKind.Relative));
        }
        /// <summary>
        /// Hides page 1's elements but leaves the image source set; the matching show method
        /// replaces it on the next visit.
        /// </summary>
        private void CollapsePCMobileConnectionGuidePage1()
        {
            MobileUserGuidePage1Text.Visibility = Visibility.Collapsed;
            MobileUserguideImg_1.Visibility = Visibility.Collapsed;
            GridBtn_MobileUGPage1.Visibility = Visibility.Collapsed;

            MobileUGFlowImg1.Visibility = Visibility.Collapsed;
        }
        private void CollapsePCMobileConnectionGuidePage2()
        {
            MobileUserGuidePage2Text.Visibility = Visibility.Collapsed;
            MobileUserguideImg_2.Visibility = Visibility.Collapsed;
            GridBtn_MobileUGPage2.Visibility = Visibility.Collapsed;

            MobileUGFlowImg2.Visibility = Visibility.Collapsed;
        }
        private void CollapsePCMobileConnectionGuidePage3()
        {
            MobileUserGuidePage3Text.Visibility = Visibility.Collapsed;
            MobileUserguideImg_3.Visibility = Visibility.Collapsed;
            GridBtn_MobileUGPage3.Visibility = Visibility.Collapsed;

            MobileUGFlowImg3.Visibility = Visibility.Collapsed;
        }
        private void CollapsePCMobileConnectionGuidePage4()
        {
            MobileUserGuidePage4Text.Visibility = Visibility.Collapsed;
            MobileUserguideImg_4.Visibility = Visibility.Collapsed;
            GridBtn_MobileUGPage4.Visibility = Visibility.Collapsed;

            MobileUGFlowImg4.Visibility = Visibility.Collapsed;
        }
        private void CollapsePCMobileConnectionGuidePage5()
        {
            MobileUserGuidePage5Text.Visibility = Visibility.Collapsed;
            MobileUserguideImg_5.Visibility = Visibility.Collapsed;
            GridBtn_MobileUGPage5.Visibility = Visibility.Collapsed;

            MobileUGFlowImg5.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Marks every key press that reaches this handler as handled, so later handlers on the
        /// route that do not ask for handled events ignore it.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void MobileUserGuide_ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            CloseMobileUserGuideWindow();
        }

        private void MobileUserGuideBtnCancelPage1_Click(object sender, RoutedEventArgs e)
        {
            CloseMobileUserGuideWindow();
        }
        /// <summary>
        /// Removes the main window's shadow background before closing. The stored page number is
        /// left unchanged, so reopening resumes on the current page.
        /// </summary>
        private void CloseMobileUserGuideWindow()
        {
            //Collapse ShadowBackgroud
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }

        /// <summary>
        /// Each navigation handler follows the same order: collapse the current page, show the
        /// target, then record the target number for the next opening.
        /// </summary>
        private void MobileUserGuideNextCancelPage1_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage1();
            ShowPCMobileConnectionuidePage2();
            nPCMobileConnectionGuidePagenumber = 2;
        }

        private void MobileUserGuideBtnPrevCancelPage2_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage2();
            ShowPCMobileConnectionuidePage1();
            // Going back to page 1 records 1 rather than 0; both values open page 1 on the next
            // opening.
            nPCMobileConnectionGuidePagenumber = 1;
            
        }

        private void MobileUserGuideNextCancelPage2_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage2();
            ShowPCMobileConnectionuidePage3();
            nPCMobileConnectionGuidePagenumber = 3;
        }

        private void MobileUserGuideBtnPrevCancelPage3_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage3();
            ShowPCMobileConnectionuidePage2();
            nPCMobileConnectionGuidePagenumber = 2;
        }

        private void MobileUserGuideNextCancelPage3_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage3();
            ShowPCMobileConnectionuidePage4();
            nPCMobileConnectionGuidePagenumber = 4;
        }

        private void MobileUserGuideBtnPrevCancelPage4_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage4();
            ShowPCMobileConnectionuidePage3();
            nPCMobileConnectionGuidePagenumber = 3;
        }

        private void MobileUserGuideNextCancelPage4_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage4();
            ShowPCMobileConnectionuidePage5();
            // Reaching page 5 stores 5, which the constructor maps back to page 1.
            nPCMobileConnectionGuidePagenumber = 5;
        }

        private void MobileUserGuideBtnPrevCancelPage5_Click(object sender, RoutedEventArgs e)
        {
            CollapsePCMobileConnectionGuidePage5();
            ShowPCMobileConnectionuidePage4();
            nPCMobileConnectionGuidePagenumber = 4;
        }

        /// <summary>
        /// Finishing does not update the stored number, which stays 5, so the next opening starts
        /// at page 1. The close steps are repeated inline here rather than through the shared close
        /// method.
        /// </summary>
        private void MobileUserGuideNextCancelPage5_Click(object sender, RoutedEventArgs e)
        {
            m_objMainWindow.CollapseShadowBackgroudVisibility();
            this.Close();
        }
    }
}
