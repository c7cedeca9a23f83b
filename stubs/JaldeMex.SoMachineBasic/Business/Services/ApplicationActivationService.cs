// Stand-in for the rest of the application: the licence activation; this stand-in makes no key and is never activated.
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public class ApplicationActivationService : IApplicationActivationService, IDisposable
    {
        public Registration.SeRegistrationService.PartNumberFacade PartNumberFacade { get; } = new Registration.SeRegistrationService.PartNumberFacade();

        public object BaseService { get; } = new Registration.SeRegistrationService.SeRegistrationActivationService();

        public void Dispose()
        {
            LoggerManager.Get("ApplicationActivationService").LogInfo("Activation service released (not activated)");
        }
    }
}
