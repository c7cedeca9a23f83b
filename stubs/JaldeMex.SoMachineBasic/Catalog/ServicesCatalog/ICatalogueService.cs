// Stand-in for the rest of the application: looks devices up in the hardware catalogue.
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public interface ICatalogueService
    {
        CatalogueItem GetCatalogueItem(string reference);
    }
}
