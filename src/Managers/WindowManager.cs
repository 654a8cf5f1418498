using AssistantsProductInstalation;
using Helpers.Managers;
using AsystentDyrektora.Helpers;
using AsystentDyrektora.Managers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace AsystentDyrektora.Managers
{
    /// <summary>
    /// Places the main window as a shell appbar on the left or right edge and compensates for
    /// display scaling.
    /// </summary>
    public class WindowManager
    {
        public MainWindow Window;
        AbEdge _edge;
        public WindowManager(MainWindow window)
        {
            Window = window;
        }

        /// <summary>
        /// Hides the window, removes it from the taskbar and releases the reserved screen edge.
        /// </summary>
        public void SetNone()
        {
            Window.MainAppWindow.Visibility = Visibility.Hidden;
            Window.MainAppWindow.ShowInTaskbar = false;

            Change(AbEdge.None, out Rect rect);
        }

        /// <summary>
        /// Funkcja służąca do restartu okna aplikacji
        /// </summary>
        public void clearSrceen() { 
            Change(AbEdge.None, out Rect rect);
        }

        public void AdjustSize(ScaleTransform scaleTransform, Window window, bool resizeWindow = true)
        {
            var dpi = VisualTreeHelper.GetDpi(window);
            var width = SystemParameters.PrimaryScreenWidth;
            // Below 1920 pixels wide, the content is scaled by the inverse DPI factor. At 125%,
            // ScaleX becomes 0.8 and a 400-wide window becomes 320. The int cast drops fractions.
            if (width < 1920) {
                scaleTransform.ScaleX = 1 / dpi.DpiScaleX;
                scaleTransform.ScaleY = 1 / dpi.DpiScaleY;

                if (resizeWindow)
                {
                    window.Width = (int)(window.Width / dpi.DpiScaleX);
                    window.Height = (int)(window.Height / dpi.DpiScaleY);
                }
            }
            
        }

        public void Restore()
        {
            InitPostion();
            Window.MainAppWindow.Visibility = Visibility.Visible;
            Window.MainAppWindow.ShowInTaskbar = true;
        }

        public void Change(AbEdge edge, out System.Windows.Rect rect, Rect? inRect = null)
        {
            _edge = edge;
            // Docking passes WideView.Grid, so the reserved width follows the grid's actual width
            // rather than the window's.
            if (edge != AbEdge.None)
                AppBarFunctions.ChangeSize(Window, edge, out rect, Window.WideView.Grid, true, inRect);
            else
                AppBarFunctions.ChangeSize(Window, edge, out rect); //close appbar
        }

        public void InitPostion()
        {
            var width = Window.IsNarrow == true ? Window.Narrow : Window.Wide; 
            var dpi = VisualTreeHelper.GetDpi(Window);
            Window.Top = 0;

            // At 1920 or wider, the configured width is used as is. Narrower screens divide it by
            // the DPI scale, so 500 at 125% gives 400.
            if (SystemParameters.PrimaryScreenWidth >= 1920)
            {
                Window.Width = width;
                Window.Left = Window.IsOnRight == true ? SystemParameters.PrimaryScreenWidth - width : 0;
            }
            else
            {
                Window.Width = width / dpi.DpiScaleX;
                Window.Left = (Window.IsOnRight == true ? SystemParameters.PrimaryScreenWidth - width / dpi.DpiScaleX : 0);
            }

            Window.Height = SystemParameters.WorkArea.Height;
            var edge = Window.IsOnRight == true ? AbEdge.Right : AbEdge.Left;
            var rect = new Rect { X = Window.Left, Y = Window.Top, Height = Window.Height, Width = Window.Width };
            // Passing inRect makes the appbar store and report this rect rather than the one the
            // shell approved.
            AppBarFunctions.ChangeSize(Window, edge, out Rect outRect, inRect: rect);

            // Moves the window one unit inward from the docked edge after docking.
            Window.Left += Window.IsOnRight == true ? -1 : 1;
            AdjustSize(Window.WideView.ApplicationScaleTransform, Window, false);
        }

        public void SwitchNarrow()
        {
            Window.Left = (Window.IsOnRight == true ? SystemParameters.PrimaryScreenWidth - 299 : 0);
            Window.GridNarrow.Visibility = Window.IsNarrow == true ? Visibility.Visible : Visibility.Hidden;
        }


        public void setPositionOnScreen()
        {
            // Unregisters first, so the appbar entry, including the captured original window
            // state, is rebuilt from the current window.
            Change(AbEdge.None, out Rect rect);
            var width = Window.IsNarrow == true ? Window.Narrow : Window.Wide;
            var dpi = VisualTreeHelper.GetDpi(Window);

            if (SystemParameters.PrimaryScreenWidth >= 1920)
            {
                Window.Width = width;
                Window.Left = (Window.IsOnRight == true ? SystemParameters.PrimaryScreenWidth - width : 0);
            }
            else {
                Window.Width = width / dpi.DpiScaleX;
                Window.Left = (Window.IsOnRight == true ? SystemParameters.PrimaryScreenWidth - width / dpi.DpiScaleX : 0);
            }
            
            Window.Height = SystemParameters.WorkArea.Height;
            var rectWindow = new Rect { X = Window.Left, Y = Window.Top, Height = Window.Height, Width = Window.Width};
            AbEdge edge = Window.IsOnRight == true ? AbEdge.Right : AbEdge.Left;
            Window.GridNarrow.Visibility = Window.IsNarrow == true ? Visibility.Visible : Visibility.Hidden;
            AppBarFunctions.ChangeSize(Window, edge, out Rect outRect, inRect: rectWindow);

            
            Window.Top = 0;
            // Same threshold as the width calculation above, so content scaling matches the
            // divided width.
            if (SystemParameters.PrimaryScreenWidth < 1920)
            {
                Window.WideView.ApplicationScaleTransform.ScaleX = 1 / dpi.DpiScaleX;
                Window.WideView.ApplicationScaleTransform.ScaleY = 1 / dpi.DpiScaleY;
            }
        }

        public void ToLeft()
        {
           // Saved before Restart so the restarted window reads the new side.
           ConfigurationManager.Configuration.IsOnRight = false;
           ConfigurationManager.SaveConfiguration();
           Window.Restart();
        }

        public void ToRight() {
           ConfigurationManager.Configuration.IsOnRight = true;
           ConfigurationManager.SaveConfiguration();
           Window.Restart();
        }
    }
}
