// Stand-in for the maker's signature platform: settings the caller passes to the service; they are recorded and logged, no setting skips a check.
using JaldeMex.Platform.DigitalSignatures.Common;

namespace JaldeMex.Platform.DigitalSignatures
{
    public class DigitalSignatureConfiguration
    {
        /// <summary>How loudly the caller means to report failures. The caller shows the popups; every module is checked at every level.</summary>
        public SignatureVerificationWarningLevel WarningLevel { get; set; } = SignatureVerificationWarningLevel.Error;

        /// <summary>Recorded as the caller set it. Keys from the constructor and from the core list are always both allowed.</summary>
        public bool ConsiderShellExtensionKeys { get; set; }

        /// <summary>Where the service writes its log; without one it writes the log file the environment names.</summary>
        public IDigitalSignaturesLogger Logger { get; set; }
    }
}
