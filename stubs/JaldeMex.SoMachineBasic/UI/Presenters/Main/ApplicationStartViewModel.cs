// Stand-in for the rest of the application: ApplicationStartViewModel, the licence state and the about box of the start page.
using System;
using System.Reflection;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    public class ApplicationStartViewModel
    {
        // The licence cannot be registered in this stand-in.
        public bool IsRegistered
        {
            get { return false; }
        }

        public void AboutCommandExecute()
        {
            var name = Assembly.GetEntryAssembly()?.GetName() ?? Assembly.GetExecutingAssembly().GetName();
            MessageBox.Show(name.Name + " " + name.Version + Environment.NewLine + "Not registered", "About", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
