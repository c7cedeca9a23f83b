// Stand-in for the rest of the application: the licence activation of the product.
namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public interface IApplicationActivationService
    {
        Registration.SeRegistrationService.PartNumberFacade PartNumberFacade { get; }

        object BaseService { get; }
    }
}
