namespace DualController.Opacity
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// The nearly see-through, topmost window laid over the main PC's screen while a sub PC has
    /// the keyboard and mouse, so clicks meant for the sub PC do not reach the windows below.
    /// </summary>
    public class OpacityWnd : Window
    {
        public OpacityWnd()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            ResizeMode = ResizeMode.NoResize;
        }
    }
}
