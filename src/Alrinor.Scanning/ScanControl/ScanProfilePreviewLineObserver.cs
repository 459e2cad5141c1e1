namespace Alrinor.Scanning.ScanControl
{
    using System;
    using System.IO;
    using System.Threading;

    using Alrinor.Scanning.Hardware;

    /// <summary>
    /// Reads 1 image
    /// </summary>
    internal class ScanProfilePreviewLineObserver : IScanLineObserver
    {
        private Status status;

        private bool foundBackLine;

        private bool foundFrontLine;

        /// <summary>
        /// Line counter
        /// </summary>
        private int lineCounter;

        /// <summary>
        /// Stream for compressed image
        /// </summary>
        private Stream compressedLinesStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanProfilePreviewLineObserver"/> class.
        /// </summary>
        public ScanProfilePreviewLineObserver()
        {
            // initial state
            this.status = Status.Waiting;
        }

        /// <summary>
        /// The states of the observer.
        /// </summary>
        private enum Status
        {
            Waiting,
            Running,
            Done,
            Cancelling
        }

        /// <summary>
        /// Gets a preview from the scanner
        /// </summary>
        /// <param name="compressedLines">
        /// The compressed Lines.
        /// </param>
        public void GetPreview(Stream compressedLines)
        {
            // Set the output to 0 as we will have to check if our stream is 0.
            compressedLines.Position = 0;
            compressedLines.SetLength(0);

            lock (this)
            {
                // wait for a free status
                while (this.status != Status.Waiting && this.status != Status.Cancelling)
                {
                    Monitor.Wait(this);
                }

                // Get out early
                if (this.status == Status.Cancelling)
                {
                    return;
                }

                // change state
                this.status = Status.Running;

                // set variables
                this.compressedLinesStream = compressedLines;
                this.foundFrontLine = false;
                this.foundBackLine = false;
                this.lineCounter = 0;

                while (this.status != Status.Done && this.status != Status.Cancelling)
                {
                    Monitor.Wait(this);
                }

                this.compressedLinesStream.Position = 0;
                this.compressedLinesStream = null;

                if (this.status == Status.Done)
                {
                    this.status = Status.Waiting;
                    Monitor.PulseAll(this);
                }
            }
        }

        /// <summary>
        /// Handles incoming lines.
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        public void OnNextLine(IScanLineContainer line)
        {
            lock (this)
            {
                if (this.status != Status.Running)
                {
                    return;
                }

                // is there a back line in the stream?
                if (!this.foundBackLine && line.BackLine)
                {
                    this.foundBackLine = true;
                    line.ProcessedDataStream.CopyTo(this.compressedLinesStream);
                }

                // is there a front line in the stream?
                if (!this.foundFrontLine && !line.BackLine)
                {
                    this.foundFrontLine = true;
                    line.ProcessedDataStream.CopyTo(this.compressedLinesStream);
                }

                // try at the most 4 lines for preview.
                this.lineCounter++;

                // if both lines are found or the counter has passed the 4 line limit; exit.
                if ((this.foundFrontLine && this.foundBackLine) || this.lineCounter > 4)
                {
                    this.status = Status.Done;
                    Monitor.PulseAll(this);
                }
            }
        }

        /// <summary>
        /// Handles completion.
        /// </summary>
        public void OnCompleted()
        {
            lock (this)
            {
                this.status = Status.Cancelling;
                Monitor.PulseAll(this);
            }
        }

        /// <summary>
        /// Handles errors.
        /// </summary>
        /// <param name="error">The inner exception</param>
        public void OnError(Exception error)
        {
            lock (this)
            {
                this.status = Status.Cancelling;
                Monitor.PulseAll(this);
            }
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="data">
        /// the data
        /// </param>
        public void OnHeader(byte[] data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Dont care
        /// </summary>
        /// <param name="data">
        /// the data
        /// </param>
        public void OnFooter(byte[] data)
        {
        }
    }
}
