// Stand-in for the rest of the application: ProgramTreeSelectionChangeEventArgs: the program item to show.
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramTreeSelectionChangeEventArgs : EventArgs
    {
        public ProgramTreeItemType ProgramTreeItemType { get; set; }
    }
}
