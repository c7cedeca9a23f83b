// Stand-in for the rest of the application: the answers a question dialog offers (combinable) and returns.
using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    [Flags]
    public enum QuestionResponses
    {
        Yes = 1,
        No = 2,
        Cancel = 4,
        Ok = 8
    }
}
