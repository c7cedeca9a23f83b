// Stand-in for the rest of the application: ICatalogueService.
namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public interface ICatalogueService
    {
    }
}
