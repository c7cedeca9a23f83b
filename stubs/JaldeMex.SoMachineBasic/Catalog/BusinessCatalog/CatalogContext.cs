// Stand-in for the rest of the application: CatalogContext.
namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    public class CatalogContext
    {
    }
}
