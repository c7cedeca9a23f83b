// Stand-in for the rest of the application: the user's folders of the application.
using System;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    public static class ApplicationPathHelper
    {
        // The folder where the user keeps example projects; created when missing.
        public static string GetUserTemplatesPath()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SoMachine Basic", "Templates");
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
