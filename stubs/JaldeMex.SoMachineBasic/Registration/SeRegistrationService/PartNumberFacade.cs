// Stand-in for the rest of the application: PartNumberFacade, the part number of the registered licence.
namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistrationService
{
    public class PartNumberFacade
    {
        public PartNumberDecorator Decorator { get; } = new PartNumberDecorator();
    }
}
