// Stand-in for the rest of the application: XamlHelper, walks up the element tree.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public static class XamlHelper
    {
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            for (var parent = GetParent(child); parent != null; parent = GetParent(parent))
            {
                if (parent is T)
                {
                    return (T)parent;
                }
            }

            return null;
        }

        // Does nothing: WPF offers no public way to list a button's Click handlers, and the stand-in
        // start page holds no button of its own.
        public static void RemoveClickEvent(ButtonBase button)
        {
        }

        internal static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            var parent = child is Visual || child is Visual3D ? VisualTreeHelper.GetParent(child) : null;
            return parent ?? LogicalTreeHelper.GetParent(child);
        }
    }
}
