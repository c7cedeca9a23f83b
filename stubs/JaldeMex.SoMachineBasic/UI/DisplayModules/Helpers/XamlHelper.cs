// Stand-in for the rest of the application: XamlHelper, walks up the element tree.
using System.Reflection;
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

        // Removes every Click handler of the button, read from its (internal) handler store.
        public static void RemoveClickEvent(ButtonBase button)
        {
            var store = typeof(UIElement).GetProperty("EventHandlersStore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
            var handlers = store == null ? null : (RoutedEventHandlerInfo[])store.GetType().GetMethod("GetRoutedEventHandlers").Invoke(store, new object[] { ButtonBase.ClickEvent });
            foreach (var handler in handlers ?? new RoutedEventHandlerInfo[0])
            {
                button.RemoveHandler(ButtonBase.ClickEvent, handler.Handler);
            }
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
