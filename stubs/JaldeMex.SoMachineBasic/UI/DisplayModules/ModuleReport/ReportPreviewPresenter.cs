// Stand-in for the rest of the application: ReportPreviewPresenter, the lines of the project report or bill of materials.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    public class ReportPreviewPresenter
    {
        // The report of the current project, or its bill of materials when isBom.
        public ReportPreviewPresenter(bool isBom)
        {
            IsBom = isBom;
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var plc = project.HardwareConfiguration.Plc;
            var references = new[] { plc.Cpu.Reference }.Concat(IncludeExtensions || isBom ? plc.Extensions.Select(e => e.Reference) : Enumerable.Empty<string>());
            if (isBom)
            {
                Lines = references.GroupBy(r => r).Select(g => g.Count() + " x " + g.Key).ToList();
            }
            else
            {
                Lines = new[] { "Project: " + project.FullName, "Controller: " + plc.Cpu.Reference }.Concat(references.Skip(1).Select(r => "Extension: " + r)).ToList();
            }
        }

        // Set by the report configuration: whether the report lists the extension modules.
        public static bool IncludeExtensions { get; set; } = true;

        public bool IsBom { get; private set; }

        public IList<string> Lines { get; private set; }

        // The help section of an element of a report preview.
        public static string GetSectionId(FrameworkElement control)
        {
            var presenter = control.DataContext as ReportPreviewPresenter;
            return presenter == null ? HelpProperty.GetSectionId(control) : presenter.IsBom ? "ReportPreviewBom" : "ReportPreview";
        }
    }
}
