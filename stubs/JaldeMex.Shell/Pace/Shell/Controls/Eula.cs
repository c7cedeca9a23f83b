// Stand-in for the maker's frameworks: Eula, the licence agreements offered on the start page, one per language.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class Eula
    {
        private readonly List<LicenseAgreement> _licenses = new List<LicenseAgreement>();

        public Eula(LicenseAgreement defaultLicense)
        {
            _licenses.Add(defaultLicense);
        }

        public void AddLicense(LicenseAgreement license)
        {
            _licenses.Add(license);
        }
    }
}
