// Stand-in for the maker's frameworks: LicenseAgreement, the licence text file of one language.
using System.Globalization;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class LicenseAgreement
    {
        public LicenseAgreement(CultureInfo culture, NeutralObject<string> name, FileInfo file)
        {
            Culture = culture;
            Name = name;
            File = file;
        }

        public CultureInfo Culture { get; }

        public NeutralObject<string> Name { get; }

        public FileInfo File { get; }
    }
}
