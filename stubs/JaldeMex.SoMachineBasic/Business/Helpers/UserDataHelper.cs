// Stand-in for the rest of the application: loads and saves the user settings in an XML file of the user's application-data folder.
using System;
using System.IO;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class UserDataHelper
    {
        private static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeMex", "SoMachineBasic", "UserSettings.xml");

        public static void InitializeUserSettings()
        {
            var settings = UserSettings.Instance;
            if (!File.Exists(SettingsFile))
            {
                SaveUserSettings();
                return;
            }

            try
            {
                var root = XDocument.Load(SettingsFile).Root;
                settings.DllVerifierLevel = (string)root.Element("DllVerifierLevel");
                settings.Language = (string)root.Element("Language");
                settings.InvertHelpShortcut = (bool?)root.Element("InvertHelpShortcut") ?? false;
                settings.LastLicenseCheck = (DateTime?)root.Element("LastLicenseCheck") ?? DateTime.MinValue;
            }
            catch (Exception e)
            {
                LoggerManager.Get("UserDataHelper").LogError("Cannot read {0}: {1}", SettingsFile, e.Message);
            }
        }

        public static DateTime RetrieveLastLicenseCheck()
        {
            return UserSettings.Instance.LastLicenseCheck;
        }

        public static void StoreLastLicenseCheck(DateTime date)
        {
            UserSettings.Instance.LastLicenseCheck = date;
            SaveUserSettings();
        }

        public static bool RetrieveInvertHelpShortcut()
        {
            return UserSettings.Instance.InvertHelpShortcut;
        }

        public static void SaveUserSettings()
        {
            var settings = UserSettings.Instance;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                new XDocument(new XElement(
                    "UserSettings",
                    new XElement("DllVerifierLevel", settings.DllVerifierLevel ?? string.Empty),
                    new XElement("Language", settings.Language ?? string.Empty),
                    new XElement("InvertHelpShortcut", settings.InvertHelpShortcut),
                    new XElement("LastLicenseCheck", settings.LastLicenseCheck))).Save(SettingsFile);
            }
            catch (Exception e)
            {
                LoggerManager.Get("UserDataHelper").LogError("Cannot write {0}: {1}", SettingsFile, e.Message);
            }
        }
    }
}
