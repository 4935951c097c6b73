using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Dual_Controller.ConnecManager;
using Dual_Controller_2._0.PopUpWindow;
using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.SubPCListInfo;
using Dual_Controller.DCStackAPI;

using DualDual_Controller.Common;
using Dual_Controller;
using DualController.TrayContextMenu;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Loop counter
        /// </summary>
        private static int m_loop = 0;

        ///// <summary>
        ///// MainWindow handle
        ///// </summary>
        public static IntPtr m_Handle = IntPtr.Zero;

        ///// <summary>
        ///// Stores the previous height of main window.
        ///// </summary>
        public static int m_nPrevWndHeight = 0;

        ///// <summary>
        ///// Stores the previous width of main window.
        ///// </summary>
        public static int m_nPrevWndWidth = 0;

        /////<summary>
        ///// Store status of special key pressed , special key press status will be true when special key is pressed.
        /////</summary>
        private static bool g_bSpecialKeyPressStatus = false;

        /////<summary>
        ///// Store file transfer status , file transfer status will be enabled when file transfer is initiated.
        ///// file transfer status will be disabled once file transfer is completed.
        /////</summary>
        private static bool g_bFileTransferStatus = false;

        ///////
        ///// Store file transfer mode , if transfer is initiated from mainpc to subpc mode will be eMainPCToSubPCMode
        ///// otherwise it will be getting eSubPCToMainPCMode. if no file transfer is happening , then mode will be 0.
        /////
        private static DualControllerCommon.T_E_FILE_TRANSFER_PROGRESS_MODE g_eFileTransferMode = DualControllerCommon.T_E_FILE_TRANSFER_PROGRESS_MODE.eNoneMode;

        /////<summary>
        /////Store mouse position source. if it true , mouse position is get from mobile device otherwise it will be subpc.
        /////</summary>
        private static bool m_bIsMouseTransferedToMobileDevice = false;

        ///// <summary>
        ///// Store information about current priority, it will be 0 initialy
        ///// 
        ///// if it is 0, user can switch to other mode
        /////  
        ///// if it is 10, mouse share is in progress in PCconntivity mode, so user cannot switch to other mode
        ///// 
        ///// if it is 20, file share is in progress in PCconntivity mode, so user cannot switch to other mode
        ///// 
        ///// if it is 30 uploading is in progress in mobile sharing mode, so user cannot switch to other mode
        /////  
        ///// if it is 40,disconnect/connect is in progress (it mostly comes in PCConnectivity mode),
        ///// so user cannot switch to other mode
        /////	 
        ///// if it is 50, SubPC configuration is in progress , so user cannot switch to other mode.
        ///// if it is 60, SubPC removal is in progress, so user cannot switch to other mode.
        ///// 
        ///// if it is 70, pc configuration is in progress , so user cannot switch to other mode.
        ///// 
        ///// if it is 80, configuration file creation is in progress, so user cannot switch to other mode
        ///// 
        ///// if it is 90, SubPC auto connection is in progress, so user cannot switch to other mode
        ///// 
        ///// if it is 100 going to background process , so user cannot switch to other mode.
        ///// 
        ///// if it is 110, mobile device info got , so user cannot switch to other mode.
        ///// 
        /////  if it is 120 , mode change timer started.so user cannot switch to other mode.
        ///// 
        ///// if it is 130, mouse share stopped.so user cannot switch to other mode.
        ///// 
        ///// if it is 140 , mode change callback received.so user cannot switch to other mode.
        ///// 
        ///// if it is 150, killed menu created, so user cannot switch to other mode.
        ///// 
        ///// if it is 160, mouse sharemode setted.so user cannot switch to other mode.
        /////
        ///// if it is 170, lower priority removed in IPAddress. so user cannot switch to other mode.
        ///// 
        ///// if it is 180, minimize mouse does not shared and it removed from IP Adress , so user cannot switch to other mode.
        ///// 
        ///// if it is 190, entering or leaving control is in progress.so user cannot switch to other mode.
        ///// 
        ///// if it is 200 Transfer interrupted.so user cannot switch to other mode.
        /////  
        ///// if it is 300, it is FT queue status.
        /////  
        ///// </summary>

        public static int currentPriority = 0;
        
        public static bool SwiftedFrom = true;

        /// <summary>
        /// Stores the object of ConnectionManager class
        /// </summary>
        private static ConnectionManager m_objConnectionManager = new ConnectionManager();

        /// <summary>
        /// Stores the top position of dropped rectangle area
        /// </summary>
        private static double dropped_top2 = 0;

        /// <summary>
        /// Stores the left position of dropped rectangle area
        /// </summary>
        private static double dropped_left2 = 0;

        /// <summary>
        /// Stores current menu option for  Super_Pointer.
        /// </summary>
        public static int m_nMenuOption = 0;

        /// <summary>
        /// Stores the authentication pin , which will hold the pin and will share to other app.
        /// </summary>
        public static int m_ManuallyEnteredAuthentiationPin = 0;

        /// <summary>
        /// Mode change notification flag , which will be set to true when mode change to mouse only mode from PC Mode automatically.
        /// </summary>
        public static bool m_bShouldModeChange = false;

        /// <summary>
        /// Handle for tray icon menu items.
        /// </summary>
        public static TrayMenuHandle m_MenuTrayMenuHadler = null;

        /// <summary>
        /// Flag to indicate whether the window is in full screen mode or not.
        /// </summary> 
        private static bool isfullscreen = false;

        /// <summary>
        /// Stores list of SubPC history list
        /// </summary>
        private static List<HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY> m_lstSubPCHistoryData = new List<HistoryDiscoveredSubPCInfo.T_S_PCMOBILE_HISTORY>();

        private static double m_ScaleFactor = 0.0;
        private static bool m_bIsPCEnteredIntoDPM = false;

        /// <summary>
        /// Stores Master PC connection request info. i.e when requested from subpc , if request is accepted then
        /// status data wll be 1 otherwise 2 will be stored.
        /// </summary>
        static DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK pStatus = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();

        /// <summary>
        /// Stores the current abruptly closed master pc info.(name , ip , mac address)
        /// </summary>
        private static DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK g_CurrentAbruptlyClosedMasterPCInfo = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK();

        /// <summary>
        ///  Stores Position of SubPC LAYOUT
        /// </summary>
        private static List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION> m_lstPCConfigurationSubPCData = new List<SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION>();

        /// <summary>
        /// Stores the IP address of the SubPC to be deleted  when choosed in popup window
        /// </summary>
        private static String strXBtnClickedSubPC = "";

        /// <summary>
        /// Stores the the SubPCs index to be deleted  when choosed in popup window
        /// </summary>
        private static int nIndexOfXBtnClickedSubPC = 0;

        //Stores Boolean value to check whether X button clicked from popup
        public static bool bIsClickedFromPopUpOfRecentListXBtn = false;

        /// <summary>
        /// Stores List of auto connection subpc IP info
        /// </summary>
        private static List<DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION> m_lstSubPCAutoConnList = new List<DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION>();

        /// <summary>
        /// IF TRUE PC SUB CONNECTION IS CONNECTED BY PUSHING BUTTON  ,  IF FALSE CONNECTION IS CONNECTED BY CLICK ON LISTBOX (io vray 오작동)
        /// </summary>
        private static bool m_IsConnectedFromSubPCCheckButton = false;

        /// <summary>
        /// If mouse down from list box event occured , mouse down event number will be increased by 1.
        /// </summary>
        private static int m_nMouseDownEventNumber = 0;

        /// <summary>
        /// Stores the list of overlapped rectangled in which the dragged rectangle was hovered
        /// </summary>
        /// 
        private static List<DualControllerCommon.SUB_PC_OVERLAPED_POSITION> Overlaped_Canvaslist = new List<DualControllerCommon.SUB_PC_OVERLAPED_POSITION>();

        /// <summary>
        /// Stores the instance of the dragged rectangle
        /// </summary>
        private static Canvas m_objCanvasToDrag = new Canvas();

        /// <summary>
        /// After uninitializations , this flag is to do background operations
        /// </summary>
        private static bool m_bHasDCUninitialized = false;

        /// <summary>
        /// Stores the PC Configuration page status 
        /// - whether it is to Draw PC Configuration or update PC Configuration
        /// </summary>
        /// 
        private static int m_nDrawPCConfiguration = 0;

        /// <summary>
        /// Tooltip shown over the SubPC canvas in the configuration grid
        /// </summary>
        private static ToolTip m_objSubPCCnvTP = new ToolTip();

        /// <summary>
        /// Removes the entry whose IP matches i_IPRemoved from the auto connection list. Nothing
        /// happens when the IP is not in the list.
        /// </summary>
        private void RemoveDisconnectedIPFromAutoStartList(string i_IPRemoved)
        {
            DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION objTempSubPC = new DualControllerCommon.T_S_DUALCONTROL_SUBPC_CONNECTION();
            // Clear() resets the placeholder, but the value Find returns replaces it straight
            // away.
            objTempSubPC.Clear();
            // When no entry has this IP, Find returns the element type's default value, so the
            // lookup leaves no match rather than throwing.
            objTempSubPC = m_lstSubPCAutoConnList.Find(x => x.strIPAddress.Equals(i_IPRemoved));
            // An entry with no IP address counts as not found, so nothing is removed.
            if (objTempSubPC.strIPAddress != null)
            {
                // IndexOf searches again using the list's equality rule, so only the first
                // matching entry is removed and any duplicate with the same IP stays.
                Int32 index = m_lstSubPCAutoConnList.IndexOf(objTempSubPC);
                if (index > -1)
                {
                    m_lstSubPCAutoConnList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Updates background of the Main PC
        /// and change background of connected pc lists in Main PC Page - for subpc not included in configuration
        /// ie, in Subpc ->Main PC path
        /// </summary>
        private void UpdateBackgroundImageForPCListBoxItems()
        {
            String strBackGroundImageFile = "";
            // Walks every row of the PC list. Header rows sit in the same list as the device rows,
            // so each row is checked before it is treated as a device.
            for (Int32 loop = 0; loop < PCListBox.Items.Count; loop++)
            {
                StackPanel objNonConfiguredPC = PCListBox.Items.GetItemAt(loop) as StackPanel;
                // Each row is a StackPanel whose first TextBlock holds either a section title or
                // device text, and whose second TextBlock holds the IP address.
                TextBlock objIPNumber = (objNonConfiguredPC.Children[0] as TextBlock);
                String strSubPCTempIP = objIPNumber.Text;

                // Skips the History, Discovered and NoDevice rows. They are section labels, not
                // devices, so they never get the connected background.
                if (strSubPCTempIP != Dual_Controller_2._0.Properties.Resources.History &&
                    strSubPCTempIP != Dual_Controller_2._0.Properties.Resources.Discovered &&
                    strSubPCTempIP != Dual_Controller_2._0.Properties.Resources.NoDevice)
                {
                    TextBlock objIPText = (objNonConfiguredPC.Children[1] as TextBlock);
                    String IPNumber = objIPText.Text;

                    SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION positionInfo = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                    positionInfo.Clear();
                    // Matches the row to the layout data by IP address. Rows for PCs that are not
                    // on the layout canvas keep their current background.
                    positionInfo = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(IPNumber));
                    if (positionInfo.strSubPCIPAddr != null)
                    {
                        // A bIsState of 1 marks the SubPC as connected. Only those rows get the
                        // connected bitmap, and other rows are left unchanged rather than reset.
                        if ((int)T_CONNECTION_STATUS_VALUE.Green == positionInfo.bIsState)
                        {
                            // The image path is built from the application folder, so the Images
                            // folder must be present next to the executable.
                            strBackGroundImageFile = m_strAppPath + "\\Images\\img_sublist_pc_s.bmp";
                            System.Windows.Media.ImageBrush objConDevice = new System.Windows.Media.ImageBrush();
                            objConDevice.ImageSource = new
                                        System.Windows.Media.Imaging.BitmapImage(new Uri(@strBackGroundImageFile, UriKind.RelativeOrAbsolute));
                            objNonConfiguredPC.Background = objConDevice;
                        }
                    }
                }
            }
        }

        #region Canvas

        /// <summary>
        /// Removes IP of SubPC from TCP Client array
        /// </summary>
        /// <param name="i_strIP">IPAddress of SubPC</param>
        private void RemoveIPFromTCPClientArray(String i_strIP, Int32 nConnStatus, Int32 nForced)
        {
            // Passes the connection status and forced flag straight through to the wrapper. This
            // method adds no checks of its own.
            DCAppManagerWrapper.RemoveSubPCIPFromTCPClientArray(i_strIP, nConnStatus, nForced);
        }

        /// <summary>
        /// Checks whether any area is overlapped or not
        /// </summary>
        /// <param name="i_TargetView">View of which area to be compared</param>
        /// <param name="i_RefView">View which to be compared with</param>
        /// <param name="i_eDirection">Direction to considered for moving the control</param>
        /// <param name="i_BaseCanvas">Base Canvas of the control</param>
        /// <returns>Returns the intersected area</returns>
        private Rect GetInterSectionFrame(Object i_TargetView, Object i_RefView, DualControllerCommon.T_E_FRAME_DIRECTION i_eDirection, Object i_BaseCanvas)
        {
            // Returns the part of the reference SubPC tile that overlaps the first free region
            // around the dragged tile, searched in a fixed order of directions.
            Canvas refView = i_RefView as Canvas;
            bool bIntersectFlag = false;
            Rect intersection_area = new Rect();
            intersection_area.X = 0.0;
            intersection_area.Y = 0.0;
            intersection_area.Height = 0.0;
            intersection_area.Width = 0.0;

            Rect targetRect = new Rect();
            targetRect = GenerateRectFromDroppedArea(i_eDirection, i_TargetView, i_BaseCanvas);
            // Every SubPC tile on the layout canvas is treated as a fixed 120 x 68 rectangle at
            // its Canvas.Left and Canvas.Top. These sizes must match the tiles drawn on the canvas
            // and the constants used in GenerateRectFromDroppedArea.
            Rect refRect = new Rect()
            {
                X = Canvas.GetLeft(refView),
                Y = Canvas.GetTop(refView),
                Width = 120.0,
                Height = 68.0
            };

            intersection_area = Rect.Intersect(targetRect, refRect);

            // Rect.Intersect returns Rect.Empty when the rectangles do not meet, and a shared edge
            // gives zero width or height. Requiring both sides to be above zero counts only a real
            // overlap.
            if (intersection_area.Width > 0 && intersection_area.Height > 0)
            {
                bIntersectFlag = true;
            }

            if (!bIntersectFlag)
            {
                // e_RIGHT_TOP is the last direction tried and ends the recursion. If nothing
                // overlaps there, the result of that final Intersect is returned and the caller
                // gets no positive area.
                if (DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP != i_eDirection)
                {
                    DualControllerCommon.T_E_FRAME_DIRECTION eDirection;
                    // The search order is RIGHT, BOTTOM, LEFT, TOP, RIGHT_BOTTOM, LEFT_BOTTOM,
                    // LEFT_TOP, RIGHT_TOP, so the straight sides are tried before the corners. Any
                    // other value restarts at RIGHT. The recursion goes at most eight levels deep.
                    // This table must stay identical to the one in GetDirection, or the two
                    // methods will disagree about which direction matched.
                    switch (i_eDirection)
                    {
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM;
                            break;
                        default:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT;
                            break;
                    }
                    intersection_area = GetInterSectionFrame(i_TargetView, i_RefView, eDirection, i_BaseCanvas);
                }
            }
            return intersection_area;
        }

        /// <summary>
        /// Generates rectangle based on the canvas in which it was dropped
        /// </summary>
        /// <param name="i_eDirection">Direction to considered for moving the control</param>
        /// <param name="i_targetView">View of the control which to be dropped and compared for intersection</param>
        /// <param name="i_BaseView">Base Canvas of the control</param>
        /// <returns>Returns Rectangle of the control</returns>
        private Rect GenerateRectFromDroppedArea(DualControllerCommon.T_E_FRAME_DIRECTION i_eDirection, Object i_targetView, Object i_BaseView)
        {
            // Builds the strip of the base canvas that lies in the given direction from the
            // dragged 120 x 68 tile. The tile's row or column width is used for straight sides,
            // and the whole corner area is used for diagonals.
            Rect droppedRect = new Rect();
            droppedRect.X = 0.0;
            droppedRect.Y = 0.0;
            droppedRect.Width = 0.0;
            droppedRect.Height = 0.0;
            // Canvas.GetLeft and Canvas.GetTop return NaN when the tile has no position set, and a
            // NaN then carries into every rectangle built below.
            double dragTargetLeft = Canvas.GetLeft(i_targetView as Canvas);
            double dragTargetTop = Canvas.GetTop(i_targetView as Canvas);
            // ActualWidth and ActualHeight are 0 until the base canvas has been laid out, so calls
            // made before layout produce distorted strips.
            double baseWidth = (i_BaseView as Canvas).ActualWidth;
            double baseHeigt = (i_BaseView as Canvas).ActualHeight;

            // Math.Abs keeps every width and height non-negative, because assigning a negative
            // size to a WPF Rect throws. For example, with the tile at left 100 and top 50 on a
            // 600-wide base, e_RIGHT gives X 220, Y 50, width 380 and height 68.
            switch (i_eDirection)
            {
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT:
                    {
                        droppedRect.X = Math.Abs(dragTargetLeft + 120.0);
                        droppedRect.Y = Math.Abs(dragTargetTop);
                        droppedRect.Width = Math.Abs(baseWidth - (dragTargetLeft + 120.0));
                        droppedRect.Height = 68.0;
                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM:
                    {
                        droppedRect.X = Math.Abs(dragTargetLeft + 120.0);
                        // The bottom-side regions run from Y 0 down to the tile's top edge. A
                        // region named bottom here is therefore the area above the tile in canvas
                        // coordinates, where Y grows downward.
                        droppedRect.Y = 0.0;
                        droppedRect.Width = Math.Abs(baseWidth - (dragTargetLeft + 120.0));
                        droppedRect.Height = Math.Abs(dragTargetTop);

                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM:
                    {
                        droppedRect.X = Math.Abs(dragTargetLeft);
                        droppedRect.Y = 0.0;
                        droppedRect.Width = 120.0;
                        droppedRect.Height = Math.Abs(dragTargetTop);
                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM:
                    {
                        droppedRect.X = 0.0;
                        droppedRect.Y = 0.0;
                        droppedRect.Width = Math.Abs(dragTargetLeft);
                        droppedRect.Height = Math.Abs(dragTargetTop);

                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT:
                    {
                        droppedRect.X = 0.0;
                        droppedRect.Y = Math.Abs(dragTargetTop);
                        droppedRect.Width = Math.Abs(dragTargetLeft);
                        droppedRect.Height = 68.0;
                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP:
                    {
                        droppedRect.X = 0.0;
                        // The top-side regions start below the tile, at top + 68, and reach the
                        // base height. For example, with top 50 on a 400-high base, Y is 118 and
                        // the height is 282.
                        droppedRect.Y = Math.Abs(dragTargetTop + 68.0);
                        droppedRect.Width = Math.Abs(dragTargetLeft);
                        droppedRect.Height = Math.Abs(baseHeigt - (dragTargetTop + 68.0));

                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP:
                    {
                        droppedRect.X = Math.Abs(dragTargetLeft);
                        droppedRect.Y = Math.Abs(dragTargetTop + 68.0);
                        droppedRect.Width = 120.0;
                        droppedRect.Height = Math.Abs(baseHeigt - (dragTargetTop + 68.0));
                    } break;
                case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP:
                    {
                        droppedRect.X = Math.Abs(dragTargetLeft + 120.0);
                        droppedRect.Y = Math.Abs(dragTargetTop + 68.0);
                        droppedRect.Width = Math.Abs(baseWidth - (dragTargetLeft + 120.0));
                        droppedRect.Height = Math.Abs(baseHeigt - (dragTargetTop + 68.0));

                    } break;
            }
            return droppedRect;
        }

        /// <summary>
        /// Checks for overlapping control with other control and changes it's direction if contacted
        /// </summary>
        /// <param name="i_TargetView">View which to be compared with</param>
        /// <param name="i_RefView">View of the control which to be dropped and compared for intersection</param>
        /// <param name="i_eDirection">Direction to considered for moving the control</param>
        /// <param name="i_BaseCanvas">Base Canvas of the control</param>
        /// <returns>Returns the position of the direction</returns>
        private DualControllerCommon.T_E_FRAME_DIRECTION GetDirection(Object i_TargetView, Object i_RefView, DualControllerCommon.T_E_FRAME_DIRECTION i_eDirection, Object i_BaseCanvas)
        {
            // Uses the same search as GetInterSectionFrame, but returns the first direction whose
            // region overlaps the reference tile instead of the overlap area. The result is
            // e_RIGHT_TOP both when that corner matches and when nothing matches, so callers
            // cannot tell those two cases apart from the return value.
            bool bIntersectFlag = false;
            Canvas refView = i_RefView as Canvas;

            Rect intersection_area = new Rect();
            intersection_area.X = 0.0;
            intersection_area.Y = 0.0;
            intersection_area.Height = 0.0;
            intersection_area.Width = 0.0;

            Rect targetRect = new Rect();
            targetRect = GenerateRectFromDroppedArea(i_eDirection, i_TargetView, i_BaseCanvas);
            Rect refRect = new Rect()
            {
                X = Canvas.GetLeft(refView),
                Y = Canvas.GetTop(refView),
                Width = 120.0,
                Height = 68.0
            };

            intersection_area = Rect.Intersect(targetRect, refRect);

            if (intersection_area.Width > 0 && intersection_area.Height > 0)
            {
                bIntersectFlag = true;
            }

            if (!bIntersectFlag)
            {
                if (DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP != i_eDirection)
                {
                    DualControllerCommon.T_E_FRAME_DIRECTION eDirection;
                    switch (i_eDirection)
                    {
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP;
                            break;
                        case DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM;
                            break;
                        default:
                            eDirection = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT;
                            break;
                    }
                    // The recursive result replaces the argument, so the direction that is finally
                    // returned is the one where the search stopped.
                    i_eDirection = GetDirection(i_TargetView, i_RefView, eDirection, i_BaseCanvas);
                }
            }
            return i_eDirection;
        }
        #endregion

        /// <summary>
        /// Removes the title bar background of the PC configuration.
        /// </summary>
        private void RemovePCConfigTitleBarBackground(object sender, EventArgs e)
        {
            // Stopping the timer first makes this handler run only once for each start of the
            // timer.
            m_PCConfigToggleButtonTimer.Stop();

            PCConfigTitleBarBackground.Visibility = Visibility.Collapsed;
        }


        #region Mouse Event Handlers

        /// <summary>
        /// Handles the mouse move event for showing the tooltip
        /// in configuration grid for Main PC
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        private void MainPCCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            // Placement Relative makes the offsets count from the top-left corner of the tooltip's
            // target. The offsets are set again on every move, so the tooltip follows the cursor.
            MainPCNameToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            // The 5 pixel shift keeps the tooltip from sitting under the pointer, where it could
            // catch the mouse and cause flicker.
            MainPCNameToolTip.HorizontalOffset = e.GetPosition(sender as IInputElement).X + 5;
            MainPCNameToolTip.VerticalOffset = e.GetPosition(sender as IInputElement).Y + 5;
        }

        /// <summary>
        /// Handles the mouse move event for showing the tooltip
        /// in configuration grid for Sub PC
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            // A single shared tooltip instance serves every SubPC tile, so its position always
            // reflects the tile that last received the mouse move.
            m_objSubPCCnvTP.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            m_objSubPCCnvTP.HorizontalOffset = e.GetPosition(sender as IInputElement).X + 5;
            m_objSubPCCnvTP.VerticalOffset = e.GetPosition(sender as IInputElement).Y + 5;
        }

        #endregion

        /// <summary>
        /// True -> if popup window is opened
        /// False -> if popup window isn't opened
        /// </summary>
        /// <returns>
        /// True -> if popup window is opened
        /// False -> if popup window isn't opened
        /// </returns>
        private bool IsAnyPopupWindowOpened()
        {
            // Checks every window the application owns, hidden ones included, and returns true on
            // the first PopUpWindow it finds.
            foreach (Window objWindow in Application.Current.Windows)
            {
                if (objWindow != null &&
                   objWindow is PopUpWindow)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables the tray menu items . (only should be done during app start up in first run)
        /// </summary>
        public void EnableTrayMenuItems()
        {
            // Passing 1 turns the mode selection menu on. This method does nothing else with the
            // tray menu, and m_MenuTrayMenuHadler must already be set before it is called.
            m_MenuTrayMenuHadler.EnableOrDisableModeSelectionMenu(1);
        }

    }
}
