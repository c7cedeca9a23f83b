// Stand-in for the gateway service: a console that hosts the gateway and sends typed requests to the connected programs.
using System;
using System.IO;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.GatewayStandIn
{
    public static class Program
    {
        private const string Usage = "Commands: list | save ID | saveas ID FILE | close ID | device ID | change ID REFERENCE | state ID | show ID | quit";

        /// <summary>
        /// Arguments: [duplexPort] [spyPort]; the defaults are the ports of the program's App.config.
        /// </summary>
        public static void Main(string[] args)
        {
            var duplexPort = args.Length > 0 ? int.Parse(args[0]) : 8731;
            var spyPort = args.Length > 1 ? int.Parse(args[1]) : 8732;
            var gateway = new GatewayService();
            var host = gateway.Open(duplexPort, spyPort);
            Console.WriteLine("Gateway listening on ports {0} and {1}. {2}", duplexPort, spyPort, Usage);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Console.WriteLine(Execute(gateway, line));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: {0}", ex.Message);
                }
            }
            host.Abort();
        }

        /// <summary>
        /// Runs one typed command and returns the answer to print.
        /// </summary>
        public static string Execute(GatewayService gateway, string line)
        {
            var words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return Usage;
            }
            if (words[0] == "list")
            {
                return string.Join(Environment.NewLine, gateway.Programs.Select(p => string.Format("{0} pid={1} connected={2} heartbeats={3} {4}", p.Key, p.Value.ProcessId, p.Value.Connected, p.Value.HeartBeats, string.Join("; ", p.Value.Notifications))));
            }
            ConnectedProgram program;
            if (words.Length < 2 || !gateway.Programs.TryGetValue(Guid.Parse(words[1]), out program) || program.Callback == null)
            {
                return "Unknown program. " + Usage;
            }
            var callback = program.Callback;
            switch (words[0])
            {
                case "save":
                    return callback.SaveProject().ToString();
                case "saveas":
                    return callback.SaveProjectAs(new FileInfo(words[2])).ToString();
                case "close":
                    return callback.CloseProject().ToString();
                case "device":
                    return callback.GetDeviceType();
                case "change":
                    return callback.ChangeDeviceType(words[2]).ToString();
                case "state":
                    return callback.GetProjectState().ToString();
                case "show":
                    return callback.ShowDevice().ToString();
                default:
                    return Usage;
            }
        }
    }
}
