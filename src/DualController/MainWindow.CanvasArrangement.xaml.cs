/*
 * Rearranges the PC canvases in the configuration area after a sub PC canvas is dropped.
 * AlignControlsOnMouseDrop first lets HasSubPCOverlapped swap the dropped canvas with the control
 * it overlaps most; otherwise HasSubPCNotOverlapped repeatedly snaps a sub PC beside its nearest
 * control until every sub PC counts as directly connected to the main PC or the loop limit is
 * reached. Nearness comes from CalculateDistance, the shortest distance between points of two
 * canvases, and placement comes from UpdateArrangementOfControls, which puts the moved canvas 4
 * units beside its neighbour. The methods share the window's fields: the sub PC, all-control and
 * connected lists, the overlap list filled by CheckIntersectionNew, the loop counter m_loop and
 * the stored position m_stPrevDroppedCanvasPosition. After these moves the drop handler recentres,
 * saves neighbours, sends details to the sub PCs and redraws connection lines.
 */
namespace DualController
{
    using DualDual_Controller.Common;
    using Dual_Controller_2._0.UIConstants;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Moves sub PCs one at a time until the connected list has as many entries as the sub PC
        /// list. The first move is for sender, and each later move is for the first sub PC still
        /// not connected.
        /// </summary>
        private void HasSubPCNotOverlapped(object sender)
        {
            // The loop gives up when m_loop reaches a multiple of m_rotation: with m_rotation 5 it
            // returns on the fifth pass, after at most four moves. The recursive
            // AlignControlsOnMouseDrop call below can run this method again, which sets m_loop
            // back to 0, so the counter is shared across nesting levels.
            m_loop = 0;
            while (m_lstDirectlyConnectedToMainPC.Count() != m_lstSubPCControls.Count())
            {
                m_loop++;
                if (m_loop % m_rotation == 0)
                {
                    return;
                }

                // search for nearest control to the sub-pc which is not yet connected to main-pc (except main-pc)
                DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST nearestcontrol = FindNearestControl(sender);

                // this connects the main pc and the sub pc
                if (nearestcontrol.objSubPCCanvas.Equals(MainPCCanvas))
                {
                    // FindNearestControl searches every control, so the main PC, connected sub PCs
                    // and unconnected ones are all candidates; when the winner is the main PC,
                    // sender is placed beside it with no connection check.
                    UpdateArrangementOfControls(nearestcontrol.objSubPCCanvas, sender);
                }
                else
                {
                    // The connected list is rebuilt before the test so that moves made on earlier
                    // passes count when deciding whether the nearest control already links to the
                    // main PC.
                    CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
                    bool isconnected = CheckNearestControlIsAlreadyConnectedToMainPC(nearestcontrol);

                    if (isconnected)
                    {
                        // Whether this placement made sender count as connected is settled by the
                        // recount at the end of the pass.
                        UpdateArrangementOfControls(nearestcontrol.objSubPCCanvas, sender);
                    }
                    else
                    {
                        // The nearest control is not linked to the main PC either, so
                        // AlignNotConnectedSubPC runs first. The whole drop handling is then
                        // re-entered for sender, including its overlap check, recentring and line
                        // updates.
                        AlignNotConnectedSubPC();
                        AlignControlsOnMouseDrop(sender);
                    }
                }

                // Recounting after the move is what lets the while condition end the loop once
                // every sub PC is in the connected list.
                CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
                // Except keeps the sub PC entries not found in the connected list, in the sub PC
                // list's order, with duplicates removed.
                List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> difflist = m_lstSubPCControls.Except(m_lstDirectlyConnectedToMainPC).ToList();

                if (difflist.Count != 0)
                {
                    // The next pass moves the first still-unconnected sub PC; if none is left,
                    // sender stays as it is.
                    sender = difflist[0].objSubPCCanvas;
                }
            }
        }

