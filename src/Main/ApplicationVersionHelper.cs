using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Main
{
    /// <summary>
    /// This class gets standards information relative to the application version
    /// </summary>
    public class ApplicationVersionHelper
    {
        /// <summary>
        /// These separators format the text as "&lt;version&gt;[ EL] &lt;release&gt; build &lt;last
        /// file-version part&gt;".
        /// </summary>
        private const string BuildSeparator = " build ";
        private const string XintuPostfix = " EL";

        #region Methods

        /// <summary>
        /// Gets the application version
        /// </summary>
        /// <returns>The application version</returns>
        public static string GetApplicationVersion()
        {
            // Returns null if the key is missing from appSettings. The string concatenation
            // further down then treats it as empty.
            return ConfigurationManager.AppSettings.Get("Application.Version");
        }

        /// <summary>
        /// Gets the application release number
        /// </summary>
        /// <returns>The application release number</returns>
        public static string GetApplicationRelease()
        {
            return ConfigurationManager.AppSettings.Get("Application.Release");
        }

        /// <summary>
        /// Gets the complete application version
        /// </summary>
        /// <returns>The complete application version for the visualisation window</returns>
        public static string GetCompleteApplicationVersion()
        {
            // First throws if no loaded assembly's full name contains "MainApplication". Only the
            // first match is used.
            string buildVersion = (from assembly in AppDomain.CurrentDomain.GetAssemblies()
                                   where assembly.FullName.Contains("MainApplication")
                                   select GetFileVersion(assembly)).First().ToString();

            string displayedApplicationVersion = GetApplicationVersion();

            IProductVersionProvider productVersionProvider = new ProductVersionProvider();
            // Version marker suffix, added before the release number.
            if (productVersionProvider.IsXintuVersion())
            {
                displayedApplicationVersion += XintuPostfix;
            }
            displayedApplicationVersion += " " + GetApplicationRelease() + BuildSeparator + buildVersion.Split(new char[] { '.' }).Last();

            return displayedApplicationVersion;
        }

        /// <summary>
        /// Gets the application build version
        /// </summary>
        /// <param name="assembly">The current assembly to inspect</param>
        /// <returns>The build version</returns>
        public static System.Version GetFileVersion(Assembly assembly)
        {
            // Any failure falls back to version 0.0, so the build number shown becomes "0".
            try
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (attributes.Length > 0)
                {
                    // The file version attribute is preferred over the assembly version. A
                    // non-numeric value fails Parse and lands in the catch.
                    return System.Version.Parse((attributes[0] as AssemblyFileVersionAttribute).Version);
                }

                return assembly.GetName().Version;
            }
            catch (Exception)
            {
                return new System.Version();
            }
        }

        #endregion
    }
}
