// Stand-in for the rest of the application: the supported languages and the preferred one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class LanguageHelper
    {
        public static IEnumerable<Language> AllLanguages { get; } = new[] { "en-US", "fr-FR", "de-DE", "es-ES", "it-IT", "zh-CN" }
            .Select(code => new Language(code))
            .ToArray();

        // The saved setting, else the current UI culture when supported, else en-US.
        public static CultureInfo RetrievePreferedLanguage()
        {
            var language = Find(UserSettings.Instance.Language) ?? Find(CultureInfo.CurrentUICulture.Name) ?? GetLanguage("en-US");
            return new CultureInfo(language.Code);
        }

        // The language of the given culture name (exact, else same two-letter language), else en-US.
        public static Language GetLanguage(string cultureName)
        {
            return Find(cultureName) ?? AllLanguages.First();
        }

        private static Language Find(string cultureName)
        {
            if (string.IsNullOrEmpty(cultureName))
            {
                return null;
            }

            return AllLanguages.FirstOrDefault(l => string.Equals(l.Code, cultureName, StringComparison.OrdinalIgnoreCase))
                ?? AllLanguages.FirstOrDefault(l => cultureName.Length >= 2 && string.Equals(l.Code.Substring(0, 2), cultureName.Substring(0, 2), StringComparison.OrdinalIgnoreCase));
        }

        public class Language
        {
            public Language(string code)
            {
                Code = code;
            }

            public string Code { get; }

            // Contact page of the maker's site in this language.
            public string Contact
            {
                get { return "https://www.jaldemex.com/" + Code.ToLowerInvariant() + "/contact"; }
            }
        }
    }
}