        /// <summary>
        /// Handles a dropped sub PC canvas. An overlap is resolved by swapping, otherwise the sub
        /// PCs are reconnected through HasSubPCNotOverlapped, and the layout follow-up calls at the
        /// end run after each branch.
        /// </summary>
        private void AlignControlsOnMouseDrop(object sender)
        {
            // Check if the dragged control is overlapped with other controls.
            if (HasSubPCOverlapped(sender)) 
            {
                // The swap or undo was already done inside HasSubPCOverlapped, so no reconnection
                // is attempted for this drop.
                npsLogger.Logger.Tracer_Log("Overlapping found. Swapping achieved... Returning !!!");
            } 
            else if (m_lstDirectlyConnectedToMainPC.Count() == m_lstSubPCControls.Count()) // all already connected with main pc
            {
                m_loop = 0;
                while (m_lstDirectlyConnectedToMainPC.Count() != m_lstSubPCControls.Count())
                {
                    m_loop++;
                    if (m_loop % m_rotation == 0)
                    {
                        break;
                    }

                    // search for nearest control to the sub-pc which is not yet connected to main-pc (except main-pc)
                    DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST nearestcontrol = FindNearestControl(sender);

                    // this connects the main pc and the sub pc
                    if (nearestcontrol.objSubPCCanvas.Equals(MainPCCanvas))
                    {
                        UpdateArrangementOfControls(nearestcontrol.objSubPCCanvas, sender);
                    }
                    else
                    {
                        CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
                        bool isconnected = CheckNearestControlIsAlreadyConnectedToMainPC(nearestcontrol);

                        if (isconnected)
                        {
                            // bring the sub PC near to nearest controls
                            UpdateArrangementOfControls(nearestcontrol.objSubPCCanvas, sender);
                        }
                        else
                        {
                            AlignNotConnectedSubPC(); // line triangulation problem solving
                            AlignControlsOnMouseDrop(sender);
                        }
                    }

                    CheckConnectionWithMainPC(ref m_lstDirectlyConnectedToMainPC);
                    List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> difflist = m_lstSubPCControls.Except(m_lstDirectlyConnectedToMainPC).ToList();

                    if (difflist.Count != 0)
                    {
                        sender = difflist[0].objSubPCCanvas;
                    }
                }
            }
            else
            {
                // Some sub PCs are not yet connected, so the reconnection loop starts from the
                // dropped canvas.
                HasSubPCNotOverlapped(sender);
            }   // END else

            // These four calls follow every branch, the swap included, so recentring, neighbour
            // saving, sending to the sub PCs and line redrawing all work on the positions the
            // branch above left.
            RepositionCanvasToCentre();
            FindAndSaveNeighboursInPCConfigurationArea();
            SendSubPCDetailstoSubPC();
            UpdateConnectionLinesForPCInPCConfig();
        }

        // Swaps the dropped sub pc with the control it overlaps most; a drop onto the main pc is undone.
        private bool HasSubPCOverlapped(object objDroppedCanvas)
        {
            // CheckIntersectionNew appends to this shared list, so it must be emptied first;
            // otherwise overlaps from an earlier drop would take part in the choice below.
            Overlaped_Canvaslist.Clear();

            // A copy of the sub PC list gets a placeholder record that holds only the main PC
            // canvas, so a drop onto the main PC is detected without altering m_lstSubPCControls.
            List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> lstControlsToCheck = m_lstSubPCControls.ToList();
            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST mainpccontrol = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            mainpccontrol.Clear();
            mainpccontrol.objSubPCCanvas = MainPCCanvas;
            lstControlsToCheck.Add(mainpccontrol);

            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST control in lstControlsToCheck)
            {
                // The dropped canvas is itself in the list and would overlap with itself, so it is
                // skipped.
                if (!control.objSubPCCanvas.Equals(objDroppedCanvas))
                {
                    CheckIntersectionNew(objDroppedCanvas, control.objSubPCCanvas);
                }
            }

            // With no overlap the caller goes on to reconnect the sub PCs instead.
            if (Overlaped_Canvaslist.Count() == 0)
            {
                return false;
            }

            // the control with the largest overlapped area is swapped with the dropped sub pc
            DualControllerCommon.SUB_PC_OVERLAPED_POSITION mostoverlaped;
            if (Overlaped_Canvaslist.Count() == 1)
            {
                mostoverlaped = Overlaped_Canvaslist[0];
            }
            else
            {
                // OrderBy is stable, so among equal largest areas the entry added last wins: areas
                // 100, 300, 300 pick the third entry.
                mostoverlaped = Overlaped_Canvaslist.OrderBy(x => x.overlaped_area).Last();
            }

            if (mostoverlaped.overlaped_canvas.Equals(MainPCCanvas))
            {
                // Returning true here also makes the caller skip reconnection for this drop.
                UpdateSubPCToPreviousPosition(objDroppedCanvas);
                return true;
            }

