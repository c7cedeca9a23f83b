// Stand-in for the rest of the application: reads the global properties status.
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public static class MessageLevelConvert
    {
        public static bool IsProjectProtectionInvalid(GlobalPropertiesStatus status)
        {
            return (status & GlobalPropertiesStatus.ProjectProtectionInvalid) != 0;
        }

        public static bool IsApplicationProtectionInvalid(GlobalPropertiesStatus status)
        {
            return (status & GlobalPropertiesStatus.ApplicationProtectionInvalid) != 0;
        }
    }
}
