// Stand-in for the rest of the application: HelpProperty, the help section attached to an element.
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties
{
    public static class HelpProperty
    {
        public static readonly DependencyProperty SectionIdProperty =
            DependencyProperty.RegisterAttached("SectionId", typeof(string), typeof(HelpProperty), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static string GetSectionId(DependencyObject element)
        {
            return (string)element.GetValue(SectionIdProperty);
        }

        public static void SetSectionId(DependencyObject element, string value)
        {
            element.SetValue(SectionIdProperty, value);
        }
    }
}