            Canvas overlapedcanvas = mostoverlaped.overlaped_canvas as Canvas;
            Canvas droppedcanvas = objDroppedCanvas as Canvas;
            // The overlapped canvas's position is read into dropped_top2 and dropped_left2 before
            // that canvas moves. It then takes the dropped canvas's stored position, and the
            // dropped canvas takes its place, so the two trade spots.
            dropped_top2 = Canvas.GetTop(overlapedcanvas);
            dropped_left2 = Canvas.GetLeft(overlapedcanvas);
            Canvas.SetLeft(overlapedcanvas, m_stPrevDroppedCanvasPosition.nX);
            Canvas.SetTop(overlapedcanvas, m_stPrevDroppedCanvasPosition.nY);
            Canvas.SetLeft(droppedcanvas, dropped_left2);
            Canvas.SetTop(droppedcanvas, dropped_top2);
            return true;
        }

        /// <summary>
        /// Tests overlap only, with no side effect. Each box starts 4 units left of and above the
        /// canvas corner and is 128 by 76, so two canvases with the same top and lefts 100 apart
        /// overlap, while lefts 130 apart do not.
        /// </summary>
        private bool CheckIntersection(object sender1, object sender2) // Identify Overlapping/Collision
        {
            Canvas canvas1 = sender1 as Canvas;
            Canvas canvas2 = sender2 as Canvas;
            Rect recCanvas1 = new Rect()
            {
                X = Canvas.GetLeft(canvas1) - 4,
                Y = Canvas.GetTop(canvas1) - 4,
                Width = 128,
                Height = 76
            };

            Rect recCanvas2 = new Rect()
            {
                X = Canvas.GetLeft(canvas2) - 4,
                Y = Canvas.GetTop(canvas2) - 4,
                Width = 128,
                Height = 76
            };
            return recCanvas1.IntersectsWith(recCanvas2);
        }

        /// <summary>
        /// Works like CheckIntersection, but uses 120 by 68 boxes grown by error_tolerance on every
        /// side, and each hit is recorded in Overlaped_Canvaslist with its area and canvas2.
        /// Canvas1 at (0,0) and canvas2 at (100,50) give 122 by 70 boxes at (-1,-1) and (99,49)
        /// that overlap 22 by 20, area 440. Lefts 0 and 124, a 4-unit gap, give a right edge of 121
        /// against a left edge of 123, so no overlap is recorded.
        /// </summary>
        private bool CheckIntersectionNew(object sender1, object sender2) // Identify Overlapping/Collision
        {
            Canvas canvas1 = sender1 as Canvas;
            Canvas canvas2 = sender2 as Canvas;
            double overlaped_area = 0;
            int error_tolerance = 1;
            Rect recCanvas1 = new Rect()
            {// div-main 120 68
                X = Canvas.GetLeft(canvas1) - error_tolerance,
                Y = Canvas.GetTop(canvas1) - error_tolerance,
                Width = 120 + (2 * error_tolerance),
                Height = 68 + (2 * error_tolerance)
            };

            Rect recCanvas2 = new Rect()
            {
                X = Canvas.GetLeft(canvas2) - error_tolerance,
                Y = Canvas.GetTop(canvas2) - error_tolerance,
                Width = 120 + (2 * error_tolerance),
                Height = 68 + (2 * error_tolerance)
            };
            bool res = recCanvas1.IntersectsWith(recCanvas2);
            if (res)
            {
                // Rect.Intersect gives the shared rectangle; its width times its height is the
                // area later used to pick the most overlapped control.
                var intersect = Rect.Intersect(recCanvas1, recCanvas2);
                overlaped_area = intersect.Width * intersect.Height;
                DualControllerCommon.SUB_PC_OVERLAPED_POSITION objoverlaped = new DualControllerCommon.SUB_PC_OVERLAPED_POSITION();
                objoverlaped.Clear();
                objoverlaped.overlaped_area = overlaped_area;
                objoverlaped.overlaped_canvas = canvas2;
                Overlaped_Canvaslist.Add(objoverlaped);
            }
            return res;
        }

        /// <summary>
        /// Puts the canvas back at m_stPrevDroppedCanvasPosition, the same stored position the swap
        /// in HasSubPCOverlapped gives to the overlapped canvas.
        /// </summary>
        private void UpdateSubPCToPreviousPosition(object iDroppedObj)
        {
            Canvas ocDroppedCanvas = iDroppedObj as Canvas;
            Canvas.SetLeft(ocDroppedCanvas, m_stPrevDroppedCanvasPosition.nX);
            Canvas.SetTop(ocDroppedCanvas, m_stPrevDroppedCanvasPosition.nY);
        }

        // search for nearest control to the source-control.
        private DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST FindNearestControl(object target)
        {
            // Starting at double.MaxValue lets the first other control with a finite distance
            // become the candidate. If target is the only control, the record emptied by Clear is
            // returned.
            double distance = double.MaxValue;

            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST nearcontrol = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            nearcontrol.Clear();

            // Every control in m_lstAllControls is a candidate, connected to the main PC or not;
            // only target itself is skipped.
            for (int i = 0; i < m_lstAllControls.Count(); i++)
            {
                if (!target.Equals(m_lstAllControls[i].objSubPCCanvas))
                {
                    double tempdistance = 0.0;
                    tempdistance = CalculateDistance(target, m_lstAllControls[i].objSubPCCanvas);
                    if (tempdistance < distance)
                    {
                        distance = tempdistance;
                        nearcontrol = m_lstAllControls[i];
                    }
                    else if (tempdistance == distance)
                    {
                        // On equal distance the tie goes to the control whose intersection frame
                        // with target, from GetInterSectionFrame, has the larger area; on equal
                        // area the earlier control is kept.
                        Rect prev = GetInterSectionFrame(target, nearcontrol.objSubPCCanvas, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                        Rect next = GetInterSectionFrame(target, m_lstAllControls[i].objSubPCCanvas, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);

                        if ((prev.Width * prev.Height) < (next.Width * next.Height))
                        {
                            nearcontrol = m_lstAllControls[i];
                        }
                    }
                }
            }
            return nearcontrol;
        }

        /// <summary>
        /// Does the same search as the overload above, taking the target as a record, but a control
        /// in lstNConnList can never be chosen, either as closer or in a tie.
        /// </summary>
        private DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST FindNearestControl(DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST target, List<DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST> lstNConnList)
        {
            double distance = double.MaxValue;

            DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST nearcontrol = new DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST();
            nearcontrol.Clear();

            foreach (DualControllerCommon.T_S_MASTER_PC_CONNECTION_REQUEST_ACK_FORLIST control in m_lstAllControls)
            {
                if (!target.objSubPCCanvas.Equals(control.objSubPCCanvas))
                {
                    double tempdistance = 0.0;
                    tempdistance = CalculateDistance(target.objSubPCCanvas, control.objSubPCCanvas);
                    // An excluded control leaves distance unchanged, so a later control at that
                    // same distance is compared against the current best as usual.
                    if (tempdistance < distance && !lstNConnList.Contains(control))
                    {
                        distance = tempdistance;
                        nearcontrol = control;
                    }
                    else if (tempdistance == distance && !lstNConnList.Contains(control))
                    {
                        Rect prev = GetInterSectionFrame(target.objSubPCCanvas, nearcontrol.objSubPCCanvas, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                        Rect next = GetInterSectionFrame(target.objSubPCCanvas, control.objSubPCCanvas, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);

                        if ((prev.Width * prev.Height) < (next.Width * next.Height))
                        {
                            nearcontrol = control;
                        }
                    }
                }
            }
            return nearcontrol;
        }

        /// <summary>
        /// Returns the shortest straight-line distance from any corner of targetcontrol to any
        /// corner of referencecontrol, or to two extra points taken from their intersection frame.
        /// For example, a target spanning (0,0) to (120,68) and a reference with its top-left
        /// corner at (130,0) give 10, from (120,0) to (130,0), unless a frame point is closer.
        /// </summary>
        private double CalculateDistance(object targetcontrol, object referencecontrol)
        {
            double mindistance = double.MaxValue;

            UIStatusManager.ControlCoordinates tr_coord = new UIStatusManager.ControlCoordinates();
            // CalculatePoints fills tr_coord through ref, so it holds this canvas's corners after
            // the call.
            CalculatePoints(targetcontrol, ref tr_coord);

            List<System.Windows.Point> targetpoints = new List<System.Windows.Point>();
            targetpoints.Add(tr_coord.XY);
            targetpoints.Add(tr_coord.X1Y);
            targetpoints.Add(tr_coord.XY1);
            targetpoints.Add(tr_coord.X1Y1);

            UIStatusManager.ControlCoordinates ref_coord = new UIStatusManager.ControlCoordinates();
            CalculatePoints(referencecontrol, ref ref_coord);

            List<System.Windows.Point> refpoints = new List<System.Windows.Point>();
            refpoints.Add(ref_coord.XY);
            refpoints.Add(ref_coord.X1Y);
            refpoints.Add(ref_coord.XY1);
            refpoints.Add(ref_coord.X1Y1);

            // For e_RIGHT the frame's left edge ends are added, for e_BOTTOM its bottom edge ends,
            // for e_LEFT its right edge ends and for e_TOP its top edge ends. Any other direction
            // adds no points, leaving only the corners.
            DualControllerCommon.T_E_FRAME_DIRECTION direction = GetDirection(targetcontrol, referencecontrol, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
            if (direction == DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT)
            {
                Rect intersectionframe = GetInterSectionFrame(targetcontrol, referencecontrol, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                System.Windows.Point oppcorner_1 = new System.Windows.Point();
                oppcorner_1.X = intersectionframe.Left;
                oppcorner_1.Y = intersectionframe.Top;
                System.Windows.Point oppcorner_2 = new System.Windows.Point();
                oppcorner_2.X = intersectionframe.Left;
                oppcorner_2.Y = intersectionframe.Top + intersectionframe.Height;
                refpoints.Add(oppcorner_1);
                refpoints.Add(oppcorner_2);

            }
            else if (direction == DualControllerCommon.T_E_FRAME_DIRECTION.e_BOTTOM)
            {
                Rect intersectionframe = GetInterSectionFrame(targetcontrol, referencecontrol, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                System.Windows.Point oppcorner_1 = new System.Windows.Point();
                oppcorner_1.X = intersectionframe.Left + intersectionframe.Width;
                oppcorner_1.Y = intersectionframe.Top + intersectionframe.Height;
                System.Windows.Point oppcorner_2 = new System.Windows.Point();
                oppcorner_2.X = intersectionframe.Left;
                oppcorner_2.Y = intersectionframe.Top + intersectionframe.Height;
                refpoints.Add(oppcorner_1);
                refpoints.Add(oppcorner_2);
            }
            else if (direction == DualControllerCommon.T_E_FRAME_DIRECTION.e_LEFT)
            {
                Rect intersectionframe = GetInterSectionFrame(targetcontrol, referencecontrol, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                System.Windows.Point oppcorner_1 = new System.Windows.Point();
                oppcorner_1.X = intersectionframe.Left + intersectionframe.Width;
                oppcorner_1.Y = intersectionframe.Top;
                System.Windows.Point oppcorner_2 = new System.Windows.Point();
                oppcorner_2.X = intersectionframe.Left + intersectionframe.Width;
                oppcorner_2.Y = intersectionframe.Top + intersectionframe.Height;
                refpoints.Add(oppcorner_1);
                refpoints.Add(oppcorner_2);
            }
            else if (direction == DualControllerCommon.T_E_FRAME_DIRECTION.e_TOP)
            {
                Rect intersectionframe = GetInterSectionFrame(targetcontrol, referencecontrol, DualControllerCommon.T_E_FRAME_DIRECTION.e_RIGHT, MainCanvas);
                System.Windows.Point oppcorner_1 = new System.Windows.Point();
                oppcorner_1.X = intersectionframe.Left;
                oppcorner_1.Y = intersectionframe.Top;
                System.Windows.Point oppcorner_2 = new System.Windows.Point();
                oppcorner_2.X = intersectionframe.Left + intersectionframe.Width;
                oppcorner_2.Y = intersectionframe.Top;
                refpoints.Add(oppcorner_1);
                refpoints.Add(oppcorner_2);
            }

            // All pairs of the 4 target points and up to 6 reference points are compared and only
            // the minimum is kept, so the result is the closest approach rather than a
            // centre-to-centre distance.
            for (int i = 0; i < targetpoints.Count(); i++)
            {
                for (int j = 0; j < refpoints.Count(); j++)
                {
                    double tempdistance = double.MaxValue;
                    System.Windows.Point prev = targetpoints[i];
                    tempdistance = Math.Sqrt(Math.Pow(prev.X - refpoints[j].X, 2) + Math.Pow(targetpoints[i].Y - refpoints[j].Y, 2));
                    if (tempdistance < mindistance)
                    {
                        mindistance = tempdistance;
                    }
                }
            }
            return mindistance;
        }

        /// <summary>
        /// Writes the canvas's four corners from Canvas.Left, Canvas.Top and its own Width and
        /// Height: XY top-left, X1Y top-right, XY1 bottom-left and X1Y1 bottom-right, into the
        /// caller's variable passed by ref.
        /// </summary>
        private void CalculatePoints(object sender, ref UIStatusManager.ControlCoordinates stElement)
        {
            Canvas c = sender as Canvas;
            stElement.XY.X = Canvas.GetLeft(c);
            stElement.XY.Y = Canvas.GetTop(c);
            stElement.X1Y.X = Canvas.GetLeft(c) + c.Width;
            stElement.X1Y.Y = Canvas.GetTop(c);
            stElement.XY1.X = Canvas.GetLeft(c);
            stElement.XY1.Y = Canvas.GetTop(c) + c.Height;
            stElement.X1Y1.X = Canvas.GetLeft(c) + c.Width;
            stElement.X1Y1.Y = Canvas.GetTop(c) + c.Height;
        }

        /// <summary>
        /// Moves objControlTobeMoved beside objNearestControl with a 4-unit gap, using offsets of
        /// 120 across and 68 down. The four diagonal cases are tested first, so a canvas clear of
        /// the neighbour on both axes goes to the matching corner; right, below and above follow.
        /// With the nearest canvas at (200,100) and the moved one at (400,300), the second case
        /// applies and the moved canvas goes to left 324, top 172.
        /// </summary>
        private void UpdateArrangementOfControls(object objNearestControl, object objControlTobeMoved)
        {
            Canvas NearestCanvas = objNearestControl as Canvas;
            Canvas NonConnectedCanvas = objControlTobeMoved as Canvas;

            if (Canvas.GetTop(NonConnectedCanvas) + 68 < Canvas.GetTop(NearestCanvas) &&
                Canvas.GetLeft(NonConnectedCanvas) > Canvas.GetLeft(NearestCanvas) + 120)
            {
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) - 68 - 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) + 120 + 4);
            }
            else if (Canvas.GetTop(NonConnectedCanvas) > Canvas.GetTop(NearestCanvas) + 68 &&
                    Canvas.GetLeft(NonConnectedCanvas) > Canvas.GetLeft(NearestCanvas) + 120)
            {
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) + 68 + 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) + 120 + 4);
            }
            else if (Canvas.GetTop(NonConnectedCanvas) + 68 < Canvas.GetTop(NearestCanvas) &&
                    Canvas.GetLeft(NonConnectedCanvas) + 120 < Canvas.GetLeft(NearestCanvas))
            {
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) - 68 - 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) - 120 - 4);
            }
            else if (Canvas.GetTop(NonConnectedCanvas) > Canvas.GetTop(NearestCanvas) + 68 &&
                    Canvas.GetLeft(NonConnectedCanvas) + 120 < Canvas.GetLeft(NearestCanvas))
            {
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) + 68 + 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) - 120 - 4);
            }

            else if (Canvas.GetLeft(NonConnectedCanvas) > Canvas.GetLeft(NearestCanvas) + NearestCanvas.Width)
            {
                // Directly to the right: the moved canvas keeps the neighbour's top, and its left
                // is the neighbour's left plus 124.
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) + 120 + 4);
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas));
            }
            else if (Canvas.GetTop(NonConnectedCanvas) > Canvas.GetTop(NearestCanvas) + 68)
            {
                // Directly below: the moved canvas keeps the neighbour's left, and its top is 72
                // below the neighbour's top.
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) + 68 + 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas));
            }
            else if (Canvas.GetTop(NonConnectedCanvas) + 68 < Canvas.GetTop(NearestCanvas))
            {
                // Directly above: the moved canvas keeps the neighbour's left, and its top is 72
                // above the neighbour's top.
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas) - 68 - 4);
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas));

            }
            else
            {
                // Reached when the moved canvas is neither right of, below nor above the
                // neighbour, whether it lies to the left or overlaps it; it is placed on the left
                // at the same top.
                Canvas.SetLeft(NonConnectedCanvas, Canvas.GetLeft(NearestCanvas) - 120 - 4);
                Canvas.SetTop(NonConnectedCanvas, Canvas.GetTop(NearestCanvas));
            }
        }
    }
}
