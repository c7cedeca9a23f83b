// Stand-in for the rest of the application: ClipboardListenerService, follows the clipboard of the window so paste commands update.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public class ClipboardListenerService
    {
        private const int ClipboardUpdate = 0x031D;

        private readonly Window _window;
        private HwndSource _source;

        public ClipboardListenerService(Window window)
        {
            _window = window;
        }

        // While listening, each clipboard change makes the commands (paste) check again whether they can run.
        public void StartListening()
        {
            _source = HwndSource.FromHwnd(new WindowInteropHelper(_window).Handle);
            if (_source != null)
            {
                _source.AddHook(WndProc);
                AddClipboardFormatListener(_source.Handle);
            }
        }

        public void StopListening()
        {
            if (_source != null)
            {
                RemoveClipboardFormatListener(_source.Handle);
                _source.RemoveHook(WndProc);
                _source = null;
            }
        }

        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == ClipboardUpdate)
            {
                CommandManager.InvalidateRequerySuggested();
            }

            return IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);
    }
}
