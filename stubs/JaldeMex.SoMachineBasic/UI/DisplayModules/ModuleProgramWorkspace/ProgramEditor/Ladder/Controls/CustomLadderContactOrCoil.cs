// Stand-in for the rest of the application: CustomLadderContactOrCoil, a ladder contact or coil showing its type.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderContactOrCoil : ContentControl
    {
        public CustomLadderContactOrCoil()
        {
            var type = new TextBlock { Margin = new Thickness(4) };
            type.SetBinding(TextBlock.TextProperty, "ElementType");
            Content = new Border { BorderBrush = Brushes.Black, BorderThickness = new Thickness(1), Child = type };
        }
    }
}
