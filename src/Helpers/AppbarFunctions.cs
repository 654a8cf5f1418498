using Helpers;
using AsystentDyrektora.Managers;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace AsystentDyrektora.Helpers
{
    public enum AbCommand
    {
        New,
        Size,
        Remove
    };

    /// <summary>
    /// Left and Right must keep the shell's ABE_LEFT and ABE_RIGHT values, because AbSetPos sends
    /// the edge straight as uEdge. None never reaches the shell; SetAppBar treats it as unregister.
    /// </summary>
    public enum AbEdge
    {
        None = 4,
        Left = 0,
        Right = 2,
    }

    // Methodology of AppBar in general:
    //
    // You call SetAppBar to remove/add an AppBar
    // Subsequently register windows receive a private notification message to perform AppBar
    // actions. We are using WndProc to accomlish message handling in this SAMPLE.

    public static class AppBarFunctions
    {
        public delegate void ResizeDelegate(Window appbarWindow, Rect rect);

        private class RegisterInfo
        {
            public int CallbackId { get; set; }
            public bool IsRegistered { get; set; }
            public Window Window { get; set; }
            public AbEdge Edge { get; set; }
            public WindowStyle OriginalStyle { get; set; }
            public Point OriginalPosition { get; set; }
            public Size OriginalSize { get; set; }
            public ResizeMode OriginalResizeMode { get; set; }
            public bool OriginalTopmost { get; set; }
            public FrameworkElement ChildElement { get; set; }
            public Rect? DockedSize { get; set; }

            /// <summary>
            /// Position-change notices from the shell are only marked handled. The window is not
            /// moved here.
            /// </summary>
            public nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
            {
                if (msg == CallbackId && wParam.ToInt32() == (int)Interop.ABN.ABN_POSCHANGED)
                {
                    handled = true;
                }
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Holds one entry per window. The entry is removed when the window is set to AbEdge.None.
        /// </summary>
        private static readonly Dictionary<Window, RegisterInfo> RegisteredWindowInfo = new Dictionary<Window, RegisterInfo>();
        
        private static RegisterInfo GetRegisterInfo(Window appbarWindow)
        {
            // Original style, position, size and topmost flag are captured only when the entry is
            // created. They reflect the window as it was at first use since the last removal.
            if (!RegisteredWindowInfo.ContainsKey(appbarWindow))
            {
                RegisteredWindowInfo.Add(appbarWindow, new RegisterInfo
                {
                    CallbackId = 0,
                    Window = appbarWindow,
                    IsRegistered = false,
                    Edge = AbEdge.Left,
                    OriginalStyle = appbarWindow.WindowStyle,
                    OriginalPosition = new Point(appbarWindow.Left, appbarWindow.Top),
                    OriginalSize = new Size(appbarWindow.ActualWidth, appbarWindow.ActualHeight),
                    OriginalResizeMode = appbarWindow.ResizeMode,
                    OriginalTopmost = appbarWindow.Topmost,
                    DockedSize = null
                });
            }

            return RegisteredWindowInfo[appbarWindow];
        }

        // Register/unregister an appbar
        public static void ChangeSize(Window appbarWindow, AbEdge edge, out Rect outRect, FrameworkElement childElement = null,
            bool topMost = true, Rect? inRect = null)
        {
            SetAppBar(appbarWindow, edge, out outRect, childElement, topMost, inRect);
        }

        public static void SetAppBar(Window appbarWindow, AbEdge edge, out Rect outRect, FrameworkElement childElement = null,
            bool topMost = true, Rect? inRect = null)
        {
            RegisterInfo info = GetRegisterInfo(appbarWindow);
            info.Edge = edge;
            info.ChildElement = childElement;

            // Starts as the previously docked rect, or an empty Rect if there is none. For
            // AbEdge.None this is the only value written.
            outRect = info.DockedSize.GetValueOrDefault();

            Interop.Appbardata abd = new Interop.Appbardata();
            abd.cbSize = Marshal.SizeOf(abd);
            abd.hWnd = new WindowInteropHelper(appbarWindow).Handle;

            int rounded = 0;
            if (edge == AbEdge.None)
            {
                if (info.IsRegistered)
                {
                    Interop.SHAppBarMessage((int)Interop.AppBarMessages.Remove, ref abd);
                    HwndSource.FromHwnd(abd.hWnd).RemoveHook(info.WndProc);
                    info.IsRegistered = false;
                }

                // Dropping the entry means the next docking starts from a fresh RegisterInfo and
                // registers with the shell again.
                RegisteredWindowInfo.Remove(appbarWindow);

                Interop.DwmSetWindowAttribute(abd.hWnd, (int)Interop.DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE, ref rounded, 4);
                Interop.DwmSetWindowAttribute(abd.hWnd, (int)Interop.DWMWINDOWATTRIBUTE.DWMWA_BORDER_COLOR, ref rounded, 4);
            }
            else
            {
                if (!info.IsRegistered)
                {
                    info.IsRegistered = true;
                    // RegisterWindowMessage returns the same id for the same string. The shell's
                    // callbacks arrive as that message, and WndProc recognises them by CallbackId.
                    info.CallbackId = Interop.RegisterWindowMessage("AppBarMessage");
                    abd.uCallbackMessage = info.CallbackId;
                    Interop.SHAppBarMessage((int)Interop.AppBarMessages.New, ref abd);
                    // Added only on first registration, guarded by IsRegistered.
                    HwndSource.FromHwnd(abd.hWnd).AddHook(new HwndSourceHook(info.WndProc));
                }


                // Docked windows are borderless and fixed-size, and topmost unless told otherwise.
                // The originals kept in RegisterInfo are not put back here.
                appbarWindow.WindowStyle = WindowStyle.None;
                appbarWindow.ResizeMode = ResizeMode.NoResize;
                appbarWindow.Topmost = topMost;
                rounded = 2;
                // The last argument is the byte size of the int value passed by reference.
                Interop.DwmSetWindowAttribute(abd.hWnd, (int)Interop.DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE, ref rounded, 4);
                Interop.DwmSetWindowAttribute(abd.hWnd, (int)Interop.DWMWINDOWATTRIBUTE.DWMWA_BORDER_COLOR, ref rounded, 4);

                AbSetPos(info, appbarWindow, childElement, out outRect, inRect);
            }
        }

        public static void DoResize(Window appbarWindow, Rect rect)
        {
            Console.WriteLine("resize");
            Console.WriteLine(rect);
            appbarWindow.Width = rect.Width;
            appbarWindow.Height = rect.Height;
            appbarWindow.Top = rect.Top;
            appbarWindow.Left = rect.Left;
        }
        private static void AbSetPos(RegisterInfo info, Window appbarWindow, FrameworkElement childElement  , 
            out Rect outRect, Rect? inRect = null)
        {
            Console.WriteLine(inRect);
            // Fill out the rest of the AppBarData structure, and ask the system for the screen space
            Interop.Appbardata abd = new Interop.Appbardata();
            abd.cbSize = Marshal.SizeOf(abd);
            abd.hWnd = new WindowInteropHelper(appbarWindow).Handle;
            abd.uEdge = (int)info.Edge;

            //compensations for different dpi scales
            Matrix toDevice = PresentationSource.FromVisual(appbarWindow).CompositionTarget.TransformToDevice;
            Matrix fromDevice = PresentationSource.FromVisual(appbarWindow).CompositionTarget.TransformFromDevice;

            //sizePx - real size of the element, or of the window, in pixels
            Vector sizePx = childElement != null ? toDevice.Transform(new Vector(childElement.ActualWidth, childElement.ActualHeight)) :
                toDevice.Transform(new Vector(appbarWindow.ActualWidth, appbarWindow.ActualHeight));

            //correction for bug in public static Rect WorkingArea { get; } class
            // The monitor work area is already in device pixels, the unit the shell takes.
            Rect wa = GetActualWorkArea(info, appbarWindow as MainWindow);

            Console.WriteLine(wa);

            
            // Top and bottom span the whole monitor work area, whichever edge is used.
            abd.rc.top = (int)wa.Top;
            abd.rc.bottom = (int)wa.Bottom;

            // On the left edge the strip runs from the work-area left edge over the element's
            // pixel width. Left 0 and width 300 gives 0 to 300.
            if (abd.uEdge == (int)Interop.ABEdge.ABE_LEFT)
            {
                abd.rc.left = (int)(wa.Left);
                abd.rc.right = abd.rc.left + (int)Math.Round(sizePx.X);
            }
            else
            {
                abd.rc.right = (int)wa.Right;
                abd.rc.left = abd.rc.right - (int)Math.Round(sizePx.X);
            }

            // Query the system for an approved size and position. 
            Interop.SHAppBarMessage((int)Interop.AppBarMessages.Query, ref abd);

            // Pass the final bounding rectangle to the system. 
            Interop.SHAppBarMessage((int)Interop.AppBarMessages.Set, ref abd);

            // Converts the shell's approved rect back to logical units. The width is taken as
            // absolute in case right lies left of left.
            Point posReal = fromDevice.Transform(new Point(abd.rc.left, abd.rc.top));
            Vector sizeReal = fromDevice.Transform(new Vector(abd.rc.right - abd.rc.left, abd.rc.bottom - abd.rc.top));
            info.DockedSize = new Rect(posReal, new Size(sizeReal.X > 0 ? sizeReal.X : -sizeReal.X, sizeReal.Y));

            // A caller-supplied rect overrides the approved one in what is stored and returned.
            if(inRect.HasValue)
            {
                info.DockedSize = inRect.Value;
            }

            outRect = info.DockedSize.Value;
        }

        private static Rect GetActualWorkArea(RegisterInfo info, MainWindow window)
        {
            IntPtr windowHandle = new WindowInteropHelper(info.Window).Handle;
            // Uses the work area of the monitor holding the window, or of the primary monitor when
            // the window is on none.
            var workArea = GetMonitorWorkArea(Interop.MonitorFromWindow(windowHandle, Interop.MonitorDefaultTo.MONITOR_DEFAULTTOPRIMARY));

            return new Rect(new Point(workArea.left, workArea.top), new Point(workArea.right, workArea.bottom));
        }

        private static Interop.Rect GetMonitorWorkArea(IntPtr hMonitor)
        {
            Interop.MONITORINFO monitorInfo = new Interop.MONITORINFO();
            monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);

            Interop.GetMonitorInfo(hMonitor, ref monitorInfo);

            return monitorInfo.rcWork;
        }
    }
}
