// Stand-in for the rest of the application: VersioningController, whether the versioning password of the connection was given.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    public class VersioningController
    {
        public bool IsPasswordUnlocked { get; set; }
    }
}
