// Stand-in for the rest of the application: PopupWindows, a borderless dialog window with its own title bar showing PopupContent.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    public class PopupWindows : Window
    {
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register("PopupContent", typeof(FrameworkElement), typeof(PopupWindows), new PropertyMetadata(null));

        public PopupWindows()
        {
            var title = new TextBlock { Margin = new Thickness(8, 4, 8, 4), FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            var close = new Button { Content = "X", Width = 28, Margin = new Thickness(2) };
            close.Click += (s, e) => Close();
            DockPanel.SetDock(close, Dock.Right);
            var titleBar = new DockPanel { Background = Brushes.Gainsboro, Children = { close, title } };
            titleBar.MouseLeftButtonDown += (s, e) =>
            {
                if (e.ClickCount == 2 && CanMaximize)
                {
                    WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                }
                else
                {
                    DragMove();
                }
            };
            DockPanel.SetDock(titleBar, Dock.Top);
            var body = new ContentControl();
            body.SetBinding(ContentControl.ContentProperty, new Binding("PopupContent") { Source = this });
            Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = new DockPanel { Children = { titleBar, body } } };
            ShowInTaskbar = false;
            Closed += (s, e) =>
            {
                var content = PopupContent as IDisposable;
                if (OnCloseDisposeContent && content != null)
                {
                    content.Dispose();
                }
            };
        }

        public FrameworkElement PopupContent
        {
            get { return (FrameworkElement)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public bool OnCloseDisposeContent { get; set; }

        // When true, a double click on the title bar maximizes or restores the window.
        public bool CanMaximize { get; set; }
    }
}
