// Stand-in for the rest of the application: RelayCommand, the toolkit's command running the delegates it is given.
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public class RelayCommand : JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand
    {
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
