// Stand-in for the maker's signature platform: the outcome of one failed module check, as the service reports it.
using System.IO;

namespace JaldeMex.Platform.DigitalSignatures
{
    public interface IVerificationResult
    {
        /// <summary>The module that was checked.</summary>
        FileInfo FileInfo { get; }

        /// <summary>True when the embedded core list names this file.</summary>
        bool CoreSystemFile { get; }
    }
}
