// Stand-in for the rest of the application: IStartPageCommissioningView, the product information shown on the commissioning start page.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning
{
    public interface IStartPageCommissioningView
    {
        string StartPageApplicationCode { get; set; }

        string StartPageApplicationName { get; set; }

        string StartPageSoftwareFamily { get; set; }

        string StartPageProductRange { get; set; }

        string ApplicationVersion { get; set; }
    }
}
