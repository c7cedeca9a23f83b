// Stand-in for the rest of the application: the code generator; initializing it only marks the compiler ready.
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    public class AsyncCodeGeneratorService : IAsyncCodeGeneratorService, IDisposable
    {
        private readonly ILogger _logger = LoggerManager.Get("CodeGenerator");

        public bool IsCompilerInitialized { get; private set; }

        public void InitCompiler()
        {
            IsCompilerInitialized = true;
            _logger.LogInfo("Compiler initialized");
        }

        public void Dispose()
        {
            IsCompilerInitialized = false;
            _logger.LogInfo("Code generator released");
        }
    }
}
