// Stand-in for the maker's signature platform: the plain result object the service raises for a module that did not verify.
using System.IO;

namespace JaldeMex.Platform.DigitalSignatures
{
    internal sealed class VerificationResult : IVerificationResult
    {
        public VerificationResult(FileInfo fileInfo, bool coreSystemFile)
        {
            FileInfo = fileInfo;
            CoreSystemFile = coreSystemFile;
        }

        public FileInfo FileInfo { get; }
        public bool CoreSystemFile { get; }
    }
}
