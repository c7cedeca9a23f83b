// Stand-in for the rest of the application: SoRegBrick, the registration wizard; the licence is never valid and the wizard always fails.
using System;
using System.Diagnostics;

namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration
{
    public class SoRegBrick : IDisposable
    {
        public const uint Fail = 1;

        public enum LicenseState
        {
            NotRegistered,
            LicenseOk
        }

        public bool IsInitialized { get; private set; } = true;

        public LicenseState GetLicenseState()
        {
            return LicenseState.NotRegistered;
        }

        public uint ShowWizard()
        {
            Trace.TraceWarning("Registration is not available: the product stays not registered.");
            return Fail;
        }

        public void Dispose()
        {
            IsInitialized = false;
        }
    }
}
