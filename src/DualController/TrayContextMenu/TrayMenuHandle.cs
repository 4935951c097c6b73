/*
 * Drives the look and behavior of a WPF tray context menu whose items share one fixed layout: each
 * MenuItem's Icon is a StackPanel whose first child is an Image used as the check mark, and each
 * Header is a StackPanel whose first child is a TextBlock. Once m_SystemTrayMenu and
 * m_obInstMainWindow are assigned, MenuEventManager wires hover handlers and click handlers to the
 * items. The hover handlers recolor items, and the click handlers move the check mark and forward
 * the command to MainWindow. The check-mark methods read the mode stored in UIStatusManager to
 * restore the tick, and EnableOrDisableModeSelectionMenu greys out or re-enables the two mode
 * items. Every hover handler also writes a code into the static MainWindow.m_nMenuOption, which is
 * shared with the main window.
 */
#region INCLUDES
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using npsLogger;
using Dual_Controller_2._0.UIConstants;


#endregion

namespace DualController.TrayContextMenu
{

    /// <summary>
    /// The class builds no menu of its own, so the caller must set both public reference fields
    /// first. MenuEventManager and every check-mark method dereference m_SystemTrayMenu, and clicks
    /// call into m_obInstMainWindow.
    /// </summary>
    public class TrayMenuHandle
    {
        #region Constants_Variables_Enums

        //Menu Strip Colors
        public Color m_MenuNormalTextColor = Colors.Black;
        /// <summary>
        /// Highlighted text is the same black as normal text, so hovering visibly changes only the
        /// backgrounds, to the light grey 229,229,229 below.
        /// </summary>
        public Color m_MenuHighlightedTextColor = Colors.Black;
        public Color m_MenuNormalBackgroundColor = Colors.White;
        public Color m_MenuDisabledBackgroundColor = Colors.Gray;
        public Color m_MenuHighlightedBackgroundColor = Color.FromRgb(229, 229, 229);
        public Color m_MenuHighlightedBackgroundColor1 = Color.FromRgb(255, 0, 0);


        //System Try context menu
        public System.Windows.Controls.ContextMenu  m_SystemTrayMenu;

        //Main window
        public MainWindow m_obInstMainWindow;

        #endregion Constants_Variables_Enums


        #region MenuSelection_EventHandlers

        /// <summary>
        /// MouseEnterMainMenu
        /// </summary>
        public void MouseEnterMainMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every hover handler writes this shared static: 1 and 2 for top-level enter and
                // leave, 3 and 4 for submenu enter and leave. It is written before the casts, so
                // it changes even when the styling below fails.
                MainWindow.m_nMenuOption = 1;// Mouse Move
                // The sender must be a MenuItem whose Icon is a StackPanel. Any other layout
                // throws InvalidCastException, which the catch below absorbs, leaving the item
                // partly recolored.
                MenuItem obMenuItem = (MenuItem)sender;
                StackPanel obMainStackPanel = (StackPanel)obMenuItem.Icon;

                // Top-level items get the highlight on the icon panel, header panel and header
                // text. MenuItem.Background itself is not set here, although MouseLeaveMainMenu
                // resets it.
                obMainStackPanel.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);
                obMenuItem.Foreground = new SolidColorBrush(m_MenuHighlightedTextColor);

