// Stand-in for the rest of the application: TextBoxEditionModeEventArgs, tells that a text box enters or leaves edition.
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    public class TextBoxEditionModeEventArgs : EventArgs
    {
        public TextBoxEditionModeEventArgs(string suspendReason, bool editionMode)
        {
            SuspendReason = suspendReason;
            EditionMode = editionMode;
        }

        public string SuspendReason { get; private set; }

        public bool EditionMode { get; private set; }
    }
}
