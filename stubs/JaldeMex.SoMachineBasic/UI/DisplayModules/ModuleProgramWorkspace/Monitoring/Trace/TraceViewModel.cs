// Stand-in for the rest of the application: TraceViewModel, samples the traced watch list items and exports the samples to a CSV file.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    public class TraceViewModel
    {
        private readonly PopupWindows _window;
        private readonly List<WatchListItemViewModel> _items;
        private readonly DispatcherTimer _timer;
        private readonly Stopwatch _clock = Stopwatch.StartNew();

        // Samples the traced items every timeBase milliseconds until UnsubscribeEvent.
        public TraceViewModel(PopupWindows window, IEnumerable<WatchListItemViewModel> items, int timeBase)
        {
            _window = window;
            _items = items.ToList();
            AllowCancelClose = true;
            ShowExportDataCommand = new RelayCommand(p => Export(), p => Samples.Count > 0);
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(1, timeBase)) };
            _timer.Tick += (s, e) =>
            {
                Samples.Add(_clock.ElapsedMilliseconds + ";" + string.Join(";", _items.Select(i => i.BaseObject.Address + "=" + i.Value)));
                AreAllDataExported = false;
            };
            _timer.Start();
        }

        public ObservableCollection<string> Samples { get; } = new ObservableCollection<string>();

        public bool AskForSaveBeforeClosing { get; set; }

        public bool AreAllDataExported { get; private set; }

        public bool AllowCancelClose { get; set; }

        public ICommand ShowExportDataCommand { get; private set; }

        // The close was cancelled: the next close asks again.
        public void ClosingCancelled()
        {
            AskForSaveBeforeClosing = false;
        }

        public void UnsubscribeEvent()
        {
            _timer.Stop();
        }

        private void Export()
        {
            var dialog = new SaveFileDialog { FileName = "Trace", DefaultExt = ".csv", Filter = "CSV|*.csv" };
            if (dialog.ShowDialog(_window) == true)
            {
                File.WriteAllLines(dialog.FileName, Samples);
                AreAllDataExported = true;
            }
        }
    }
}
