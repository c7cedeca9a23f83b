// Stand-in for the rest of the application: HelpSubscriptionHelper, opens the help section of the element under F1 (SoMachineBasic.chm beside the program).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public static class HelpSubscriptionHelper
    {
        private const string HelpFileName = "SoMachineBasic.chm";

        private static readonly Dictionary<Type, EventHandler<HelpSectionEventArgs>> Targets = new Dictionary<Type, EventHandler<HelpSectionEventArgs>>();
        private static readonly ILogger Logger = LoggerManager.Get("Help");

        public static void SubscribeF1ToHelp(Window window)
        {
            window.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.F1)
                {
                    e.Handled = true;
                    LaunchHelp(Mouse.DirectlyOver as DependencyObject ?? Keyboard.FocusedElement as DependencyObject ?? window);
                }
            };
        }

        public static void RegisterType(Type type, EventHandler<HelpSectionEventArgs> target)
        {
            Targets[type] = target;
        }

        public static void LaunchHelp(DependencyObject element)
        {
            for (var current = element ?? Keyboard.FocusedElement as DependencyObject; current != null; current = XamlHelper.GetParent(current))
            {
                EventHandler<HelpSectionEventArgs> target;
                if (Targets.TryGetValue(current.GetType(), out target))
                {
                    var args = new HelpSectionEventArgs();
                    target(current, args);
                    if (!string.IsNullOrEmpty(args.SectionId))
                    {
                        OpenHelp(args.SectionId);
                        return;
                    }
                }

                var sectionId = HelpProperty.GetSectionId(current);
                if (!string.IsNullOrEmpty(sectionId))
                {
                    OpenHelp(sectionId);
                    return;
                }
            }

            OpenHelp(null);
        }

        public static void StartHelpExecute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenHelp(null);
        }

        public static void OpenContextualHelpCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            LaunchHelp(Keyboard.FocusedElement as DependencyObject ?? sender as DependencyObject);
        }

        public static void OpenSystemUserGuidesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var guides = (CustomIntegrityVerifierService.AddtionalChmFiles ?? Enumerable.Empty<FileInfo>()).Where(f => f.Exists).ToList();
            if (guides.Count == 0)
            {
                Logger.LogWarn("No system user guide found");
            }

            foreach (var guide in guides)
            {
                Process.Start(guide.FullName);
            }
        }

        public static string GetTmHelpSection(string reference)
        {
            return "Hardware" + reference.Substring(0, Math.Min(4, reference.Length));
        }

        public static string GetCartridgeSection(string reference)
        {
            return "Cartridge" + reference;
        }

        private static void OpenHelp(string sectionId)
        {
            var helpFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HelpFileName);
            if (!File.Exists(helpFile))
            {
                Logger.LogWarn("Help file {0} not found, section {1} not shown", helpFile, sectionId);
                return;
            }

            if (string.IsNullOrEmpty(sectionId))
            {
                Process.Start(helpFile);
            }
            else
            {
                Process.Start("hh.exe", string.Format(CultureInfo.InvariantCulture, "\"ms-its:{0}::/{1}.htm\"", helpFile, sectionId));
            }
        }
    }
}
