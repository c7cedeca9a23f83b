// Stand-in for the rest of the application: tells which edition of the product runs.
namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    public interface IProductVersionProvider
    {
        bool IsXintuVersion();
    }
}
