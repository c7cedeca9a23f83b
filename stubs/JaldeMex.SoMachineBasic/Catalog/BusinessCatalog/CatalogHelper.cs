// Stand-in for the rest of the application: tells the family of a catalogue item.
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    public static class CatalogHelper
    {
        public static bool IsController(CatalogueItem item)
        {
            return item != null && item.Family == "M221";
        }

        // The controllers of the Xintu edition of the product.
        public static bool IsXintuCpu(this CatalogueItem item)
        {
            return IsController(item) && new Services.ProductVersionProviderService.ProductVersionProvider().IsXintuVersion();
        }

        public static bool IsTM2(this CatalogueItem item)
        {
            return item != null && item.Family == "TM2";
        }

        public static bool IsTM3(this CatalogueItem item)
        {
            return item != null && item.Family == "TM3";
        }
    }
}
