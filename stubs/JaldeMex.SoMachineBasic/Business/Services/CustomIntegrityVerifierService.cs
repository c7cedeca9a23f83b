// Stand-in for the rest of the application: CustomIntegrityVerifierService, keeps the verified additional help files (the system user guides).
using System.Collections.Generic;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public static class CustomIntegrityVerifierService
    {
        public static IEnumerable<FileInfo> AddtionalChmFiles { get; set; }
    }
}
