/*
 * Places the real cursor at a chosen spot on the main PC's active monitor, and decides whether the
 * opacity window may be redrawn. SetMousePositonOnMainPCControl uses
 * AutoEdgeHandler.bIsSwitchedFromPrimaryScreen to pick the primary or the extended monitor
 * rectangle from m_objConnectionManager. It shifts that rectangle's edges by the taskbar values
 * and derives a center, edge or corner point 20 pixels inside. It then clears the hot-key state in
 * ConnectionManager. MouseButtonDown reads the live left and right button state, and
 * OnRecievedDrawOpacityWindowMessage uses it to skip drawing the opacity window while a button is
 * held, since redrawing takes sizes from AutoEdgeHandler fields.
 */
using Dual_Controller.ConnecManager;
using Dual_Controller.EdgeHandler;
using Dual_Controller.Win32APIPorting;
using DualDual_Controller.Common;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Windows.Threading;
using Dual_Controller;
using Application = System.Windows.Application;
using DataFormats = System.Windows.DataFormats;
using IDataObject = System.Windows.IDataObject;
using Point = System.Windows.Point;
using T_E_SET_MOUSE_POSITION = DualDual_Controller.Common.DualControllerCommon.T_E_SET_MOUSE_POSITION;
using System.Runtime.Hosting;

namespace DualController {
	/// <summary>
	/// MainWindow.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class MainWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

