// Stand-in for the rest of the application: LadderElementViewModel, a ladder contact, coil or step.
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    public class LadderElementViewModel
    {
        public ProgramElementTypes ElementType { get; set; }
    }
}
