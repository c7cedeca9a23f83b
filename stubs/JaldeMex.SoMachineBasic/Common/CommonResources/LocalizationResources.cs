// Stand-in for the rest of the application: strongly-typed access to the English texts of LocalizationResources.resx.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    public class LocalizationResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly));
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string AllTypes
        {
            get { return ResourceManager.GetString("AllTypes", Culture); }
        }

        public static string ApplicationTitleTemplateOld
        {
            get { return ResourceManager.GetString("ApplicationTitleTemplateOld", Culture); }
        }

        public static string BackupFilesFoundTitle
        {
            get { return ResourceManager.GetString("BackupFilesFoundTitle", Culture); }
        }

        public static string FilterProject
        {
            get { return ResourceManager.GetString("FilterProject", Culture); }
        }

        public static string FilterSampleProject
        {
            get { return ResourceManager.GetString("FilterSampleProject", Culture); }
        }

        public static string HeaderBarApplicationName
        {
            get { return ResourceManager.GetString("HeaderBarApplicationName", Culture); }
        }

        public static string HeaderBarProjectName
        {
            get { return ResourceManager.GetString("HeaderBarProjectName", Culture); }
        }

        public static string MacroCanopenCheckboxMessage
        {
            get { return ResourceManager.GetString("MacroCanopenCheckboxMessage", Culture); }
        }

        public static string MacroComCheckboxMessage
        {
            get { return ResourceManager.GetString("MacroComCheckboxMessage", Culture); }
        }

        public static string MacroDriveCheckboxMessage
        {
            get { return ResourceManager.GetString("MacroDriveCheckboxMessage", Culture); }
        }

        public static string MacroTwidoConversionMessage
        {
            get { return ResourceManager.GetString("MacroTwidoConversionMessage", Culture); }
        }

        public static string PrintPreview
        {
            get { return ResourceManager.GetString("PrintPreview", Culture); }
        }

        public static string PrintSettings
        {
            get { return ResourceManager.GetString("PrintSettings", Culture); }
        }

        public static string TwidoFilterOldProject
        {
            get { return ResourceManager.GetString("TwidoFilterOldProject", Culture); }
        }

        public static string TwidoSoftFilterOldProject
        {
            get { return ResourceManager.GetString("TwidoSoftFilterOldProject", Culture); }
        }

        public static string TwidoXarFilterOldProject
        {
            get { return ResourceManager.GetString("TwidoXarFilterOldProject", Culture); }
        }

        public static string dlgCanNotOverwriteAnExampleProject
        {
            get { return ResourceManager.GetString("dlgCanNotOverwriteAnExampleProject", Culture); }
        }

        public static string errorMessageConnectionToGatewayFails
        {
            get { return ResourceManager.GetString("errorMessageConnectionToGatewayFails", Culture); }
        }

        public static string errorTitleConnectionToGatewayFails
        {
            get { return ResourceManager.GetString("errorTitleConnectionToGatewayFails", Culture); }
        }

        public static string labelSystemSettings
        {
            get { return ResourceManager.GetString("labelSystemSettings", Culture); }
        }

        public static string StartPageApplicationName
        {
            get { return ResourceManager.GetString("StartPageApplicationName", Culture); }
        }

        public static string StartPageLicencePrint
        {
            get { return ResourceManager.GetString("StartPageLicencePrint", Culture); }
        }

        public static string StartPageProductRange
        {
            get { return ResourceManager.GetString("StartPageProductRange", Culture); }
        }

        public static string StartPageSoftwareFamily
        {
            get { return ResourceManager.GetString("StartPageSoftwareFamily", Culture); }
        }

        public static string btnHelp
        {
            get { return ResourceManager.GetString("btnHelp", Culture); }
        }

        public static string btnHelpToolTip
        {
            get { return ResourceManager.GetString("btnHelpToolTip", Culture); }
        }

        public static string gatewayServiceNotRunningMessage
        {
            get { return ResourceManager.GetString("gatewayServiceNotRunningMessage", Culture); }
        }

        public static string lblSampleButtonText
        {
            get { return ResourceManager.GetString("lblSampleButtonText", Culture); }
        }

        public static string lblSampleButtonToolTip
        {
            get { return ResourceManager.GetString("lblSampleButtonToolTip", Culture); }
        }

        public static string lblTutorialButtonText
        {
            get { return ResourceManager.GetString("lblTutorialButtonText", Culture); }
        }

        public static string lblTutorialButtonToolTip
        {
            get { return ResourceManager.GetString("lblTutorialButtonToolTip", Culture); }
        }

        public static string msgExcRegistration
        {
            get { return ResourceManager.GetString("msgExcRegistration", Culture); }
        }

        public static string titleExcRegistration
        {
            get { return ResourceManager.GetString("titleExcRegistration", Culture); }
        }

        public static string warningMessageTitle
        {
            get { return ResourceManager.GetString("warningMessageTitle", Culture); }
        }
    }
}