                StackPanel obMainHeaderStackPanel = (StackPanel)obMenuItem.Header;
                // Children[0] of the header panel must be the TextBlock; an empty header panel
                // throws here and the rest of the styling is skipped.
                TextBlock obMainHeaderTxtBlk = (TextBlock)obMainHeaderStackPanel.Children[0];
                obMainHeaderStackPanel.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);
                obMainHeaderTxtBlk.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);
                obMainHeaderTxtBlk.Foreground = new SolidColorBrush(m_MenuHighlightedTextColor);

            }
            catch (Exception ex)
            {
                // Calling ToString only discards the exception, so a styling failure never
                // propagates into WPF's mouse event routing.
                ex.ToString();
            }
        }


        /// <summary>
        /// MouseLeaveMainMenu
        /// </summary>
        public void MouseLeaveMainMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow.m_nMenuOption = 2;// Mouse Leave
                MenuItem obMenuItem = (MenuItem)sender;
                obMenuItem.Foreground = new SolidColorBrush(m_MenuNormalTextColor);
                // The leave handler restores the normal background on the item and on the same
                // panels the enter handler highlighted.
                obMenuItem.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);

                StackPanel obMainStackPanel = (StackPanel)obMenuItem.Icon;
                obMainStackPanel.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);

                StackPanel obMainHeaderStackPanel = (StackPanel)obMenuItem.Header;
                TextBlock obMainHeaderTxtBlk = (TextBlock)obMainHeaderStackPanel.Children[0];
                obMainHeaderStackPanel.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);
                obMainHeaderTxtBlk.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);

            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// MouseEnterSubMenu
        /// </summary>
        public void MouseEnterSubMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the top-level handler, this one also highlights MenuItem.Background. It
                // then lets TrayMenuMouseHOver adjust the colors by item name.
                MainWindow.m_nMenuOption = 3;// Sub menu Mouse move
                MenuItem obMenuItem = (MenuItem)sender;

                StackPanel SubPanel = (StackPanel)obMenuItem.Icon;
                SubPanel.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);

                obMenuItem.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);
                obMenuItem.Foreground = new SolidColorBrush(m_MenuHighlightedTextColor);

                StackPanel HeaderPanel = (StackPanel)obMenuItem.Header;
                TextBlock HeaderTextBlock = (TextBlock)HeaderPanel.Children[0];
                HeaderTextBlock.Foreground = new SolidColorBrush(m_MenuHighlightedTextColor);
                HeaderTextBlock.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);

                HeaderPanel.Background = new SolidColorBrush(m_MenuHighlightedBackgroundColor);

                // Runs last so that its name-specific color wins. For menuMainPC, the item
                // background highlighted a few lines above ends up white.
                TrayMenuMouseHOver(obMenuItem);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// MouseLeaveSubMenu
        /// </summary>
        public void MouseLeaveSubMenu(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets every color MouseEnterSubMenu set, including the item background, before
                // the per-name hook runs.
                MainWindow.m_nMenuOption = 4;// Sub menu Mouse Leave
                MenuItem obMenuItem = (MenuItem)sender;
                obMenuItem.Foreground = new SolidColorBrush(m_MenuNormalTextColor);

                StackPanel SubPanel = (StackPanel)obMenuItem.Icon;
                SubPanel.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);
                obMenuItem.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);

                StackPanel HeaderPanel = (StackPanel)obMenuItem.Header;
                TextBlock HeaderTextBlock = (TextBlock)HeaderPanel.Children[0];
                HeaderPanel.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);
                HeaderTextBlock.Foreground = new SolidColorBrush(m_MenuNormalTextColor);
                HeaderTextBlock.Background = new SolidColorBrush(m_MenuNormalBackgroundColor);

                // Called after the generic reset, so any per-name change applies on top of the
                // normal look.
                TrayMenuMouseHOverLeave(obMenuItem);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }


        /// <summary>
        /// MenuMouseEventHandlerManager
        /// </summary>
        public void MenuEventManager()
        {
            //Attached events to main menu and submenu
            foreach (MenuItem item in m_SystemTrayMenu.Items)
            {
                // The foreach casts each entry to MenuItem, so every top-level item must be a
                // MenuItem; anything else throws and stops the wiring partway.
                MenuItem menuItem = (MenuItem)item;

                // Items named S1 and S2 are skipped entirely and receive neither hover nor click
                // handlers.
                if ((menuItem.Name != "S1") && (menuItem.Name != "S2"))
                {
                    // Handlers are added with +=, so a second call to MenuEventManager makes each
                    // one fire twice per event; it needs to run only once per menu.
                    menuItem.MouseEnter += new System.Windows.Input.MouseEventHandler(MouseEnterMainMenu);
                    menuItem.MouseLeave += new System.Windows.Input.MouseEventHandler(MouseLeaveMainMenu);

                    //Sub Menus
                    bool bSubMenuEventAttached = false;
                    // Children must all be MenuItems too. Each child gets hover styling plus press
                    // and release handlers, and the command itself runs on
                    // PreviewMouseLeftButtonUp.
                    foreach (MenuItem item1 in menuItem.Items)
                    {
                        MenuItem subMenuItem = (MenuItem)item1;
                        subMenuItem.MouseEnter += new System.Windows.Input.MouseEventHandler(MouseEnterSubMenu);
                        subMenuItem.MouseLeave += new System.Windows.Input.MouseEventHandler(MouseLeaveSubMenu);
                        subMenuItem.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(LeftClickDownEventHandler);
                        subMenuItem.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(ClickEventHandler);
                        bSubMenuEventAttached = true;
                    }

                    // A top-level item without children, such as menuExit, acts as a command and
                    // gets only the release handler. An item with children gets no click handler
                    // of its own.
                    if (!bSubMenuEventAttached)
                    {
                        menuItem.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(ClickEventHandler);
                    }
                }
            }

        }


        /// <summary>
        /// RemoveCheckMarkForAllSubMenuItem
        /// </summary>
        public void RemoveCheckMarkForAllSubMenuItem(string strMenuItemName)
        {
            // Only top-level items are searched. If no item has the given name, obTempMenuItem
            // stays null and the second loop throws NullReferenceException, so callers must pass
            // an existing top-level name.
            MenuItem obTempMenuItem = null;
            foreach (MenuItem item in m_SystemTrayMenu.Items)
            {
                MenuItem subMenuItem = (MenuItem)item;
                if (subMenuItem.Name == strMenuItemName)
                {
                    obTempMenuItem = subMenuItem;
                    StackPanel obTempStackPanel = (StackPanel)obTempMenuItem.Icon;
                    System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                    imgMenuItem.Source = new BitmapImage(new Uri("", UriKind.Relative));
                    // A null Source leaves the Image blank, which is how this code shows an
                    // unchecked item.
                    imgMenuItem.Source = null;
                    break;
                }
            }

            // Clears the ticks of all direct children of the matched item; deeper levels are not
            // visited.
            foreach (MenuItem menuObj in obTempMenuItem.Items)
            {
                MenuItem subMenuItem = (MenuItem)menuObj;
                StackPanel obTempStackPanel = (StackPanel)subMenuItem.Icon;
                System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                imgMenuItem.Source = new BitmapImage(new Uri("", UriKind.Relative));
                imgMenuItem.Source = null;
            }
        }


        /// <summary>
        /// RemoveCheckMarkForAllMainMenuItem
        /// </summary>
        public void RemoveCheckMarkForAllMainMenuItem(string strMenuItemName)
        {
            // Uses the same lookup as RemoveCheckMarkForAllSubMenuItem but clears only the matched
            // item's own icon, so an unknown name simply changes nothing.
            MenuItem obTempMenuItem = null;
            foreach (MenuItem item in m_SystemTrayMenu.Items)
            {
                MenuItem obMainMenu = (MenuItem)item;
                if (obMainMenu.Name == strMenuItemName)
                {
                    obTempMenuItem = obMainMenu;
                    StackPanel obTempStackPanel = (StackPanel)obTempMenuItem.Icon;
                    System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                    imgMenuItem.Source = new BitmapImage(new Uri("", UriKind.Relative));
                    imgMenuItem.Source = null;
                    break;
                }
            }
        }


         /// <summary>
        /// TrayMenuMouseHOver
        /// </summary>
        private void TrayMenuMouseHOver(MenuItem menuItem)
        {
            // Applies per-name adjustments after the generic submenu highlight; names not listed
            // keep the generic colors.
            switch(menuItem.Name)
            {
                case "menuMainPC":
                    menuItem.Background = new SolidColorBrush(Colors.White);
                    break;
                case "menuSubPC":
                    
                    break;


            }
        }


        /// <summary>
        /// TrayMenuMouseHOverLeave
        /// </summary>
        private void TrayMenuMouseHOverLeave(MenuItem menuItem)
        {
            switch (menuItem.Name)
            {
                case "menuMainPC":
                    break;
                case "menuSubPC":
                    break;


            }
        }


        /// <summary>
        /// LeftClickDownEventHandler
        /// </summary>
        private void LeftClickDownEventHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MenuItem obMenuItem = (MenuItem)sender;
            switch (obMenuItem.Name)
            {
                case "menuMainPC":
                    break;
                case "menuSubPC":
                   break;
                default:
                    break;

            }
        }


        /// <summary>
        /// ClickEventHandler
        /// </summary>
        private void ClickEventHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs on left-button release for submenu items and childless top-level items, and
            // picks the action by the item's Name.
            MenuItem obMenuItem = (MenuItem)sender;
            switch (obMenuItem.Name)
            {
                case "menuMainPC":
                    {
                        // Clears the other mode's tick before ticking this item, so the two mode
                        // items do not both show a check. The lookup needs a top-level item named
                        // menuSubPC; otherwise it throws and MainWindow is never told.
                        RemoveCheckMarkForAllSubMenuItem("menuSubPC");
                        StackPanel obTempStackPanel = (StackPanel)obMenuItem.Icon;
                        System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                        // The relative URI names the check image inside the application's
                        // resources; the same path is used everywhere a tick is set.
                        imgMenuItem.Source = new BitmapImage(new Uri("/Resources/Images/tray_menu_check.png", UriKind.Relative));

                        // MainWindow is notified only after the tick has moved, and the call
                        // throws NullReferenceException if m_obInstMainWindow was never assigned.
                        m_obInstMainWindow.TrayMenuPcToPC_MainPCMode();
                    }
                    break;
                case "menuSubPC":
                    {
                        // Mirror of the menuMainPC case: it clears the menuMainPC tick, ticks this
                        // item, then switches MainWindow to the other mode.
                        RemoveCheckMarkForAllSubMenuItem("menuMainPC");
                        StackPanel obTempStackPanel = (StackPanel)obMenuItem.Icon;
                        System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                        imgMenuItem.Source = new BitmapImage(new Uri("/Resources/Images/tray_menu_check.png", UriKind.Relative));

                        m_obInstMainWindow.TrayMenuPcToPC_SubPCMode();
                    }
                    break;
                case "menuStartDualController":
                    {
                        // The start and exit commands change no check marks and only forward to
                        // MainWindow.
                        m_obInstMainWindow.TrayMenuDCStart();
                    }
                    break;
                case "menuExit":
                    {
                        m_obInstMainWindow.TraymenuDCExit();
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion MenuSelection_EventHandlers

        #region Check_Uncheck_Menu_Handler


        /// <summary>
        /// CheckUncheckMenuItem
        /// </summary>
        public void CheckUncheckMenuItem(object sender)
        {
            // Only adds a tick and never clears one. The item gets the check image when the stored
            // previous mode matches it, 1 for menuMainPC and 2 for menuSubPC. Any other mode or
            // name leaves the icon as it was.
            MenuItem obMenuItem = (MenuItem)sender;
            switch (obMenuItem.Name)
            {
                case "menuMainPC":
                    if ((int)UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == 1)
                    {
                        StackPanel obMenuStackPanel = (StackPanel)obMenuItem.Icon;
                        System.Windows.Controls.Image imgMenuImage = (System.Windows.Controls.Image)obMenuStackPanel.Children[0];
                        string strIconPath = @"/Resources/Images/tray_menu_check.png";

                        imgMenuImage.Source = new BitmapImage(new Uri(strIconPath, UriKind.Relative));
                    }
                    break;
                case "menuSubPC":
                    if ((int)UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode == 2)
                    {
                        StackPanel obMainStackPanel = (StackPanel)obMenuItem.Icon;
                        System.Windows.Controls.Image imgMenuImage = (System.Windows.Controls.Image)obMainStackPanel.Children[0];
                        string strIconPath = @"/Resources/Images/tray_menu_check.png";

                        imgMenuImage.Source = new BitmapImage(new Uri(strIconPath, UriKind.Relative));
                    }
                    break;
            }
        }


        /// <summary>
        /// CheckMenuItem
        /// </summary>
        public void CheckMenuItem()
        {
            // Restores the tick from the mode kept in UIStatusManager. A value of 0 means no mode,
            // so the method returns without touching the menu.
            int nSelectedMenu = (int)UIStatusManager.m_stDCCurrentModeInformation.ePreviousMode;
            if (nSelectedMenu == 0)
                return;

            string strIconPath = @"/Resources/Images/tray_menu_check.png";
            // update the menu item icon only if PC mode other than stop
            MenuItem obCurrentSelectMenuItem = null;
            MenuItem obMenuItem = null;
            foreach (MenuItem item in m_SystemTrayMenu.Items)
            {
                MenuItem obItem = (MenuItem)item;
                String strMenuNameString = obItem.Name;
                bool bComplete = false;

                // Only modes 1 and 2 search the menu, and only among the top-level items. For
                // example, with mode 2 the loop stops at the item named menuSubPC.
                if ((nSelectedMenu == 1) || (nSelectedMenu == 2))
                {
                    obCurrentSelectMenuItem = (MenuItem)item;
                    if ((strMenuNameString == "menuMainPC") && (nSelectedMenu == 1))
                    {
                        obMenuItem = obItem;
                        bComplete = true;
                        break;
                    }
                    else if (strMenuNameString == "menuSubPC" && (nSelectedMenu == 2))
                    {
                        obMenuItem = obItem;
                        bComplete = true;
                        break;
                    }

                    if (bComplete)
                        break;
                }
            }

            // Nothing is ticked unless the loop found an item. With mode 1 and no top-level
            // menuMainPC, obMenuItem stays null and the method ends without a change.
            if (obMenuItem != null && ((nSelectedMenu == 1) ||
                (nSelectedMenu == 2) ||
                (nSelectedMenu == 3)))
            {
                //update the currently selected icon
                StackPanel obTempStackPanel = (StackPanel)obMenuItem.Icon;
                System.Windows.Controls.Image imgMenuItem = (System.Windows.Controls.Image)obTempStackPanel.Children[0];
                imgMenuItem.Source = new BitmapImage(new Uri(strIconPath, UriKind.Relative));

                if (nSelectedMenu == 1 || nSelectedMenu == 2)
                {
                    StackPanel obMainStackPanel = (StackPanel)obCurrentSelectMenuItem.Icon;
                    System.Windows.Controls.Image imgSubMenuItem = (System.Windows.Controls.Image)obMainStackPanel.Children[0];
                    imgSubMenuItem.Source = new BitmapImage(new Uri(strIconPath, UriKind.Relative));
                }
            }
        }


        /// <summary>
        /// MenuCheckUncheckStatus
        /// </summary>
        public void MenuCheckUncheckStatus()
        {
            // Clears both mode items and their children. Both names must exist among the top-level
            // items, or the first missing one throws.
            RemoveCheckMarkForAllSubMenuItem("menuMainPC");
            RemoveCheckMarkForAllSubMenuItem("menuSubPC");
        }


        /// <summary>
        /// EnableOrDisableModeSelectionMenu
        /// </summary>
        public void EnableOrDisableModeSelectionMenu(int i_nStatus)
        {
            // Only 0 disables the two mode items: their header text turns LightGray and IsEnabled
            // becomes false. Any other value, such as 1 or -1, restores black text and enables
            // them.
            MenuItem obMenuItem = null;
            foreach (MenuItem item in m_SystemTrayMenu.Items)
            {
                obMenuItem = (MenuItem)item;
                String strMenuNameString = obMenuItem.Name;
                if ((strMenuNameString == "menuMainPC") || (strMenuNameString == "menuSubPC"))
                {
                    obMenuItem = (MenuItem)item;
                    if (i_nStatus == 0)
                    {
                        StackPanel obMenuStackPanel = (StackPanel)obMenuItem.Header;
                        TextBlock obTblock = (TextBlock)obMenuStackPanel.Children[0];
                        // The header TextBlock carries its own Foreground set by the hover
                        // handlers, so the grey has to be set on it directly to show the disabled
                        // state.
                        obTblock.Foreground = new SolidColorBrush(Colors.LightGray);
                        obMenuItem.IsEnabled = false;
                    }
                    else
                    {
                        StackPanel obMenuStackPanel = (StackPanel)obMenuItem.Header;
                        TextBlock obTblock = (TextBlock)obMenuStackPanel.Children[0];
                        obTblock.Foreground = new SolidColorBrush(Colors.Black);
                        obMenuItem.IsEnabled = true;
                    }
                }
            }
        }

        #endregion Check_Uncheck_Menu_Handler

    }
}
