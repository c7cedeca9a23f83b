// Stand-in for the rest of the application: LadderFunctionBlockViewModel, a ladder function block and the element it places.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    public class LadderFunctionBlockViewModel
    {
        public LadderFunctionBlockViewModel(LadderElementViewModel entity)
        {
            Entity = entity;
        }

        public LadderElementViewModel Entity { get; private set; }
    }
}
