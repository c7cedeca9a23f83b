// Stand-in for the maker's signature platform: the warning level the caller chose; it is recorded only and never disables a check.
namespace JaldeMex.Platform.DigitalSignatures
{
    public enum SignatureVerificationWarningLevel
    {
        Silent,
        Advisory,
        Error
    }
}
