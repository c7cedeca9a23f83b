/*
 * Mirrors the shared application context's progress state into this control's own dependency
 * properties. The constructor resolves ISoMachineBasicContext through the service locator and
 * subscribes to its ApplicationContext.PropertyChanged event. The handler then copies
 * HasProgressStatus, ProgressValue and ProgressLibelle from the context, dispatching each copy
 * through AsyncHelper to the main thread. It also turns OperationInProgress into a wait cursor.
 */
#region

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Cursors=System.Windows.Input.Cursors;
using ShellCursor = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    public partial class ShellProgressBarControl : UserControl
    {
        public static readonly DependencyProperty HasProgressStatusProperty =
            DependencyProperty.Register("HasProgressStatus",
                typeof(bool), typeof(ShellProgressBarControl),
                new PropertyMetadata(false));
        public static readonly DependencyProperty ProgressValueProperty =
           DependencyProperty.Register("ProgressValue",
               typeof(double), typeof(ShellProgressBarControl),
               new PropertyMetadata(0d));
        public static readonly DependencyProperty ProgressLibelleProperty =
           DependencyProperty.Register("ProgressLibelle",
               typeof(string), typeof(ShellProgressBarControl),
               new PropertyMetadata(string.Empty));

        public bool HasProgressStatus
        {
            get
            {
                return (bool)GetValue(HasProgressStatusProperty);
            }
            set
            {
                SetValue(HasProgressStatusProperty, value);
            }
        }

        public double ProgressValue
        {
            get
            {
                return (double)GetValue(ProgressValueProperty);
            }
            set
            {
                SetValue(ProgressValueProperty, value);
            }
        }

        public string ProgressLibelle
        {
            get
            {
                return (string)GetValue(ProgressLibelleProperty);
            }
            set
            {
                SetValue(ProgressLibelleProperty, value);
            }
        }



        public ShellProgressBarControl()
        {
            InitializeComponent();

            // The service locator must already supply ISoMachineBasicContext when this control is
            // created, because the subscription happens in the constructor.
            ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
        }

        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events whose sender is not an IApplicationContext are ignored.
            var applicationContext = sender as IApplicationContext;
            if (applicationContext == null) return;

            // Property names are matched as literal strings, so if a context property is renamed,
            // this control stops updating without any compile error.
            if (e.PropertyName == "OperationInProgress")
            {
                // Unlike the other branches, this one is not dispatched through AsyncHelper; the
                // cursor is set on whatever thread raised the event.
                SetWaiting(applicationContext.OperationInProgress);
            }
            else if(e.PropertyName == "HasProgressStatus")
            {
                // The value is read from the context when the lambda runs, not when the event was
                // raised.
                AsyncHelper.ExecuteActionInMainThread(() => HasProgressStatus = applicationContext.HasProgressStatus);
            }
            else if (e.PropertyName == "ProgressValue")
            {
                AsyncHelper.ExecuteActionInMainThread(() => ProgressValue = applicationContext.ProgressValue);
            }
            else if (e.PropertyName == "ProgressLibelle")
            {
                AsyncHelper.ExecuteActionInMainThread(() => ProgressLibelle = applicationContext.ProgressLibelle);
            }
        }

        private void SetWaiting(bool isWaiting)
        {
            // Sets the ShellCursor override to Cursors.Wait when isWaiting is true and to null
            // when it is false.
            ShellCursor.OverrideCursor = isWaiting ? Cursors.Wait : null;
        }

    }
}
