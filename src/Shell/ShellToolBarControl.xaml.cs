/*
 * Tool bar control whose menu mouse-move handler copies the stored invert-help shortcut setting
 * into the main presenter's IsHelpInverted flag.
 */
namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using System.Windows.Input;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

    /// <summary>
    /// Summary description for ShellToolBarControl.xaml
    /// </summary>
    public partial class ShellToolBarControl: UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the tool bar control.
        /// </summary>
        public ShellToolBarControl()
        {
            this.InitializeComponent();
        }

        #endregion Ctor

        #region auto generation of inverted HACC mode

        /// <summary>
        /// Runs on every mouse move over the menu, so the setting is read again each time and a
        /// changed value is picked up on the next move.
        /// </summary>
        private void Menu_MouseMove(object sender, MouseEventArgs e)
        {
            // When the data context is null or not a MainPresenter, the cast yields null and the
            // move is ignored.
            MainPresenter presenter = this.DataContext as MainPresenter;
            if (presenter != null)
            {
                presenter.IsHelpInverted = UserDataHelper.RetrieveInvertHelpShortcut();
            }
        }

        #endregion
    }
}