		//e_SET_MOUSE_POSITION cursor position
		private bool SetMousePositonOnMainPCControl(T_E_SET_MOUSE_POSITION ePosition, bool bSetMousePos = true)
		{
			// Holds the target screen point; each handled case fills x and y before SetCursorPos
			// reads them.
			Win32API.POINT point = new Win32API.POINT();

			// The four taskbar values start at zero and are filled by reference through the
			// AutoEdgeHandler getters, so a getter that leaves one untouched leaves that edge
			// unshifted.
			int i_ScreenLeftTaskBarWidth = 0;
			int i_ScreenTopTaskBarHeight = 0;

			int i_ScreenRightTaskBarWidth = 0;
			int i_ScreenBottomTaskBarHeight = 0;

			// Every case follows the same steps: pick a monitor, shift its edges by the taskbar
			// values, derive the point, then move the cursor. An enum value with no case moves
			// nothing, but still resets the hot-key state and returns true.
			switch (ePosition)
			{
				case T_E_SET_MOUSE_POSITION.eMousePositionCenter:
					// True picks the primary monitor rectangle, false the extended one; the same
					// branch appears in every case below.
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						// Each edge moves by its own taskbar value, and all positions below are
						// measured from these shifted edges. For example, Left 0 with a left value
						// of 48 becomes 48.
						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						// Integer division truncates, so a width of 1919 adds 959, not 959.5.
						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) / 2);
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) / 2);
					}
					else
					{
						// The extended-monitor branch mirrors the primary one, with its own
						// rectangle and taskbar getter.
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						// Unlike the primary branch, the width and height here come straight from
						// Right minus Left and Bottom minus Top. For example, Left 1920 and Right
						// 3840 give x = 960 + 1920 = 2880.
						point.x = ((extendedRect.Right - extendedRect.Left) / 2 + extendedRect.Left);
						point.y = ((extendedRect.Bottom - extendedRect.Top) / 2 + extendedRect.Top);
					}
					// In the center case the cursor moves at once, with no draining of pending
					// mouse-move messages first.
					Win32API.SetCursorPos(point.x, point.y);
					// bSetMousePos is read only in the center case; it decides whether the same
					// point is also sent through SetMouseMoveCommand. The other cases never send
					// it.
					if (bSetMousePos)
					{
						m_objConnectionManager.SetMouseMoveCommand(point.x, point.y);
					}
					
					string.Format("[SetMousePositonOnMainPCControl] eMousePositionCenter --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Left edge: x sits 20 pixels inside the shifted Left and y at half the height.
				// For example, Top 0 and height 1080 give y 540.
				case T_E_SET_MOUSE_POSITION.eMousePositionLeftOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (primaryRect.Left + 20);
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) / 2);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + 20);
						point.y = (extendedRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(extendedRect) / 2);
					}

					// The loop runs exactly six times. Each PeekMessage call removes at most one
					// queued message, so up to six pending mouse moves are discarded before the
					// jump.
					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						// The filter bounds are both 0x200 (WM_MOUSEMOVE) and the last argument 1
						// is PM_REMOVE, so only mouse-move messages for m_Handle are taken off the
						// queue. The return value is ignored; an empty queue just makes the
						// remaining calls do nothing.
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}
			
					// The cursor moves only after the queue is drained, so mouse moves queued at
					// the old position are not handled afterwards.
					Win32API.SetCursorPos (point.x, point.y);
					

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionLeftOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Right edge: x is the shifted Left plus the width minus 20, and y is at half the
				// height.
				case T_E_SET_MOUSE_POSITION.eMousePositionRightOfMainPC:

					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						// For example, Left 0 and width 1920 give x = 1900.
						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) - 20);
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) / 2);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(extendedRect) - 20);
						point.y = (extendedRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(extendedRect) / 2);
					}

					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionRightOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Top edge: x at half the width and y 20 pixels below the shifted Top.
				case T_E_SET_MOUSE_POSITION.eMousePositionTopOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) / 2);
						point.y = (primaryRect.Top + 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(extendedRect) / 2);
						point.y = (extendedRect.Top + 20);
					}

					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos(point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionTopOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Bottom edge: x at half the width and y at Top plus the height minus 20.
				case T_E_SET_MOUSE_POSITION.eMousePositionBottomOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;


						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) / 2);
						// For example, Top 0 and height 1080 give y = 1060.
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) - 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(extendedRect) / 2);
						point.y = (extendedRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(extendedRect) - 20);
					}
					
					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionBottomOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Bottom-left corner: 20 pixels in from the shifted Left, and 20 pixels up from
				// Top plus the height.
				case T_E_SET_MOUSE_POSITION.eMousePositionLeftBottomOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						// For example, Left 0, Top 0 and height 1080 give the point (20, 1060).
						point.x = (primaryRect.Left + 20);
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) - 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + 20);
						point.y = (extendedRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(extendedRect) - 20);
					}
					
					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					
					string.Format("[SetMousePositonOnMainPCControl] eMousePositionLeftBottomOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Top-right corner: x at Left plus the width minus 20, y 20 pixels below the
				// shifted Top.
				case T_E_SET_MOUSE_POSITION.eMousePositionRightTopOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) - 20);
						point.y = (primaryRect.Top + 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(extendedRect) - 20);
						point.y = (extendedRect.Top + 20);
					}

					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionRightTopOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Bottom-right corner: both coordinates are pulled 20 pixels back from the far
				// edges. For example, a 1920 by 1080 rectangle at the origin gives (1900, 1060).
				case T_E_SET_MOUSE_POSITION.eMousePositionRightBottomOfMainPC:

					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (primaryRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(primaryRect) - 20);
						point.y = (primaryRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(primaryRect) - 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + m_objConnectionManager.GetRectangleWidthForMonitor(extendedRect) - 20);
						point.y = (extendedRect.Top + m_objConnectionManager.GetRectangleHeightForMonitor(extendedRect) - 20);
					}

					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionRightBottomOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
				// Top-left corner: both coordinates sit 20 pixels inside the shifted Left and Top,
				// so with no taskbar values at the origin the point is (20, 20).
				case T_E_SET_MOUSE_POSITION.eMousePositionLeftTopOfMainPC:
					if (AutoEdgeHandler.bIsSwitchedFromPrimaryScreen)
					{
						Win32API.RECT primaryRect = m_objConnectionManager.GetRectangleForPrimaryMonitor();

						AutoEdgeHandler.GetPrimaryScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						primaryRect.Left += i_ScreenLeftTaskBarWidth;
						primaryRect.Top += i_ScreenTopTaskBarHeight;
						primaryRect.Right += i_ScreenRightTaskBarWidth;
						primaryRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (primaryRect.Left + 20);
						point.y = (primaryRect.Top + 20);
					}
					else
					{
						Win32API.RECT extendedRect = m_objConnectionManager.GetRectangleForExtendedMonitor();

						AutoEdgeHandler.GetExtendedScreenTaskBarHeight(ref i_ScreenLeftTaskBarWidth, ref i_ScreenTopTaskBarHeight, ref i_ScreenRightTaskBarWidth, ref i_ScreenBottomTaskBarHeight);

						extendedRect.Left += i_ScreenLeftTaskBarWidth;
						extendedRect.Top += i_ScreenTopTaskBarHeight;
						extendedRect.Right += i_ScreenRightTaskBarWidth;
						extendedRect.Bottom += i_ScreenBottomTaskBarHeight;

						point.x = (extendedRect.Left + 20);
						point.y = (extendedRect.Top + 20);
					}

					for (int i = 0; i < 6; i++)
					{
						Win32API.NativeMessage pending = new Win32API.NativeMessage();
						Win32API.PeekMessage (out pending, m_Handle, 0x200, 0x200, 1);
					}

					Win32API.SetCursorPos (point.x, point.y);

					string.Format("[SetMousePositonOnMainPCControl] eMousePositionLeftTopOfMainPC --> X:{0}, Y:{1}", point.x, point.y);
					break;
			}

			// Runs after every path through the switch, including unmatched values, so the hot-key
			// state is always reset to false once the method finishes.
			ConnectionManager.SetPreviousHotKeyControlState(false);

			// The result is always true, so callers cannot use it to detect a failed or skipped
			// move.
			return true;
		}

		//MouseButton DownCheck
		public bool MouseButtonDown()
		{
			// Stays false unless one of the two checks below finds a button held; the left button
			// is checked first and short-circuits the right.
			bool bReturn = false;

			// 1 is VK_LBUTTON. GetKeyState reflects the button state as seen through this thread's
			// message queue.
			short keyStateLeftButton = Win32API.GetKeyState(1);

			// The test keeps only bit 0x8000 of the returned short. Any nonzero result counts as
			// down.
			int asyncKeyStateLeftButton = keyStateLeftButton & 0x8000;

			// A held button makes the short negative, for example -127. Widening it to int keeps
			// bit 15, so the mask gives 32768, which is greater than zero.
			if(asyncKeyStateLeftButton > 0)
			{
				bReturn = true;

				return bReturn;
			}

			// 2 is VK_RBUTTON, tested with the same 0x8000 mask as the left button.
			short keyStateRightButton = Win32API.GetKeyState(2);

			// Same sign-extension reasoning as the left button: a negative short masks to 32768.
			int asyncKeyStateRightButton = keyStateRightButton & 0x8000;

			if(asyncKeyStateRightButton > 0)
			{
				bReturn = true;

				return bReturn;
			}

			// Reached only when neither button is held, so the result is false.
			return bReturn;
		}


		/// <summary>
		/// Handles the message that asks for the opacity window to be drawn; wParam and lParam are
		/// not read. It returns 0 on both paths, so the caller cannot tell whether drawing was
		/// skipped.
		/// </summary>
		public long OnRecievedDrawOpacityWindowMessage(IntPtr wParam, IntPtr lParam)
		{

			// While the left or right button is held, drawing is skipped entirely, and nothing is
			// retried here once the button is released.
			if (MouseButtonDown())
				return 0;

			// Position and size come from static AutoEdgeHandler fields, so they must already be
			// set when the message arrives. Here x is m_iDualMonitorXPos, y is m_finaloriginy,
			// width is m_totalwidthOpacity and height is m_totalheight.
			SetOpacityWindow(true, AutoEdgeHandler.m_iDualMonitorXPos, AutoEdgeHandler.m_finaloriginy, AutoEdgeHandler.m_totalwidthOpacity, AutoEdgeHandler.m_totalheight);

			// Returns 0 whether or not the window was drawn.
			return 0;
		}
	}
}
