// Stand-in for the rest of the application: HelpSectionEventArgs, the help section a help target gives for an element.
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class HelpSectionEventArgs : EventArgs
    {
        public string SectionId { get; set; }
    }
}
