// Stand-in for the rest of the application: ProjectDescriptor, a project described by its name and its lines.
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    public class ProjectDescriptor
    {
        public ProjectDescriptor(string name, IEnumerable<string> items)
        {
            Name = name;
            Items = items.ToList();
        }

        public string Name { get; private set; }

        public IList<string> Items { get; private set; }
    }
}
