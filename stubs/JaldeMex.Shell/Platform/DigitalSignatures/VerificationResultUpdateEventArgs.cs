// Stand-in for the maker's signature platform: carries a failed result to InvalidVerificationResult subscribers.
using System;

namespace JaldeMex.Platform.DigitalSignatures
{
    public class VerificationResultUpdateEventArgs : EventArgs
    {
        public VerificationResultUpdateEventArgs(IVerificationResult verificationResult)
        {
            VerificationResult = verificationResult;
        }

        public IVerificationResult VerificationResult { get; }
    }
}
