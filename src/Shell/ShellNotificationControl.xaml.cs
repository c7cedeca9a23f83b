/*
 * Code-behind for a WPF user control that carries a StatusBarViewModel dependency property, null
 * by default, which a parent can set or bind. The constructor just loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    public partial class ShellNotificationControl : UserControl
    {
        public static readonly DependencyProperty StatusBarViewModelProperty =
            DependencyProperty.Register("StatusBarViewModel",
                typeof(StatusBarViewModel), typeof(ShellNotificationControl),
                new PropertyMetadata(null));

        /// <summary>
        /// This is a plain wrapper, so an assignment here and a binding on
        /// StatusBarViewModelProperty write the same value.
        /// </summary>
        public StatusBarViewModel StatusBarViewModel
        {
            get { return (StatusBarViewModel)GetValue(StatusBarViewModelProperty); }
            set { SetValue(StatusBarViewModelProperty, value); }
        }

        public ShellNotificationControl()
        {
            InitializeComponent();
        }
    }
}
