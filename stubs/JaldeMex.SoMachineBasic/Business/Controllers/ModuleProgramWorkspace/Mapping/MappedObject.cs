// Stand-in for the rest of the application: MappedObject, a controller object known by its address.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    public class MappedObject
    {
        public MappedObject(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }
}
