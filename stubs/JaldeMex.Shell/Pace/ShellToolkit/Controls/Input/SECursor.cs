// Stand-in for the maker's frameworks: sets the application-wide override cursor from any thread.
using System;
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    public static class SECursor
    {
        private static Cursor _overrideCursor;

        public static Cursor OverrideCursor
        {
            get { return _overrideCursor; }
            set
            {
                _overrideCursor = value;
                var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    Mouse.OverrideCursor = value;
                }
                else
                {
                    dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = _overrideCursor));
                }
            }
        }
    }
}
