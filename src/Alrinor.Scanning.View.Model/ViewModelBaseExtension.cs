/*
 * Shows a message in a view model's status text and clears it after about two seconds on a
 * background worker, unless the status text changes meanwhile or a newer message arrives. One
 * static worker serves every view model. A new message while it runs cancels it and waits on the
 * shared event until its loop ends. It then builds a fresh worker, so the old worker's late
 * completion cannot clear the new text.
 */
using System.ComponentModel;
using System.Threading;

namespace Alrinor.Scanning.View.Model
{
    public static class ViewModelBaseExtension
    {
        /// <summary>
        /// Set by the worker loop after it has detached its handler and stored its result;
        /// CancelAndWait blocks on it so the next message starts only after the previous run
        /// stopped.
        /// </summary>
        static readonly AutoResetEvent Are = new AutoResetEvent(false);
        private static BackgroundWorker _timerWorker;

        public static void SetStatusTextBriefly(this ViewModelBase viewModel, string message)
        {
            if (viewModel == null)
                return;
            if (_timerWorker == null)
                InitializeTimerWorker();

            if (_timerWorker.IsBusy)
            {
                _timerWorker.CancelAndWait();
                InitializeTimerWorker();
            }

            // Written before the worker subscribes to PropertyChanged, so this assignment does not
            // cancel its own timer.
            viewModel.StatusText = message;
            // Clears any leftover signal so that a later CancelAndWait waits for this run.
            Are.Reset();
            _timerWorker.RunWorkerAsync(viewModel);
        }

        private static void InitializeTimerWorker()
        {
            _timerWorker = new BackgroundWorker();
            _timerWorker.DoWork += (s, e) => ClearStatusAfterTime(s, e, (ViewModelBase)e.Argument);
            _timerWorker.RunWorkerCompleted += (s, e) =>
            {
                // Clears only when the full wait elapsed and this worker is still the current one,
                // so a replaced worker finishing late is ignored.
                if (e.Cancelled == false && s == _timerWorker)
                    ((ViewModelBase)e.Result).StatusText = null;
            };
            _timerWorker.WorkerSupportsCancellation = true;
        }

        private static void ClearStatusAfterTime(object sender, DoWorkEventArgs e, ViewModelBase viewModel)
        {
            var worker = sender as BackgroundWorker;

            viewModel.PropertyChanged += OnTimerWorkerViewModelPropertyChanged;
            // 20 steps of 100 ms give the 2000 ms display time, and a cancel is noticed within
            // about 100 ms.
            for (var time = 0; time < 2000; time += 100)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                Thread.Sleep(100);
            }
            viewModel.PropertyChanged -= OnTimerWorkerViewModelPropertyChanged;
            e.Result = viewModel;
            Are.Set();
        }

        private static void CancelAndWait(this BackgroundWorker worker)
        {
            worker.CancelAsync();
            Are.WaitOne();
        }

        private static void OnTimerWorkerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other write to StatusText, including a direct one, cancels the countdown so the
            // new text stays.
            if (e.PropertyName == "StatusText")
                _timerWorker.CancelAsync();
        }
    }
}
