// Stand-in for the rest of the application: ViewBuilder, builds the parts the code-only views share.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    internal static class ViewBuilder
    {
        // A tree of TreeItemViewModel showing Name, with Children and a two-way IsSelected.
        public static TreeView Tree(string itemsPath)
        {
            var tree = new TreeView
            {
                ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("Children"), VisualTree = Text("Name") },
                ItemContainerStyle = SelectionStyle(typeof(TreeViewItem))
            };
            tree.ItemContainerStyle.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, true));
            tree.SetBinding(ItemsControl.ItemsSourceProperty, itemsPath);
            return tree;
        }

        public static ListBox List(string itemsPath, string selectedPath)
        {
            var list = new ListBox { DisplayMemberPath = "Name", ItemContainerStyle = SelectionStyle(typeof(ListBoxItem)) };
            list.SetBinding(ItemsControl.ItemsSourceProperty, itemsPath);
            list.SetBinding(Selector.SelectedItemProperty, new Binding(selectedPath) { Mode = BindingMode.TwoWay });
            return list;
        }

        public static Button Button(string caption, Action click)
        {
            var button = new Button { Content = caption, MinWidth = 80, Margin = new Thickness(4) };
            button.Click += (s, e) => click();
            return button;
        }

        public static TextBlock Label(string path)
        {
            var label = new TextBlock { Margin = new Thickness(4) };
            label.SetBinding(TextBlock.TextProperty, path);
            return label;
        }

        // A red mark over a tab header, hidden while the bound value equals hiddenValue.
        public static void MakeStatusIcon(TextBlock icon, string path, object hiddenValue)
        {
            icon.Text = "\u25CF";
            icon.Foreground = Brushes.Red;
            icon.HorizontalAlignment = HorizontalAlignment.Right;
            icon.VerticalAlignment = VerticalAlignment.Top;
            icon.IsHitTestVisible = false;
            var trigger = new DataTrigger { Binding = new Binding(path), Value = hiddenValue };
            trigger.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
            icon.Style = new Style(typeof(TextBlock)) { Triggers = { trigger } };
        }

        private static Style SelectionStyle(Type itemType)
        {
            var style = new Style(itemType);
            style.Setters.Add(new Setter(itemType == typeof(TreeViewItem) ? TreeViewItem.IsSelectedProperty : ListBoxItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            return style;
        }

        private static FrameworkElementFactory Text(string path)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            return text;
        }
    }
}
