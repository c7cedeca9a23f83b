// Stand-in for the rest of the application: the background code generator (the controller program compiler).
namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    public interface IAsyncCodeGeneratorService
    {
        bool IsCompilerInitialized { get; }

        void InitCompiler();
    }
}
