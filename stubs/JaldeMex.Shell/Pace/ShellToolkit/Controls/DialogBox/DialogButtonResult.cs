// Stand-in for the maker's frameworks: the button sets, icons and answers of the message dialog.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    public enum DialogButtonResult
    {
        OK,
        Cancel,
        ButtonYes,
        ButtonNo
    }

    public enum DialogButtons
    {
        OK,
        OKCANCEL,
        YESNO
    }

    public enum DialogIcon
    {
        None,
        Information,
        Question,
        Warning,
        Error
    }
}
