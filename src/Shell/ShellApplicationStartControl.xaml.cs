#region

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
	/// <summary>
	/// Interaction logic for ShellApplicationStartControl.xaml
	/// </summary>
	public partial class ShellApplicationStartControl : UserControl
	{
		#region Constructors

		public ShellApplicationStartControl()
		{
			InitializeComponent();
		}
		#endregion

                /// <summary>
                /// Marking every key press as handled means the list box never acts on the
                /// keyboard, so keyboard navigation and selection inside it are turned off.
                /// </summary>
                private void TemplatesListBox_KeyDown(object sender, KeyEventArgs e)
                {
                    // handle the key down event so that keyboard are more limited
                    e.Handled = true;
                }


                /// <summary>
                /// All three start menu buttons share this handler, which releases the menu's mouse
                /// capture so later clicks reach the rest of the window.
                /// </summary>
                private void Button_Click(object sender, RoutedEventArgs e)
                {
                    // Force the release capture from the main menu
                    MainMenu.ReleaseMouseCapture();
                }

    }
}
