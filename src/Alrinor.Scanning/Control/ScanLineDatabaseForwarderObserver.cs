/*
 * Writes a scan's header, lines and footer into the control scan store, and keeps the ScanResult's
 * counters and final state up to date. One BinaryData is built in the constructor with the result
 * id, binary type, session and pass, and is then reused: every write overwrites its data fields
 * before passing it to WriteBinaryData. OnCompleted and OnError only set the result's end time,
 * error text and state. With a null store nothing is written or counted, but the result is still
 * finished.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using Alrinor.Scanning.Algorithm;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Observer wich will write every line into the speicified DataBase entity
    /// </summary>
    public class ScanLineDatabaseForwarderObserver : IScanLineObserver
    {
        private readonly ScanResult result;
        /// <summary>
        /// Because this object is shared by every write, header and footer writes set only Data and
        /// Size. LineNumber and the time stamps keep whatever the previous write left.
        /// </summary>
        protected readonly BinaryData BinaryData;
        private readonly IControlScanStore scanStore;

        public ScanLineDatabaseForwarderObserver(
            ScanResult result, 
            IControlScanStore scanStore, 
            int session, 
            short pass, 
            BinaryType binaryType)
        {
            this.result = result;

            this.BinaryData = new BinaryData()
            {
                ResultId = result.Id, 
                BinaryType = binaryType, 
                Session = session, 
                Pass = pass
            };

            this.scanStore = scanStore;
        }

        void IScanLineObserver.OnCompleted()
        {
            // End is local time, taken from DateTime.Now. Clearing Error drops any text left there
            // by an earlier OnError.
            this.result.End = DateTime.Now;
            this.result.Error = null;
            this.result.State = ResultState.Success;
        }

        void IScanLineObserver.OnError(Exception error)
        {
            this.result.End = DateTime.Now;
            this.result.Error = error.Message;

            // The is-check also matches subclasses, so a TaskCanceledException ends as Cancelled.
            if (error is OperationCanceledException)
            {
                this.result.State = ResultState.Cancelled;
            }
            else if (error is PrismDetectedException)
            {
                this.result.State = ResultState.WarningPrismDetectionTriggered;
            }
            else
            {
                this.result.State = ResultState.Error;
            }
        }
        public virtual void OnNext(IScanLineContainer line)
        {
            if (this.scanStore == null)
            {
                return;
            }

            // The line is counted before the write, so a line whose write throws still appears in
            // NumScannedLines.
            this.result.NumScannedLines++;

            if (!line.TiltValid)
            {
                this.result.NumInvalidTiltLines++;
            }

            // Rewinds the stream so the store reads it from the start. Size is the stream's full
            // length, cast to int.
            line.ProcessedDataStream.Position = 0;
            this.BinaryData.Data = line.ProcessedDataStream;
            this.BinaryData.LineNumber = line.LineSpatialIndex;
            this.BinaryData.Size = (int)line.ProcessedDataStream.Length;
            this.BinaryData.TimeStampBegin = line.TimeStampBegin;
            this.BinaryData.TimeStampEnd = line.TimeStampEnd;

            this.scanStore.WriteBinaryData(this.BinaryData);
        }


        /// <summary>
        /// Routes the interface call through the virtual OnNext, so a subclass override also
        /// handles lines that arrive through the interface.
        /// </summary>
        void IScanLineObserver.OnNextLine(IScanLineContainer line)
        {
            this.OnNext(line);
        }

        void IScanLineObserver.OnHeader(byte[] data)
        {
            if (this.scanStore == null)
            {
                return;
            }

            this.BinaryData.Data = new MemoryStream(data);
            this.BinaryData.Size = data.Length;

            this.scanStore.WriteBinaryData(this.BinaryData);
        }

        void IScanLineObserver.OnFooter(byte[] footerData)
        {
            if (this.scanStore == null)
            {
                return;
            }

            this.BinaryData.Data = new MemoryStream(footerData);
            this.BinaryData.Size = footerData.Length;

            this.scanStore.WriteBinaryData(this.BinaryData);
        }
    }
}
