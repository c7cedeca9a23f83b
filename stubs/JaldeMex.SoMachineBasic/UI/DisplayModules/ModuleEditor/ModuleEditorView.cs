// Stand-in for the rest of the application: ModuleEditorView, the hardware editor: lists the extensions of the project and adds one.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    public class ModuleEditorView : UserControl
    {
        private readonly ListBox _devices = new ListBox { MinHeight = 80 };
        private readonly TextBox _newExtension = new TextBox { MinWidth = 120, Margin = new Thickness(4) };

        // Lists the extensions of the project; a reference typed in the box is a pending addition.
        public ModuleEditorView()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            project.PropertyChanged += (s, e) => _devices.ItemsSource = project.HardwareConfiguration.Plc.Extensions.Select(x => x.Reference).ToList();
            _devices.ItemsSource = project.HardwareConfiguration.Plc.Extensions.Select(x => x.Reference).ToList();
            Content = new StackPanel { Children = { new TextBlock { Text = "Extension to add:", Margin = new Thickness(4) }, _newExtension, _devices } };
        }

        public void PropagateExternalKey(KeyEventArgs e)
        {
            if (e.Key == Key.Enter && IsConfigurationApplyable())
            {
                ApplyChanges();
            }
            else if (e.Key == Key.Escape)
            {
                CancelChanges();
            }
        }

        public bool IsConfigurationApplyable()
        {
            return !string.IsNullOrWhiteSpace(_newExtension.Text);
        }

        public bool IsConfigurationCancelable()
        {
            return IsConfigurationApplyable();
        }

        public void CancelChanges()
        {
            _newExtension.Clear();
        }

        public void AskApplyMappingChanges()
        {
            if (IsConfigurationApplyable())
            {
                if (MessageBox.Show("Apply the changes of the configuration?", "Configuration", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ApplyChanges();
                }
                else
                {
                    CancelChanges();
                }
            }
        }

        public string GetSelectedAddress()
        {
            return _devices.SelectedItem as string;
        }

        // Adds the typed extension as one undo step.
        private void ApplyChanges()
        {
            var extensions = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Extensions;
            var added = new DeviceObject(_newExtension.Text.Trim());
            _newExtension.Clear();
            Change(() => extensions.Add(added));
            ServiceLocator.Current.GetInstance<IUndoManager>().Add(() => Change(() => extensions.Remove(added)), () => Change(() => extensions.Add(added)));
        }

        private void Change(Action change)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            change();
            project.IsDirty = true;
            _devices.ItemsSource = project.HardwareConfiguration.Plc.Extensions.Select(x => x.Reference).ToList();
        }
    }
}
