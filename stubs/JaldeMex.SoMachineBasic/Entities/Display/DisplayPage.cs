// Stand-in for the rest of the application: DisplayPage, a page of the display application and the template it is made from.
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    public class DisplayPage
    {
        public TemplateType TemplateId { get; set; }
    }
}
