// Stand-in for the rest of the application: strongly-typed access to the business texts, kept in Common/CommonResources/LocalizationResources.resx.
namespace JaldeMex.Automation.SoMachineBasic.Business.Resources
{
    public class LocalizationResources
    {
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get { return Common.CommonResources.LocalizationResources.ResourceManager; }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string DtdProhibitedErrorMessage
        {
            get { return ResourceManager.GetString("DtdProhibitedErrorMessage", Culture); }
        }

        public static string Error
        {
            get { return ResourceManager.GetString("Error", Culture); }
        }

        public static string InvalidFilePath
        {
            get { return ResourceManager.GetString("InvalidFilePath", Culture); }
        }

        public static string dlgMsgAlreadyOpennedProject
        {
            get { return ResourceManager.GetString("dlgMsgAlreadyOpennedProject", Culture); }
        }
    }
}
