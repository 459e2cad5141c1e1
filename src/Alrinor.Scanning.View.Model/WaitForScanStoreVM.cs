using System;
using System.Linq;
using System.Threading;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// ViewModel used in views that handle the process of waiting for scans to be
    /// stored.
    /// </summary>
    public class WaitForScanStoreVM : WaitForProgressVM<Progress>
    {
        /// <summary>
        /// Timer that periodically triggers the progress update.
        /// </summary>
        private Timer m_asyncUpdateTimer;

        /// <summary>
        /// An async caller to asynchronously update the progress information.
        /// </summary>
        private readonly AsyncFunc<Tuple<Progress, Progress>> m_asyncCaller;

        /// <summary>
        /// True iff the process has successfully finished.
        /// </summary>
        private bool m_processFinishedSuccessfully = false;

        /// <summary>
        /// Project name.
        /// </summary>
        private string m_projectName = String.Empty;

        /// <summary>
        /// Initializes a new instance of the WaitForScanStoreVM class.
        /// </summary>
        /// <param name="context">The parent context of the ViewModel.</param>
        /// <param name="title">The title of the view.</param>
        /// <param name="progressToken">The progress token.</param>
        /// <param name="progressSubToken">The progress sub-token.</param>
        /// <param name="projectName">The name of the current project.</param>
        public WaitForScanStoreVM(IViewContext context, string title,
            Guid progressToken, Guid progressSubToken,
            string projectName = "") : base(context, title)
        {
            ProjectName = projectName;

            m_asyncCaller = new AsyncFunc<Tuple<Progress, Progress>>(
                () =>
                {
                    var progress = ScanStore.GetProgress(progressToken);
                    var subProgress = ScanStore.GetProgress(progressSubToken);
                    return Tuple.Create(progress, subProgress);
                },
                e => OnGetProgress(e.Item1, e.Item2))
            {
                Policy = PendingCallPolicy.OnePendingCallWithOverwrite
            };

            // The timer callback only triggers the async caller, which handles the asynchronous mechanism.
            m_asyncUpdateTimer = new Timer(e => m_asyncCaller.Call(), null, TimeSpan.Zero, TimeSpan.FromMilliseconds(500.0f));
        }

        /// <summary>
        /// Gets a value indicating whether the subtitle should be shown.
        /// </summary>
        /// <value>
        /// True to show subtitle, the name of the project.
        /// </value>
        public bool ShowSubtitle
        {
            get
            {
                return ProjectName.Trim().Length > 0;
            }
        }

        /// <summary>
        /// Gets the name of the current project.
        /// </summary>
        public string ProjectName
        {
            get { return m_projectName; }
            private set { m_projectName = value; }
        }

        /// <summary>
        /// Called when progress information is received from the source of progress information.
        /// </summary>
        /// <param name="progress">The progress information.</param>
        /// <param name="subProgress">The sub progress information.</param>
        public void OnGetProgress(Progress progress, Progress subProgress)
        {
            if (m_processFinishedSuccessfully)
            {
                return;
            }

            OnGetProgress(progress);
            OnGetSubProgress(subProgress);

            // If finished successfully, pop panel
            if (progress == null || (progress.TaskEnd != null && progress.TaskProgress >= progress.TaskEnd.Value))
            {
                m_processFinishedSuccessfully = true;
                PanelStack.Pop();
            }
        }

        /// <summary>
        /// Called when the view is attempting to pop the panel.
        /// </summary>
        /// <param name="refusePopping">True to cancel popping attempt.</param>
        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);

            // Only release the timer when the panel is actually popped.
            if (!refusePopping)
            {
                // Stop the timer when tring to pop
                m_asyncUpdateTimer.Dispose();
                m_asyncUpdateTimer = null;
            }
        }
    }
}
