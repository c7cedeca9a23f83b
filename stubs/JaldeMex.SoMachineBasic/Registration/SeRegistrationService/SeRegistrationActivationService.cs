// Stand-in for the rest of the application: SeRegistrationActivationService, tells its listeners when a registration succeeded.
using System;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistrationService
{
    public class SeRegistrationActivationService
    {
        public event EventHandler ActivationSucceeded;

        public void RaiseActivationSucceeded()
        {
            ActivationSucceeded?.Invoke(this, EventArgs.Empty);
        }
    }
}
