// Stand-in for the rest of the application: knows which program elements are function blocks.
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    public class FunctionBlockFactoryManager
    {
        public static FunctionBlockFactoryManager Instance { get; } = new FunctionBlockFactoryManager();

        public bool IsFunctionBlock(ProgramElementTypes elementType)
        {
            return elementType >= ProgramElementTypes.Timer;
        }
    }
}
