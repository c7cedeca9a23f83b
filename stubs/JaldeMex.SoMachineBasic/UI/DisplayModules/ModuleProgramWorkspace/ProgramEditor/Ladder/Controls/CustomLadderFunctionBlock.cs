// Stand-in for the rest of the application: CustomLadderFunctionBlock, a ladder function block showing the type of its element.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderFunctionBlock : ContentControl
    {
        public CustomLadderFunctionBlock()
        {
            var type = new TextBlock { Margin = new Thickness(4) };
            type.SetBinding(TextBlock.TextProperty, "Entity.ElementType");
            Content = new Border { BorderBrush = Brushes.Black, BorderThickness = new Thickness(1), Child = type };
        }
    }
}
