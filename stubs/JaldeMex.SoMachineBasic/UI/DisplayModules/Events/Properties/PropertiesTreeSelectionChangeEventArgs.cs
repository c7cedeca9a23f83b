// Stand-in for the rest of the application: PropertiesTreeSelectionChangeEventArgs: the properties item to show.
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public class PropertiesTreeSelectionChangeEventArgs : EventArgs
    {
        public PropertiesTreeItemType PropertiesTreeItemType { get; set; }
    }
}
