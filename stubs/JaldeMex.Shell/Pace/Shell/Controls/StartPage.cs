// Stand-in for the maker's frameworks: StartPage, the window's start page, holding the options view, recent files, components and licence agreement the window hands it.
using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class StartPage : ContentControl
    {
        public Eula Eula { get; set; }

        public bool CanClose { get; set; }

        public object Options { get; set; }

        public IEnumerable<string> RecentFiles { get; set; }

        public IEnumerable<Component> Components { get; set; }
    }
}
