/*
 * Code-behind for a WPF user control that exposes three dependency properties: a project name, a
 * full project name and a dirty flag. A parent can set or bind each of them. Each CLR property is
 * a thin wrapper over GetValue and SetValue, so bindings, styles and direct assignments all share
 * one value store. The constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    public partial class ShellHeaderBarProjectControl : UserControl
    {
        /// <summary>
        /// The default is an empty string rather than null, so the name reads as blank until a
        /// value arrives.
        /// </summary>
        public static readonly DependencyProperty ProjectNameProperty =
            DependencyProperty.Register("ProjectName",
                typeof(string), typeof(ShellHeaderBarProjectControl),
                new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ProjectFullNameProperty =
            DependencyProperty.Register("ProjectFullName",
                typeof(string), typeof(ShellHeaderBarProjectControl),
                new PropertyMetadata(string.Empty));
        /// <summary>
        /// False by default, so the project reads as unmodified until a parent sets the flag.
        /// </summary>
        public static readonly DependencyProperty IsProjectDirtyProperty =
            DependencyProperty.Register("IsProjectDirty",
                typeof(bool), typeof(ShellHeaderBarProjectControl),
                new PropertyMetadata(false));

        public string ProjectName
        {
            get
            {
                return (string) GetValue(ProjectNameProperty);
            }
            set
            {
                SetValue(ProjectNameProperty, value);
            }
        }

        public string ProjectFullName
        {
            get
            {
                return (string)GetValue(ProjectFullNameProperty);
            }
            set
            {
                SetValue(ProjectFullNameProperty, value);
            }
        }

        public bool IsProjectDirty
        {
            get
            {
                return (bool)GetValue(IsProjectDirtyProperty);
            }
            set
            {
                SetValue(IsProjectDirtyProperty, value);
            }
        }


        public ShellHeaderBarProjectControl()
        {
            InitializeComponent();
        }
    }
}
