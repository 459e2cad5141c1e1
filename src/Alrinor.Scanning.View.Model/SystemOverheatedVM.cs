/*
 * Shows the overheat notice. When the panel appears while the cooling fans are off, it schedules a
 * shutdown of ScanControl on a background task after five seconds. The fan state is read once from
 * the scanner configuration in the constructor. OnOk only closes the panel and does not cancel a
 * shutdown already scheduled.
 */
namespace Alrinor.Scanning.View.Model
{
    using System.Threading;
    using System.Threading.Tasks;

    using Alrinor.Scanning.Control;

    public class SystemOverheatedVM : TransferLogVM
    {
        public SystemOverheatedVM(IViewContext context) : base(context)
        {
            var config = ScanControl.GetConfiguration();
            FansAreRunning = !config.CoolingFanOff;
        }

        public void OnOk()
        {
            PanelStack.Pop();
        }

        private bool fansAreRunning = false;
        public bool FansAreRunning
        {
            get { return this.fansAreRunning; }
            set
            {
                if (value != this.fansAreRunning)
                {
                    this.fansAreRunning = value;
                    OnPropertyChanged("FansAreRunning");
                }
            }
        }

        public override void OnPanelTurnedVisible()
        {
            if (FansAreRunning == false)
            {
                var task = new Task(() =>
                {
                    Thread.Sleep(System.TimeSpan.FromSeconds(5));
                    ScanControl.ShutDown();
                });
                // Only faulted runs reach this continuation, which logs the inner exception;
                // reading t.Exception also marks the fault as observed.
                task.ContinueWith(t =>
                {
                    if (t.Exception != null)
                        ViewModelBase.Tracer.TraceInformation("Task aborded because of {0}", t.Exception.InnerException);
                }, TaskContinuationOptions.OnlyOnFaulted);
                task.Start();
            }
            base.OnPanelTurnedVisible();
        }

    }
}
