// Stand-in for the rest of the application: one message of a report shown to the user.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public class ReportMessage
    {
        public ReportMessage(DeviceMessageLevel level, string message, int code, bool isAcknowledged)
        {
            Level = level;
            Message = message;
            Code = code;
            IsAcknowledged = isAcknowledged;
        }

        public DeviceMessageLevel Level { get; }

        public string Message { get; }

        public int Code { get; }

        public bool IsAcknowledged { get; }
    }
}
