// Stand-in for the rest of the application: TreeHelper, searches the visual tree.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public static class TreeHelper
    {
        public static List<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            var found = new List<T>();
            if (parent != null)
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    var child = VisualTreeHelper.GetChild(parent, i);
                    if (child is T)
                    {
                        found.Add((T)child);
                    }

                    found.AddRange(FindVisualChildren<T>(child));
                }
            }

            return found;
        }

        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return FindVisualChildren<T>(parent).FirstOrDefault();
        }
    }
}
