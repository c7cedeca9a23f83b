// Stand-in for the rest of the application: PartNumberDecorator; the product is never registered, so it has no part number.
namespace JaldeMex.Automation.SoMachineBasic.Registration.SeRegistrationService
{
    public class PartNumberDecorator
    {
        public string PartNumber { get; } = string.Empty;
    }
}
