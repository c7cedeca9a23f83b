/*
 * Code-behind for a WPF user control that holds one StatusBarViewModel dependency property for a
 * parent to set or bind; the constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    public partial class ShellDllUntrustedControl : UserControl
    {
        /// <summary>
        /// The owner type here is ShellDllUntrustedControl, so this registration is separate from
        /// the same-named property on the other shell controls.
        /// </summary>
        public static readonly DependencyProperty StatusBarViewModelProperty =
            DependencyProperty.Register("StatusBarViewModel",
                typeof(StatusBarViewModel), typeof(ShellDllUntrustedControl),
                new PropertyMetadata(null));

        public StatusBarViewModel StatusBarViewModel
        {
            get { return (StatusBarViewModel)GetValue(StatusBarViewModelProperty); }
            set { SetValue(StatusBarViewModelProperty, value); }
        }

        public ShellDllUntrustedControl()
        {
            InitializeComponent();
        }
    }
}
