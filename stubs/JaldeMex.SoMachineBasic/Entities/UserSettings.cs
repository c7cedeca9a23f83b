// Stand-in for the rest of the application: the user's settings, loaded and saved by UserDataHelper.
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public class UserSettings
    {
        public static UserSettings Instance { get; } = new UserSettings();

        // "Silent", "Advisory" or "Error".
        public string DllVerifierLevel { get; set; }

        // Culture code of the preferred language, e.g. "fr-FR"; empty when never chosen.
        public string Language { get; set; }

        public bool InvertHelpShortcut { get; set; }

        public DateTime LastLicenseCheck { get; set; }
    }
}
