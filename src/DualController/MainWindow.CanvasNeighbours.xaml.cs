/*
 * Works out which PC canvases in the configuration area touch each other and on which side, and
 * keeps the window in step with that layout. The two neighbour scans walk every ordered pair of
 * canvases that pass a filter (a checked box, or a state other than Red). For each touching pair,
 * CheckIntersection confirms contact and CheckDirectionOfConnection picks the side; the side goes
 * into the first item's lstPCPosition, and a key-to-neighbour entry is published in
 * AutoEdgeHandler.m_DictionaryOfPCConfig. UpdateConnectionLinesForPCInPCConfig repeats the side
 * pass over all canvases and turns each lstPCPosition into a background image through
 * GetPCBackGroundImageName. Other members dim a sub PC canvas, drop its side keys from the
 * connection manager, recentre the layout and adjust counters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Linq;
using System.Windows.Media;

using Dual_Controller.SubPCCanvasPosition;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Win32APIPorting;
using Dual_Controller.ConnecManager;

using DualDual_Controller.Common;
using System.IO;

namespace DualController
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the neighbour map from scratch, using only the main PC canvas and canvases
        /// whose second child CheckBox is checked. For each ordered pair (A, B) that intersects,
        /// the side of B as seen from A is appended to A's lstPCPosition. The key built from A's
        /// ucarrMacAddress and that side then maps to B's ucarrMacAddress.
        /// </summary>
        private void FindAndSaveNeighboursInPCConfigurationArea()
        {
            bool pbIsIntersecting = false;
            string strPCCoordinateCode = "";
            m_objConnectionManager.ClearDictionary();
            // Entries are gathered locally and published in one assignment at the end, so the
            // shared map is never seen half-built.
            Dictionary<string, string> dictogTemp = new Dictionary<string, string>();
            dictogTemp.Clear();

            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem1 in m_lstAllControls)
            {
                // The list is cleared before the checkbox filter, so an unchecked canvas ends the
                // scan with an empty lstPCPosition rather than keeping its old sides.
                stItem1.lstPCPosition.Clear();
                if (!stItem1.objSubPCCanvas.Equals(MainPCCanvas))
                {
                    // Each sub PC canvas must have a CheckBox as its second child, or the cast
                    // gives null and reading IsChecked throws; an indeterminate (null) IsChecked
                    // is not equal to false, so it counts as checked.
                    if (((stItem1.objSubPCCanvas as Canvas).Children[1] as CheckBox).IsChecked == false)
                        continue;
                }

                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem2 in m_lstAllControls)
                {
                    if (!stItem2.objSubPCCanvas.Equals(MainPCCanvas))
                    {
                        if (((stItem2.objSubPCCanvas as Canvas).Children[1] as CheckBox).IsChecked == false)
                            continue;
                    }

                    // Canvas equality here is by reference, which keeps a canvas from being paired
                    // with itself.
                    if (!stItem1.objSubPCCanvas.Equals(stItem2.objSubPCCanvas))
                    {
                        pbIsIntersecting = CheckIntersection(stItem1.objSubPCCanvas, stItem2.objSubPCCanvas);

                        if (pbIsIntersecting)
                        {
                            // Argument order matters: stItem2 is the control and stItem1 the
                            // reference, so eDir says where the neighbour sits as seen from
                            // stItem1, e.g. e_RIGHT when stItem2 is to its right.
                            DualControllerCommon.T_E_FRAME_DIRECTION eDir = CheckDirectionOfConnection(stItem2.objSubPCCanvas, stItem1.objSubPCCanvas);
                            strPCCoordinateCode = AutoEdgeHandler.GetKeyForGivenDirection(stItem1.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, eDir);
                            stItem1.lstPCPosition.Add(eDir);
                            // For one stItem1, a key repeats when two neighbours lie on the same
                            // side; only the first met in m_lstAllControls is kept.
                            if (!dictogTemp.ContainsKey(strPCCoordinateCode))
                            {
                                dictogTemp.Add(strPCCoordinateCode, stItem2.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            }

                        }
                    }

                }
            }
            // A new dictionary instance replaces the previous map wholesale; code still holding
            // the old instance keeps the old contents.
            AutoEdgeHandler.m_DictionaryOfPCConfig = new Dictionary<string, string>(dictogTemp);
        }
        /// <summary>
        /// Recomputes every canvas's lstPCPosition with no checkbox or state filter and without
        /// touching any dictionary, then repaints each canvas to match its sides.
        /// </summary>
        private void UpdateConnectionLinesForPCInPCConfig()
        {
            bool bIntersecting = false;
            List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> lstTemp = new List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST>();
            lstTemp.Clear();
            // The pass walks a ToList snapshot, but the lstPCPosition lists it clears and fills
            // are the same list objects the items in m_lstAllControls refer to.
            lstTemp = m_lstAllControls.ToList();

            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem1 in lstTemp)
            {
                stItem1.lstPCPosition.Clear();
                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem2 in lstTemp)
                {
                    if (!stItem1.objSubPCCanvas.Equals(stItem2.objSubPCCanvas))
                    {
                        bIntersecting = CheckIntersection(stItem1.objSubPCCanvas, stItem2.objSubPCCanvas);
                        if (bIntersecting)
                        {
                            DualControllerCommon.T_E_FRAME_DIRECTION eDir = CheckDirectionOfConnection(stItem2.objSubPCCanvas, stItem1.objSubPCCanvas);
                            string strCode = AutoEdgeHandler.GetKeyForGivenDirection(stItem1.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, eDir);
                            stItem1.lstPCPosition.Add(eDir);
                        }
                    }
                }
                // Runs after the inner loop for this item has finished, so the image reflects
                // every neighbour found for it in this pass.
                UpdateBackgroundImageForPCInPCConfigurationArea(stItem1);
            }
            
        }

        /// <summary>
        /// Same neighbour scan as FindAndSaveNeighboursInPCConfigurationArea, except a sub PC is
        /// left out when its entry in m_lstPCConfigurationSubPCData has bIsState equal to
        /// T_CONNECTION_STATUS_VALUE.Red, instead of by its CheckBox. The main PC canvas is never
        /// filtered.
        /// </summary>
        private void FindAndSaveNeighboursInPCConfigurationAreaOnSubPCToggleOff()
        {
            bool pbIsIntersecting = false;
            string strPCCoordinateCode = "";
            m_objConnectionManager.ClearDictionary();
            Dictionary<string, string> dictogTemp = new Dictionary<string, string>();
            dictogTemp.Clear();

            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem1 in m_lstAllControls)
            {
                stItem1.lstPCPosition.Clear();
                Console.WriteLine("stitem1 = " + (stItem1.objSubPCCanvas as Canvas).Name);
                SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION init = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                init.Clear();
                // The lookup matches strSubPCIPAddr against the item's ucarrMacAddress; the result
                // is only consulted for non-main canvases.
                init = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(stItem1.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress));
                if (!stItem1.objSubPCCanvas.Equals(MainPCCanvas))
                {
                    // Red, compared as an int, excludes the canvas; every other state keeps it in
                    // the scan.
                    if ((int)T_CONNECTION_STATUS_VALUE.Red == init.bIsState)
                        continue;
                }

                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem2 in m_lstAllControls)
                {
                    Console.WriteLine("stitem2 = " + (stItem2.objSubPCCanvas as Canvas).Name);
                    SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION init1 = new SubPCCanvasPositionInfo.T_S_SUBPCCANVASPOSITION();
                    init1.Clear();
                    init1 = m_lstPCConfigurationSubPCData.Find(x => x.strSubPCIPAddr.Equals(stItem2.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress));
                    if (!stItem2.objSubPCCanvas.Equals(MainPCCanvas))
                    {
                        if ((int)T_CONNECTION_STATUS_VALUE.Red == init1.bIsState)
                            continue;
                    }

                    if (!stItem1.objSubPCCanvas.Equals(stItem2.objSubPCCanvas))
                    {
                        pbIsIntersecting = CheckIntersection(stItem1.objSubPCCanvas, stItem2.objSubPCCanvas);

                        if (pbIsIntersecting)
                        {
                            DualControllerCommon.T_E_FRAME_DIRECTION eDir = CheckDirectionOfConnection(stItem2.objSubPCCanvas, stItem1.objSubPCCanvas);
                            strPCCoordinateCode = AutoEdgeHandler.GetKeyForGivenDirection(stItem1.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, eDir);
                            stItem1.lstPCPosition.Add(eDir);
                            if (!dictogTemp.ContainsKey(strPCCoordinateCode))
                            {
                                dictogTemp.Add(strPCCoordinateCode, stItem2.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress);
                            }

                        }
                    }
                }
            }
            AutoEdgeHandler.m_DictionaryOfPCConfig = new Dictionary<string, string>(dictogTemp);
        }

        /// <summary>
        /// Picks the image for one canvas from its current lstPCPosition and applies it as the
        /// canvas background; when no matching file exists, the previous background stays as it
        /// was.
        /// </summary>
        private void UpdateBackgroundImageForPCInPCConfigurationArea(DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST i_stPCItem)
        {
            bool bIsLocalPC = false;
            string pstrImage = "";
            // Reference comparison with MainPCCanvas chooses between the MAIN and SUB image
            // families.
            if (i_stPCItem.objSubPCCanvas.Equals(MainPCCanvas))
                bIsLocalPC = true;
            pstrImage = GetPCBackGroundImageName(i_stPCItem.lstPCPosition, bIsLocalPC);

            if (0 != pstrImage.CompareTo(""))
            {
                Canvas i_objPCCanvas = i_stPCItem.objSubPCCanvas as Canvas;
                ImageBrush pobjImageBrush = new ImageBrush();
                // The path is normally absolute, so either kind of URI is accepted.
                pobjImageBrush.ImageSource = new BitmapImage(new Uri(pstrImage, UriKind.RelativeOrAbsolute));
                i_objPCCanvas.Background = pobjImageBrush;
            }
        }
        /// <summary>
        /// Builds PC_EDGE_ plus MAIN or SUB, one suffix per side, then .png. It returns the full
        /// path under m_strAppPath\Images only if that file exists, else an empty string. For
        /// example, a sub PC whose only neighbour is on its left gives PC_EDGE_SUB_L.png, and an
        /// empty list gives PC_EDGE_MAIN.png or PC_EDGE_SUB.png.
        /// </summary>
        private string GetPCBackGroundImageName(List<DualControllerCommon.T_E_FRAME_DIRECTION> i_ePCPos, bool i_bIsMainPC)
        {
            // Sorting by the enum's underlying value makes the suffix order independent of
            // discovery order, so one set of sides always maps to one file name. The caller's list
            // is sorted in place. A side found twice, from two neighbours on the same side, adds
            // its suffix twice.
            i_ePCPos.Sort();
            string name = "PC_EDGE_";
            if (i_bIsMainPC)
            {
                name += "MAIN";
            }
            else
            {
                name += "SUB";
            }
            foreach (DualControllerCommon.T_E_FRAME_DIRECTION e in i_ePCPos)
            {
                switch (e)
                {
                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT:
                        name += "_R";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT:
                        name += "_L";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP:
                        name += "_T";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM:
                        name += "_B";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP:
                        name += "_RT";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM:
                        name += "_RB";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM:
                        name += "_LB";
                        break;

                    case DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP:
                        name += "_LT";
                        break;

                    // Any other enum value adds no suffix.
                    default:
                        break;
                }
            }
            name += ".png";
            string pstrComposedName = m_strAppPath + "\\Images\\" + name;
            string fileName = Path.GetFileName(pstrComposedName);
            // A missing file yields an empty string, which
            // UpdateBackgroundImageForPCInPCConfigurationArea takes as leaving the background
            // unchanged.
            fileName = File.Exists(pstrComposedName) ? pstrComposedName : "";
            return fileName;
        }

        /// <summary>
        /// Classifies where objControl sits relative to objReference from their Canvas.Left and
        /// Canvas.Top alone, using exact equality. The offset must be exactly 124 horizontally or
        /// 72 vertically (120 or 68 plus 4). Four exact-corner cases come first. Four side cases
        /// follow, which also need overlap on the other axis (a span of 120 across, 68 down).
        /// Canvas top grows downward, so a smaller top means above.
        /// </summary>
        private DualControllerCommon.T_E_FRAME_DIRECTION CheckDirectionOfConnection(object objControl, object objReference)
        {
            Canvas pobjcontrol = objControl as Canvas;
            Canvas pobjreference = objReference as Canvas;

            // e_LEFT is the fallback for any layout matching no test. That includes an unset Left
            // or Top, since Canvas.GetLeft and Canvas.GetTop then return NaN and every comparison
            // is false.
            DualControllerCommon.T_E_FRAME_DIRECTION dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;

            // Example: reference at (100, 100) and control at (224, 28); 224 == 100 + 124 and 100
            // == 28 + 72, so the result is e_RIGHT_TOP.
            if ((Canvas.GetTop(pobjreference) == Canvas.GetTop(pobjcontrol) + 68 + 4) && (Canvas.GetLeft(pobjreference) + 120 + 4) == Canvas.GetLeft(pobjcontrol))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP;
            else if ((Canvas.GetTop(pobjreference) + 68 + 4) == Canvas.GetTop(pobjcontrol) && (Canvas.GetLeft(pobjreference) + 120 + 4) == Canvas.GetLeft(pobjcontrol))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM;
            else if ((Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference) && Canvas.GetTop(pobjcontrol) == (Canvas.GetTop(pobjreference) + 68 + 4))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM;
            else if ((Canvas.GetTop(pobjcontrol) + 68 + 4) == Canvas.GetTop(pobjreference) && (Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP;
            else if (Canvas.GetLeft(pobjcontrol) == ((Canvas.GetLeft(pobjreference) + 120 + 4)) && (Canvas.GetTop(pobjcontrol) < (Canvas.GetTop(pobjreference) + 68)) && ((Canvas.GetTop(pobjcontrol) + 68) > Canvas.GetTop(pobjreference)))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT;
            else if ((Canvas.GetTop(pobjcontrol) == (Canvas.GetTop(pobjreference) + 68 + 4)) && (Canvas.GetLeft(pobjcontrol) < (Canvas.GetLeft(pobjreference) + 120)) && ((Canvas.GetLeft(pobjcontrol) + 120) > Canvas.GetLeft(pobjreference)))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM;
            else if ((Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference) && (Canvas.GetTop(pobjcontrol) < (Canvas.GetTop(pobjreference) + 68)) && ((Canvas.GetTop(pobjcontrol) + 68) > Canvas.GetTop(pobjreference)))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
            else if ((Canvas.GetTop(pobjcontrol) + 68 + 4) == Canvas.GetTop(pobjreference) && (Canvas.GetLeft(pobjcontrol) < (Canvas.GetLeft(pobjreference) + 120)) && ((Canvas.GetLeft(pobjcontrol) + 120) > Canvas.GetLeft(pobjreference)))
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP;

            // A control at (224, 120) misses the corner tests but matches e_RIGHT, since 224 ==
            // 100 + 124, 120 < 168 and 188 > 100; a 1-unit shift to (225, 120) matches nothing and
            // returns e_LEFT.
            return dir;
        }

        /// <summary>
        /// Applies the same eight tests, in the same order and with the same argument roles, as
        /// CheckDirectionOfConnection, and logs the matched case to the console; when no test
        /// matches it logs nothing and returns e_LEFT.
        /// </summary>
        private DualControllerCommon.T_E_FRAME_DIRECTION FindDirectionOfConnectionForSubPC(object objControl, object objReference)
        {
            Canvas pobjcontrol = objControl as Canvas;
            Canvas pobjreference = objReference as Canvas;

            DualControllerCommon.T_E_FRAME_DIRECTION dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;

            if ((Canvas.GetTop(pobjreference) == Canvas.GetTop(pobjcontrol) + 68 + 4) && (Canvas.GetLeft(pobjreference) + 120 + 4) == Canvas.GetLeft(pobjcontrol))
            {
                Console.WriteLine("Sub PC is at Right Top");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_TOP;
            }
            else if ((Canvas.GetTop(pobjreference) + 68 + 4) == Canvas.GetTop(pobjcontrol) && (Canvas.GetLeft(pobjreference) + 120 + 4) == Canvas.GetLeft(pobjcontrol))
            {

                Console.WriteLine("Sub PC is at Right Bottom");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT_BOTTOM;
            }
            else if ((Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference) && Canvas.GetTop(pobjcontrol) == (Canvas.GetTop(pobjreference) + 68 + 4))
            {
                Console.WriteLine("Sub PC is at Left Bottom");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_BOTTOM;
            }
            else if ((Canvas.GetTop(pobjcontrol) + 68 + 4) == Canvas.GetTop(pobjreference) && (Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference))
            {
                Console.WriteLine("Sub PC is at Left Top");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT_TOP;
            }
            else if (Canvas.GetLeft(pobjcontrol) == ((Canvas.GetLeft(pobjreference) + 120 + 4)) && (Canvas.GetTop(pobjcontrol) < (Canvas.GetTop(pobjreference) + 68)) && ((Canvas.GetTop(pobjcontrol) + 68) > Canvas.GetTop(pobjreference)))
            {
                Console.WriteLine("Sub PC is at Right");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT;
            }
            else if ((Canvas.GetTop(pobjcontrol) == (Canvas.GetTop(pobjreference) + 68 + 4)) && (Canvas.GetLeft(pobjcontrol) < (Canvas.GetLeft(pobjreference) + 120)) && ((Canvas.GetLeft(pobjcontrol) + 120) > Canvas.GetLeft(pobjreference)))
            {
                Console.WriteLine("Sub PC is at Bottom");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM;
            }
            else if ((Canvas.GetLeft(pobjcontrol) + 120 + 4) == Canvas.GetLeft(pobjreference) && (Canvas.GetTop(pobjcontrol) < (Canvas.GetTop(pobjreference) + 68)) && ((Canvas.GetTop(pobjcontrol) + 68) > Canvas.GetTop(pobjreference)))
            {
                Console.WriteLine("Sub PC is at Left");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT;
            }
            else if ((Canvas.GetTop(pobjcontrol) + 68 + 4) == Canvas.GetTop(pobjreference) && (Canvas.GetLeft(pobjcontrol) < (Canvas.GetLeft(pobjreference) + 120)) && ((Canvas.GetLeft(pobjcontrol) + 120) > Canvas.GetLeft(pobjreference)))
            {
                Console.WriteLine("Sub PC is at Top");
                dir = DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP;
            }

            return dir;
        }

        /// <summary>
        /// Finds a sub PC canvas in m_lstSubPCControls by its ucarrMacAddress and dims or restores
        /// it through OpacityMask. A gray brush at Opacity 0.2 shows the canvas at about 20%
        /// opacity, and 1.0 shows it fully. The mask is replaced on every call, so repeated calls
        /// do not compound.
        /// </summary>
        public void UpdateDimmedImageForSubPCBackground(string i_strIPAddressOfSubPCToBeDimmed, bool bDimmed = true)
        {
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST objTempRequestAck;
            objTempRequestAck = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            objTempRequestAck.Clear();

            objTempRequestAck = m_lstSubPCControls.Find(x => x.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress.Equals(i_strIPAddressOfSubPCToBeDimmed));

            // The as cast yields null when objSubPCCanvas is not a Canvas, and the null check then
            // makes the call do nothing.
            Canvas poasTempCanvas = objTempRequestAck.objSubPCCanvas as Canvas;
            if (poasTempCanvas != null)
            {
                if (bDimmed)
                {
                    poasTempCanvas.OpacityMask = new SolidColorBrush(Colors.Gray) { Opacity = 0.2 };
                }
                else
                {
                    poasTempCanvas.OpacityMask = new SolidColorBrush(Colors.Gray) { Opacity = 1.0 };
                }
            }
        }

        /// <summary>
        /// Removes from the connection manager every key built from the given PC's ucarrMacAddress
        /// and the sides in its lstPCPosition. It relies on lstPCPosition still holding the sides
        /// from the last neighbour scan. Keys of other PCs that name this PC as their neighbour are
        /// left untouched.
        /// </summary>
        public void RemoveSubPCEntryFromDirectionDictionary(string i_strIPToRemove)
        {
            string strtPCCoordinateCode = "";
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST objTempRequestAck;
            objTempRequestAck = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            objTempRequestAck.Clear();

            objTempRequestAck = m_lstAllControls.Find(x => x.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress.Equals(i_strIPToRemove));
            // A null address is taken to mean no item matched, and nothing is removed.
            if (objTempRequestAck.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress != null)
            {
                foreach (DualControllerCommon.T_E_FRAME_DIRECTION dir in objTempRequestAck.lstPCPosition)
                {
                    strtPCCoordinateCode = AutoEdgeHandler.GetKeyForGivenDirection(objTempRequestAck.stSubPCInfoForList.stDeviceConfiguration.ucarrMacAddress, dir);
                    m_objConnectionManager.RemoveKeyFromDictionary(strtPCCoordinateCode);
                }
          }
        }

        /// <summary>
        /// Reposition all the controls in the canvas, such that the sub Pc canvas is centered with main pc canvas
        /// </summary>
        public void RepositionCanvasToCentre()
        {
            List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> lstTemp = new List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST>();
            lstTemp.Clear();
            lstTemp = m_lstAllControls.ToList();

            // With two or more canvases, the layout's bounding box is centred inside MainCanvas
            // while every canvas keeps its offset from the others; with one canvas or none,
            // MainPCCanvas is placed at fixed coordinates instead.
            if (m_lstAllControls.Count > 1)
            {
                Win32API.DRECT stAggregateControlsPosition;
                // Left and Top start at Double.MaxValue so the first canvas always replaces them;
                // Right and Bottom start at 0 and grow to the largest right and bottom edges.
                stAggregateControlsPosition.Left = Double.MaxValue;
                stAggregateControlsPosition.Top = Double.MaxValue;
                stAggregateControlsPosition.Right = 0;
                stAggregateControlsPosition.Bottom = 0;

                //Determine the bounding rectangle of the set of controls on the canvas
                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem in lstTemp)
                {
                    Canvas tempPCCanvas = stItem.objSubPCCanvas as Canvas;
                    double dLeft = Canvas.GetLeft(tempPCCanvas);
                    double dTop = Canvas.GetTop(tempPCCanvas);
                    // The box uses the set Width and Height, not ActualWidth and ActualHeight.
                    double dWidth = tempPCCanvas.Width;
                    double dHeight = tempPCCanvas.Height;

                    // for each control (subpccanvas): left, top, width and height are found out
                    // for (1) the new control under consideration: left, top, width and height are retreived (calculated above)
                    // if properties of any of the control is less than the aggregate controls bounding rectangle dimensions, assign the value of the current control to the aggregate dimensions
                    if (dLeft < stAggregateControlsPosition.Left)
                        stAggregateControlsPosition.Left = Canvas.GetLeft(tempPCCanvas);
                    if (dTop < stAggregateControlsPosition.Top)
                        stAggregateControlsPosition.Top = Canvas.GetTop(tempPCCanvas);
                    if ((dLeft + dWidth) > stAggregateControlsPosition.Right)
                        stAggregateControlsPosition.Right = (dLeft + dWidth);
                    if ((dTop + dHeight) > stAggregateControlsPosition.Bottom)
                        stAggregateControlsPosition.Bottom = (dTop + dHeight);
                }

                //Get the maximum width and height found out by the above loop
                stAggregateControlsPosition.Right = stAggregateControlsPosition.Right - stAggregateControlsPosition.Left;
                // From here Right and Bottom hold the box's width and height, not its edges; for
                // example, edges 50, 40, 300 and 200 give a width of 250 and a height of 160.
                stAggregateControlsPosition.Bottom = stAggregateControlsPosition.Bottom - stAggregateControlsPosition.Top;

                //Calculate the top left coordinate of the rectangle
                Win32API.DRECT stHostCanvasLocation;
                // Centres the box: with MainCanvas at 800 by 600 and the box above, the new
                // top-left is (400 - 125, 300 - 80) = (275, 220).
                stHostCanvasLocation.Left = ((MainCanvas.ActualWidth / 2) - (stAggregateControlsPosition.Right / 2));
                stHostCanvasLocation.Top = ((MainCanvas.ActualHeight / 2) - (stAggregateControlsPosition.Bottom / 2));

                //Re-position all the canvas controls in according to the new top-left coordinates of the rectangle
                foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST stItem in lstTemp)
                {
                    Canvas tempPCCanvas = stItem.objSubPCCanvas as Canvas;
                    Win32API.DRECT stSubPCCanvasLocation;

                    stSubPCCanvasLocation.Left = Canvas.GetLeft(tempPCCanvas);
                    stSubPCCanvasLocation.Top = Canvas.GetTop(tempPCCanvas);
                    stSubPCCanvasLocation.Right = tempPCCanvas.ActualWidth;
                    stSubPCCanvasLocation.Bottom = tempPCCanvas.ActualHeight;

                    // Each canvas keeps its offset from the box's old top-left; in the example, a
                    // canvas at (174, 112) has offset (124, 72) and moves to (399, 292).
                    double dXOffset = stSubPCCanvasLocation.Left - stAggregateControlsPosition.Left;
                    double dYOffset = stSubPCCanvasLocation.Top - stAggregateControlsPosition.Top;

                    double dXUpdated = dXOffset + stHostCanvasLocation.Left;
                    double dYUpdated = dYOffset + stHostCanvasLocation.Top;

                    Canvas.SetLeft(tempPCCanvas, dXUpdated);
                    Canvas.SetTop(tempPCCanvas, dYUpdated);
                }
            }
            else
            {
                // Fixed position for the lone main PC canvas, used whenever m_lstAllControls holds
                // one item or none.
                Canvas.SetLeft(MainPCCanvas, 247.5);
                Canvas.SetTop(MainPCCanvas, 136.0);
            }
        }

        #region Ancillary Functions

        /// <summary>
        /// Decrements the Current Connected Sub PC Count
        /// </summary>
        private void DecrementCurrentConnectedSubPCCount()
        {
            // No lower bound is applied, so each decrement must be paired with an earlier
            // IncrementCurrentConnectedSubPCCount to keep the count from going below zero.
            m_nCurrentConnectedSubPC -= 1;
        }

        /// <summary>
        /// Resets Current Connected Sub PC Count
        /// </summary>
        private void ResetCurrentConnectedSubPCCount()
        {
            m_nCurrentConnectedSubPC = 0;
        }

        /// <summary>
        /// Increments Current Connected Sub PC Count
        /// </summary>
        private void IncrementCurrentConnectedSubPCCount()
        {
            m_nCurrentConnectedSubPC += 1;
        }

        /// <summary>
        /// Reset MouseDownEvent Number In Pc Config Link On Failure
        /// </summary>
        private void ResetMouseDownEventNumber()
        {
            m_nMouseDownEventNumber = 0;
        }

        #endregion
    }
}
