// Stand-in for the rest of the application: ICommonView, a window with a start page it shows and hides.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    public interface ICommonView
    {
        bool IsStartPageShown { get; }

        void ShowStartPage();

        void HideStartPage();
    }
}
