/*
 * Code-behind for a WPF user control that holds an application name and a read-only flag as
 * dependency properties for a parent to set or bind. The constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    public partial class ShellHeaderBarSoftwareControl : UserControl
    {
        /// <summary>
        /// The default is read from LocalizationResources.HeaderBarApplicationName once, when this
        /// static field is initialized, so a later change to that resource does not change the
        /// default.
        /// </summary>
        public static readonly DependencyProperty ApplicationNameProperty =
            DependencyProperty.Register("ApplicationName",
                typeof(string), typeof(ShellHeaderBarSoftwareControl),
                new PropertyMetadata(LocalizationResources.HeaderBarApplicationName));

        public string ApplicationName
        {
            get
            {
                return (string) GetValue(ApplicationNameProperty);
            }
            set
            {
                SetValue(ApplicationNameProperty, value);
            }
        }

	/// <summary>
	/// False by default, so the project counts as editable until a parent sets the flag.
	/// </summary>
	public static readonly DependencyProperty IsProjectReadOnlyProperty =
	    DependencyProperty.Register("IsProjectReadOnly",
		typeof(bool), typeof(ShellHeaderBarSoftwareControl),
		new PropertyMetadata(false));

	public bool IsProjectReadOnly
	{
	    get
	    {
		return (bool)GetValue(IsProjectReadOnlyProperty);
	    }
	    set
	    {
		SetValue(IsProjectReadOnlyProperty, value);
	    }
	}


        public ShellHeaderBarSoftwareControl()
        {
            InitializeComponent();
        }
    }
}
