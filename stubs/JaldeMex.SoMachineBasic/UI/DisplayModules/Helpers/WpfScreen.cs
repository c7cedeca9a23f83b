// Stand-in for the rest of the application: WpfScreen, the bounds and working area of the screen showing a window, in WPF units.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class WpfScreen
    {
        private WpfScreen(Rect deviceBounds, Rect workingArea)
        {
            DeviceBounds = deviceBounds;
            WorkingArea = workingArea;
        }

        public Rect DeviceBounds { get; private set; }

        public Rect WorkingArea { get; private set; }

        public static WpfScreen GetWpfScreen(Window window)
        {
            var info = new MonitorInfo { Size = Marshal.SizeOf(typeof(MonitorInfo)) };
            GetMonitorInfo(MonitorFromWindow(new WindowInteropHelper(window).Handle, 2), ref info);
            var source = PresentationSource.FromVisual(window);
            var toWpf = source != null && source.CompositionTarget != null ? source.CompositionTarget.TransformFromDevice : Matrix.Identity;
            return new WpfScreen(ToRect(info.Monitor, toWpf), ToRect(info.Work, toWpf));
        }

        public static Rect GetTaskbarPosition()
        {
            NativeRect rect;
            return GetWindowRect(FindWindow("Shell_TrayWnd", null), out rect) ? ToRect(rect, Matrix.Identity) : Rect.Empty;
        }

        private static Rect ToRect(NativeRect rect, Matrix toWpf)
        {
            return new Rect(toWpf.Transform(new Point(rect.Left, rect.Top)), toWpf.Transform(new Point(rect.Right, rect.Bottom)));
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr monitor, ref MonitorInfo info);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hwnd, out NativeRect rect);

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MonitorInfo
        {
            public int Size;
            public NativeRect Monitor;
            public NativeRect Work;
            public int Flags;
        }
    }
}
