// Stand-in for the rest of the application: reads the edition from the "ProductVersion" appSetting ("Xintu" for that edition).
using System.Configuration;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    public class ProductVersionProvider : IProductVersionProvider
    {
        public bool IsXintuVersion()
        {
            return ConfigurationManager.AppSettings["ProductVersion"] == "Xintu";
        }
    }
}
