// Stand-in for the rest of the application: a small fixed catalogue of controllers and extension modules.
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public class CatalogueService : ICatalogueService
    {
        private static readonly CatalogueItem[] Items =
            new[] { "TM221CE16R", "TM221CE16T", "TM221CE24R", "TM221CE24T", "TM221CE40R", "TM221CE40T", "TM221C16R", "TM221C24T", "TM221C40R", "TM221ME16R", "TM221ME32TK" }
                .Select(r => new CatalogueItem(r, "M221"))
                .Concat(new[] { "TM3DI16", "TM3DQ16R", "TM3AI4", "TM3AQ2" }.Select(r => new CatalogueItem(r, "TM3")))
                .Concat(new[] { "TM2DDI8DT", "TM2DRA8RT", "TM2AMI2HT" }.Select(r => new CatalogueItem(r, "TM2")))
                .ToArray();

        public CatalogueItem GetCatalogueItem(string reference)
        {
            return Items.FirstOrDefault(i => string.Equals(i.Reference, reference, StringComparison.OrdinalIgnoreCase));
        }
    }
}
