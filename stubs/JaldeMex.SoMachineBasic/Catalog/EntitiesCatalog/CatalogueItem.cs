// Stand-in for the rest of the application: an entry of the hardware catalogue.
namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    public class CatalogueItem
    {
        public CatalogueItem(string reference, string family)
        {
            Reference = reference;
            Family = family;
        }

        public string Reference { get; }

        // "M221" (controller), "TM2" or "TM3" (extension modules).
        public string Family { get; }
    }
}
