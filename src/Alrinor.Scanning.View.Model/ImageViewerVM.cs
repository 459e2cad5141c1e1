/*
 * Shows scan image previews one at a time and lets the user step forward and backward through
 * them. The view model reads the pictures from an IImageViewerDataSource, which raises
 * CurrentChanged when new image data is ready. The view model answers by notifying SelectedPicture
 * and asking the panel stack to re-check command conditions. The nested database source requests
 * each preview asynchronously from the scan store. It moves a wrapping index over the result's
 * files and allows only one request in flight, and while a request is pending both navigation
 * commands are disabled. The view model subscribes to the source when constructed and unsubscribes
 * when its panel is popped.
 */
using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class ImageViewerVM : ViewModelBase
    {
        #region Private fields
        private readonly IImageViewerDataSource viewDataSource;
        #endregion

        #region Entrypoints

        [DebuggerStepThrough]
        public ImageViewerVM(IViewContext context, IImageViewerDataSource dataSource)
            : base(context)
        {
            viewDataSource = dataSource;
            // Removed again in OnPopPanel, so a popped panel no longer gets change events from the
            // source.
            viewDataSource.CurrentChanged += this.OnCurrentChanged;
        }

        /// <summary>
        /// Builds the database-backed source, whose constructor at once requests the preview for
        /// the first file.
        /// </summary>
        [DebuggerStepThrough]
        public ImageViewerVM(IViewContext context, IImagingResult imageScanResult, IScanStore scanStore)
            : this(context, new ImageViewerDatabaseSource(imageScanResult, scanStore))
        {
        }
        #endregion
        #region Overridden Methods

        [DebuggerStepThrough]
        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);

            viewDataSource.CurrentChanged -= this.OnCurrentChanged;
        }

        #endregion
        #region Event Handlers

        #region Implementation of PropertyChanged<SelectedPicture>

        [DebuggerStepThrough]
        void OnCurrentChanged()
        {
            OnPropertyChanged("SelectedPicture");

            // The source's CanMoveNext and CanMovePrevious depend on whether a request is pending,
            // and that state has just cleared, so command availability must be re-evaluated.
            PanelStack.CommandConditionsChanged();
        }

        #endregion


        #endregion
        #region Command Handler


        #region Implementation of NextPicture

        [DebuggerStepThrough]
        public void OnNextPicture()
        {
            // MoveNext returns false while a preview request is still pending; then the picture is
            // not changed.
            if (viewDataSource.MoveNext())
            {
                MoveToPicture();
            }
        }

        [DebuggerStepThrough]
        public bool OnCanNextPicture()
        {
            return viewDataSource.CanMoveNext;
        }

        #endregion
        #region Implementation of PreviousPicture



        [DebuggerStepThrough]
        public void OnPreviousPicture()
        {
            if (viewDataSource.MovePrevious())
            {
                MoveToPicture();
            }
        }

        [DebuggerStepThrough]
        private void MoveToPicture()
        {
           
        }

        [DebuggerStepThrough]
        public bool OnCanPreviousPicture()
        {
            return viewDataSource.CanMovePrevious;
        }
        #endregion
        #endregion
        #region Properties 

        public Stream SelectedPicture
        {
            [DebuggerStepThrough]
            get 
            {
                // Each read wraps the current bytes in a new MemoryStream, and it gives null until
                // the first preview has arrived.
                return viewDataSource.Current == null ? null : new MemoryStream(viewDataSource.Current);
            }
        }

        private Preview preview;
        public Preview Preview
        {
            [DebuggerStepThrough]
            get { return preview; }
            [DebuggerStepThrough]
            set
            {
                // Assigning the same reference raises no notifications.
                if (preview == value)
                {
                    return;
                }
                DebugHelper.GetMemUsageInfo();
                DebugHelper.GcAll();
                
                preview = value;

                OnPropertyChanged("Preview");
                // RenderAngle is notified together with Preview; here it is always 0, and
                // subclasses may override it.
                OnPropertyChanged("RenderAngle");
            }
        }

        public virtual double RenderAngle
        {
            [DebuggerStepThrough]
            get { return 0; }
        }

        #endregion

        #region Nested type: ImageViewerDatabaseSource

        /// <summary>
        /// Fetches preview bytes for one file at a time of an imaging result through the scan
        /// store, and signals CurrentChanged when each preview arrives.
        /// </summary>
        public class ImageViewerDatabaseSource : IImageViewerDataSource
        {
            private readonly IImagingResult scanResult;
            private int currentIndex;
            private readonly int noOfFiles;
            /// <summary>
            /// Built with the scan store's GetPreview and with PreviewArrived as the second
            /// argument; Request passes each PreviewRequest to it through Call.
            /// </summary>
            private readonly AsyncFunc<PreviewRequest, Preview> getPreviewFunc;
            /// <summary>
            /// True from the moment Request issues a call until PreviewArrived stores its result;
            /// it blocks further requests and disables navigation.
            /// </summary>
            private bool isRequestOngoing;
            private byte[] current;

            [DebuggerStepThrough]
            public ImageViewerDatabaseSource(IImagingResult result, IScanStore scanStore)
            {
                scanResult = result;
                getPreviewFunc = new AsyncFunc<PreviewRequest, Preview>(scanStore.GetPreview, PreviewArrived);
                noOfFiles = scanResult.NoOfFiles;
                // Requests the preview for index 0 right away, so Current fills in without any
                // navigation.
                Request();
            }

            #region IImageViewerDataSource Members

            public byte[] Current
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return current; }
            }

            [System.Diagnostics.DebuggerStepThrough]
            public bool MoveNext()
            {
                // Wraps around at the end: with 5 files, index 4 becomes 0.
                currentIndex = (++currentIndex) % noOfFiles;
                return Request();
            }

            [System.Diagnostics.DebuggerStepThrough]
            public bool MovePrevious()
            {
                // Wraps around at the start: with 5 files, index 0 becomes 4.
                if (--currentIndex < 0)
                {
                    currentIndex = noOfFiles - 1;
                }
                return Request();
            }

            [System.Diagnostics.DebuggerStepThrough]
            private bool Request()
            {
                // Only one preview request may be in flight, so a second request returns false and
                // nothing is sent.
                if (isRequestOngoing)
                {
                    return false;
                }
                isRequestOngoing = true;

                // Width is always 320; height is 480 for an ImageScanExtCamResult and 320 for any
                // other result.
                var height = scanResult is ImageScanExtCamResult ? 480 : 320;
                var previewRequest = new PreviewRequest(scanResult, currentIndex, 320, height);

                Trace.TraceInformation("GetPreview: ImageViewerVM");
                DebugHelper.GetMemUsageInfo();
                DebugHelper.GcAll();

                getPreviewFunc.Call(previewRequest);

                return true;
            }

            public event Action CurrentChanged;

            [DebuggerStepThrough]
            private void PreviewArrived(Preview e)
            {
                Trace.TraceInformation("Preview arrived");
                DebugHelper.GetMemUsageInfo();
                DebugHelper.GcAll();

                // The data is stored and the pending flag cleared before the event is raised, so
                // handlers see the new picture and can enable navigation again.
                current = e.Data;
                isRequestOngoing = false;

                // An exception from a subscriber is traced as a warning and is not passed on to
                // whoever delivered the preview.
                try
                {

                    if (CurrentChanged != null) CurrentChanged();
                }
                catch (Exception ex)
                {
                    Tracer.TraceEvent(TraceEventType.Warning, 1, @"PreviewArrived Exception: {0}", ex);
                }
            }

            public bool CanMoveNext
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    // Both directions are available exactly when no request is pending.
                    return !isRequestOngoing;
                }
            }

            public bool CanMovePrevious
            {
                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return !isRequestOngoing;
                }
            }

            #endregion
        }

        #endregion

        #region Nested type: IImageViewerDataSource

        /// <summary>
        /// Contract between the viewer and its picture source: navigation methods return whether a
        /// move was started, and CurrentChanged signals that Current holds new data.
        /// </summary>
        public interface IImageViewerDataSource
        {
            byte[] Current { get; }
            bool MoveNext();
            bool CanMoveNext { get; }
            bool MovePrevious();
            bool CanMovePrevious { get; }
            event Action CurrentChanged;
        }

        #endregion

    }

}
