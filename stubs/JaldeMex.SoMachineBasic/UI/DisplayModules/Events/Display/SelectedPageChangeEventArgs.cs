// Stand-in for the rest of the application: SelectedPageChangeEventArgs: the display page to show.
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class SelectedPageChangeEventArgs : EventArgs
    {
        public SelectedPageChangeEventArgs(ApplicationOwnerType ownerType)
        {
            OwnerType = ownerType;
        }

        public ApplicationOwnerType OwnerType { get; private set; }
    }
}
