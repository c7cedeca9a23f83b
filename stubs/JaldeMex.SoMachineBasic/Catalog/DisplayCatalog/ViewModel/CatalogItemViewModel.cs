// Stand-in for the rest of the application: a catalogue entry as shown in the catalogue list.
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog.ViewModel
{
    public class CatalogItemViewModel
    {
        public CatalogItemViewModel(CatalogueItem item)
        {
            Reference = item.Reference;
        }

        public string Reference { get; }
    }
}
