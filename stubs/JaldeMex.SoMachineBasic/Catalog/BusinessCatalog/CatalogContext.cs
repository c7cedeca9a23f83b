// Stand-in for the rest of the application: catalogue-wide switches.
namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    public static class CatalogContext
    {
        // False when an external launcher drives the application: catalogue items cannot be dragged.
        public static bool ActivateDragAndDrop { get; set; }
    }
}
