// Stand-in for the maker's frameworks: a borderless window showing the product, its image and the start-up progress.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using JaldeMex.BrandIdentity.AboutBox;

namespace JaldeMex.BrandIdentity.Windows
{
    public class SplashScreen
    {
        private bool _isInEcoStruxureMode;

        public SplashScreen(ISoftwareInfo softwareInfo, ProgressInfo progressInfo)
        {
            ProgressInfo = progressInfo;
            var panel = new StackPanel { Margin = new Thickness(16) };
            if (softwareInfo.ProductImageUri != null)
            {
                var image = new Image { MaxHeight = 200, Stretch = Stretch.Uniform };
                image.SetBinding(Image.SourceProperty, new Binding { Source = softwareInfo.ProductImageUri });
                panel.Children.Add(image);
            }

            panel.Children.Add(new TextBlock { Text = softwareInfo.ProductName, FontSize = 20 });
            panel.Children.Add(new TextBlock { Text = softwareInfo.ProductVersion });
            var progressBar = new ProgressBar { Height = 6, Maximum = 100, Margin = new Thickness(0, 12, 0, 4) };
            progressBar.SetBinding(RangeBase.ValueProperty, new Binding("ValueCompleted") { Mode = BindingMode.OneWay });
            panel.Children.Add(progressBar);
            var message = new TextBlock();
            message.SetBinding(TextBlock.TextProperty, new Binding("Message") { Mode = BindingMode.OneWay });
            panel.Children.Add(message);
            Screen = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Width = 480,
                SizeToContent = SizeToContent.Height,
                Background = Brushes.White,
                DataContext = progressInfo,
                Content = panel
            };
        }

        public Window Screen { get; private set; }

        public ProgressInfo ProgressInfo { get; private set; }

        public bool IsInEcoStruxureMode
        {
            get { return _isInEcoStruxureMode; }
            set
            {
                _isInEcoStruxureMode = value;
                Screen.Background = value ? new SolidColorBrush(Color.FromRgb(0x3D, 0xCD, 0x58)) : Brushes.White;
            }
        }

        public void Show()
        {
            Screen.Show();
        }

        public void Close(bool fadeOut)
        {
            if (!fadeOut)
            {
                Screen.Close();
                return;
            }

            var fade = new DoubleAnimation(0.0, TimeSpan.FromMilliseconds(300));
            fade.Completed += (s, e) => Screen.Close();
            Screen.BeginAnimation(UIElement.OpacityProperty, fade);
        }
    }
}
