// Stand-in for the rest of the application: which global project properties are currently invalid.
using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    [Flags]
    public enum GlobalPropertiesStatus
    {
        Valid = 0,
        ProjectProtectionInvalid = 1,
        ApplicationProtectionInvalid = 2
    }
}
