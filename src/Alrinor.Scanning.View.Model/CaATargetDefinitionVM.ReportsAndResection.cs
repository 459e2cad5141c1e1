/*
 * Builds the Check & Adjust reports and drives the resection and parameter display steps of the
 * target definition page. WriteOverallScanReport assembles the overall data check report and sends
 * it only to the tracer. WriteCaReport first calls WriteCaaReportToBridge, which serializes the
 * whole run to XML, encrypts it and may upload it, then writes a human-readable text log to the
 * log folder. StartResection pushes the resection page, whose callback UpdateResection loads the
 * resection results into the current batch. DisplayAngularSettings shows the computed parameters,
 * and closing that page leads back to WriteCaReport. These methods share angularCheckResult,
 * calculatedAngularParameters, StationSetups and ScanBatches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// This class implements the target definition and relates statistical data to the interface.
    /// </summary>
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        /// <summary>
        /// Write a angular system parameter report (part 1).
        /// </summary>
        /// <param name="stationTargetLists">The target scan results.</param>
        /// <param name="allTargetList">All targets.</param>
        /// <param name="resectionTargets">Targets used for resection.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteOverallScanReport(IList<IList<CaATargetScanResult>> stationTargetLists, IList<CaATargetScanResult> allTargetList, IList<CaATargetScanResult> resectionTargets)
        {
            // Any exception, including the one First() throws when stationTargetLists is empty, is
            // traced, and no report is written.
            try
            {
                var report = new StringBuilder();

                // Missing station lists become empty lists, so GetTargetListReport always gets two
                // lists; ToList takes a copy of each.
                var station1List = stationTargetLists.Count > 0 ? stationTargetLists[0].ToList() : new List<CaATargetScanResult>();
                var station2List = stationTargetLists.Count > 1 ? stationTargetLists[1].ToList() : new List<CaATargetScanResult>();

                var resultList = GetTargetListReport(station1List, station2List);

                // The separator is 120 dashes followed by a newline, used between every section of
                // the report.
                var separator1 = string.Format("{0}\n", string.Join(string.Empty, Enumerable.Repeat('-', 120).ToArray()));

                report.AppendLine();
                report.AppendLine();
                report.Append("Document:\tOverall Data Check - Repport\n");
                report.AppendFormat("Time:\t {0} {1}\n", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
                report.Append(separator1);

                report.AppendLine(resultList);

                report.Append(separator1);
                report.Append("Calculated Target Properties\n");
                report.Append(separator1);

                // One line per target from SummaryForTarget; if that method fails, its line holds
                // the exception message instead.
                foreach (var targetResult in allTargetList)
                {
                    report.AppendLine(SummaryForTarget(targetResult));
                }

                report.Append("Check State in Target Scans\n");
                report.Append(CaaStatistics.GetTargetCheckSummary());

                // Targets Summary
                report.Append("Target Summary\n");
                report.Append(separator1);

                // Only station 1 targets that have a two-face distance deviation count here, so
                // targets measured in only one face are left out.
                report.AppendFormat(
                    "Total {0} Targets ({1})\n",
                    stationTargetLists.First().Count(t => t.TwoFaceDeviationInDistance.HasValue),
                    string.Join(", ", stationTargetLists.First().Where(t => t.TwoFaceDeviationInDistance.HasValue).Select(t => t.Target.Id).ToArray()));

                // Lists the targets used for resection by their Id, in the order given by the
                // caller.
                report.AppendFormat(
                    "Total {0} Used Resection Targets ({1})\n",
                    resectionTargets.Count(),
                    string.Join(", ", resectionTargets.Select(t => t.Target.Id).ToArray()));

                // A null IsHighElevationTargetCandidate counts as false through GetValueOrDefault.
                report.AppendFormat(
                    "Total {0} High Elevation Target(s) ({1})\n",
                    stationTargetLists.First().Count(t => t.IsHighElevationTargetCandidate.GetValueOrDefault()),
                    string.Join(", ", stationTargetLists.First().Where(t => t.IsHighElevationTargetCandidate.GetValueOrDefault()).Select(t => t.Target.Id).ToArray()));

                // Each target scan gives two faces, so faces are halved with integer division: 6
                // station 1 faces plus 4 station 2 faces gives (6+4)/2 = 5 scans, and 7 faces
                // would give 3.
                report.AppendFormat("Total {0} Targets scans used\n", (stationTargetLists.First().Count + station2List.Count) / 2);
                report.AppendFormat("Total {0} Faces used\n", stationTargetLists.First().Count + station2List.Count);

                report.Append(separator1);
                report.Append("Setup Summary\n");
                report.Append(separator1);

                // Indexing StationSetups throws if either station has no setup entry, and the
                // catch below then traces that exception instead of the report.
                report.AppendFormat("Setup 1 {0}\n", GetSetupDescription(this.StationSetups[CaAHelper.CaAStation.Station1], true));
                report.AppendFormat("Setup 2 {0}\n", GetSetupDescription(this.StationSetups[CaAHelper.CaAStation.Station2], true));

                // Rule Summary
                report.Append(separator1);
                report.Append("Rules Summary\n");
                report.Append(CaaStatistics.GetRuleSummary(CaaStatistics.CaaRuleType.Overall));

                report.Append("Check Results\n");
                report.Append(CaaStatistics.GetCheckSummary(CaaStatistics.CaaRuleType.Overall));

                report.AppendLine();
                report.AppendLine();

                // The finished report is written only as a verbose trace event, so it is visible
                // only when verbose tracing is enabled.
                Tracer.TraceEvent(TraceEventType.Verbose, 0, report.ToString());
            }
            catch (Exception exception)
            {
                TraceException(exception);
            }
        }

        /// <summary>
        /// Write angular system parameter report (part 2)
        /// </summary>
        /// <param name="stationTargetLists">The target scan results.</param>
        /// <param name="calculatedParametersSaved">Indicates if the calculated parameters have been saved.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteCaReport(IList<IList<CaATargetScanResult>> stationTargetLists, bool calculatedParametersSaved)
        {
            try
            {
                // The XML export runs in its own try block, so a failure there is traced and the
                // text log below is still written.
                try
                {
                    this.WriteCaaReportToBridge(stationTargetLists, calculatedParametersSaved);
                }
                catch (Exception exception)
                {
                    TraceException(exception);
                }

                // The two lists are copied and padded exactly as in WriteOverallScanReport, so
                // both reports list targets the same way.
                var station1List = stationTargetLists.Count > 0 ? stationTargetLists[0].ToList() : new List<CaATargetScanResult>();
                var station2List = stationTargetLists.Count > 1 ? stationTargetLists[1].ToList() : new List<CaATargetScanResult>();

                var resultList = this.GetTargetListReport(station1List, station2List);

                var separator1 = string.Format("{0}\n", string.Join(string.Empty, Enumerable.Repeat('-', 120).ToArray()));

                // CreateDirectory does nothing if the folder already exists, so it is safe to call
                // on every report.
                Directory.CreateDirectory(Environment.LogFolder);
                // The timestamp goes down to the minute, so a second report in the same minute
                // hits the File.Exists check and writes nothing.
                var fileNameCheckAndAdjust = "check_n_adjust_report_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".txt";
                var pathCheckAndAdjust = Path.Combine(Environment.LogFolder, fileNameCheckAndAdjust);

                // Write txt report
                if (!File.Exists(pathCheckAndAdjust))
                {
                    using (var fileStream = File.Create(pathCheckAndAdjust))
                    {
                        // Encoding.Unicode makes the log UTF-16 little-endian with a byte order
                        // mark.
                        using (var streamWriter = new StreamWriter(fileStream, Encoding.Unicode))
                        {
                            var si = this.ScanControl.GetSystemInfo();

                            streamWriter.Write(separator1);
                            streamWriter.WriteLine("{0} Angular Check & Adjust, Vers. 1.0 Logfile", si.InstrumentType);
                            streamWriter.Write(separator1);
                            streamWriter.WriteLine();
                            streamWriter.WriteLine("Instrument Type: \t{0}", si.InstrumentType);
                            streamWriter.WriteLine("Instrument Serial No.: \t{0}", si.SerialNr);
                            streamWriter.WriteLine("Date: " + DateTime.Now.ToString("MM/dd/yyyy") + ", Time: " + DateTime.Now.ToString("HH:mm:ss"));
                            streamWriter.WriteLine();
                            streamWriter.Write(separator1);
                            streamWriter.WriteLine("Measurement Data");
                            streamWriter.Write(separator1);
                            streamWriter.WriteLine(resultList);
                            // The full-check message appears only when exactly five parameters
                            // were calculated; fewer or more, or no angularCheckResult, gives the
                            // subset warning.
                            streamWriter.WriteLine(this.angularCheckResult != null && this.angularCheckResult.CalculatedAngularParameters.Count() == 5 ? 
                                                   "The measurement configuration allows a complete parameter check." :
                                                   "Cannot achieve the required measurement accuracy for a thoroughly system check! Only a subset of the system parameters can be checked.");
                            streamWriter.WriteLine();
                            streamWriter.Write(separator1);

                            streamWriter.WriteLine("Setup Summary");
                            streamWriter.Write(separator1);
                            // false is passed here and true in WriteOverallScanReport, so the
                            // setup text differs between the two reports.
                            streamWriter.Write("{0}\n", GetSetupDescription(this.StationSetups[CaAHelper.CaAStation.Station1], false));
                            streamWriter.Write("{0}\n", GetSetupDescription(this.StationSetups[CaAHelper.CaAStation.Station2], false));
                            streamWriter.Write(separator1);

                            streamWriter.WriteLine("Results - Deviations to current angular parameters");
                            streamWriter.Write(separator1);
                            streamWriter.WriteLine();

                            if ((angularCheckResult != null) && (calculatedAngularParameters != null))
                            {
                                // The join keeps only parameter types present in both collections;
                                // each Change is the calculated value minus the matching stored
                                // value, so 0.0012 calculated against 0.0010 stored prints 0.0002.
                                var lastValues =
                                    from c in angularCheckResult.CalculatedAngularParameters
                                    join p in calculatedAngularParameters on c.Key equals p.Type
                                    select new { c.Key, Change = c.Value.Value - p.Value, Name = p.Name };

                                foreach (var item in lastValues)
                                {
                                    streamWriter.Write("{0}: {1}\n", item.Name, item.Change);
                                }
                            }

                            streamWriter.WriteLine();

                            // The flag comes from OnCaAAngParametersDataExchangeRequest, which
                            // sets it to whether the user chose to save the parameters.
                            if (calculatedParametersSaved)
                            {
                                streamWriter.WriteLine("The angular parameters have been updated.");
                            }
                            else
                            {
                                streamWriter.WriteLine("The angular parameters have not been updated.");
                            }

                            streamWriter.WriteLine();
                            streamWriter.Write(separator1);

                            // Angular Parameter
                            streamWriter.WriteLine("Angular parameters after Angular Check & Adjust");
                            streamWriter.Write(separator1);

                            streamWriter.WriteLine();

                            // The values are read back from ScanControl after any save, so they
                            // show what the instrument now holds rather than the calculated
                            // values.
                            var parameters = this.ScanControl.GetCheckAndAdjustParameters();

                            if (angularCheckResult != null && parameters != null)
                            {
                            // Only parameters whose type reports IsAngular are listed; this block
                            // is skipped when there is no angularCheckResult.
                            var angularParameters = from p in parameters
                                                        where p.Type.IsAngular()
                                                        select p;

                                foreach (var parameter in angularParameters)
                                {
                                    streamWriter.Write("{0}: {1}\n", parameter.Name, parameter.Value);
                                }
                            }

                            streamWriter.WriteLine();

                            streamWriter.Close();
                        }

                        fileStream.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                TraceException(exception);
            }
        }

        /// <summary>
        /// Write Angular System Check data
        /// </summary>
        /// <param name="stationTargetLists">Target Results for each station</param>
        /// <param name="calculatedParametersSaved">True, if the calculated parameters where saved</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteCaaReportToBridge(IList<IList<CaATargetScanResult>> stationTargetLists, bool calculatedParametersSaved)
        {
            // Exceptions here are not caught and propagate to the inner catch in WriteCaReport.
            Directory.CreateDirectory(Environment.UserConfigFolder);
            var fileName = Path.Combine(Environment.UserConfigFolder, "CnA.report.xml");

            // Create example object
            var example = new CaACollection(
                this.ScanControl.GetSystemInfo(),
                System.DateTime.Now,
                this.calculatedAngularParameters,
                this.ScanControl.GetCheckAndAdjustParameters(),
                stationTargetLists,
                this.angularCheckResult,
                calculatedParametersSaved);

            // Serialize the object to XML
            var dcs = new DataContractSerializer(typeof(CaACollection));
            // FileMode.Create overwrites an earlier CnA.report.xml, so only the latest run is
            // kept.
            var fs = File.Open(fileName, FileMode.Create);
            // The writer must be closed before the file is read back so that all XML is flushed to
            // disk.
            var w = XmlDictionaryWriter.CreateTextWriter(fs, Encoding.UTF8);
            dcs.WriteObject(w, example);
            w.Close();
            fs.Close();

            // The XML is read back as a string because StringCrypt.Encrypt takes text and returns
            // bytes.
            var data = File.ReadAllText(fileName);

            // Convert the plain text data into an array of bytes
            var encryptor = new StringCrypt();
            // The key must be set up before Encrypt is called.
            encryptor.InitializeKey();

            var encrypted = encryptor.Encrypt(data);

            var encryptedFileName = Path.Combine(Environment.UserConfigFolder, "CnA.report.aes");
            
            // Write the byte array into a file
            File.WriteAllBytes(encryptedFileName, encrypted);

            // Only the encrypted .aes file stays in the user config folder; the plain XML copy is
            // removed.
            File.Delete(fileName);

            // The encrypted report is uploaded only when the program does not run on the scanner
            // itself.
            if (!Environment.RunsOnScanner)
            {
                this.UploadReportFile(encryptedFileName);
            }
        }

        /// <summary>
        /// Uploads the encrypted report file.
        /// </summary>
        /// <param name="fileName">Path of the report file.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UploadReportFile(string fileName)
        {
            // The stream is closed when the using block ends, after UploadCnAReportFile returns,
            // so the upload has to read it before returning.
            using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // Length is read from the open stream, and FileName keeps only the file name
                // without its folder.
                var uploadFirmwareObject = new UploadFirmwareObject { FileName = Path.GetFileName(fileName), Length = file.Length, FileByteStream = file };
                this.ScanControl.UploadCnAReportFile(uploadFirmwareObject);
            }
        }

        /// <summary>
        /// Decrypts bytes into a string
        /// </summary>
        /// <param name="cipherText">Encrypted Bytes</param>
        /// <param name="key">Symmetric key for encryption</param>
        /// <param name="iv">Symmetric iv for encryption</param>
        /// <returns>Decrypted String</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Decrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            // Empty arrays are rejected the same way as null ones.
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }

            if (key == null || key.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            if (iv == null || iv.Length <= 0)
            {
                throw new ArgumentNullException("Key");
            }

            // Declare the string used to hold
            // the decrypted text.
            string plaintext;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (var rijAlg = new RijndaelManaged())
            {
                // With RijndaelManaged defaults the data is read in CBC mode with PKCS7 padding,
                // so the key and IV must match those used to encrypt.
                rijAlg.Key = key;
                rijAlg.IV = iv;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using (var msDecrypt = new MemoryStream(cipherText))
                {
                    // The CryptoStream decrypts while the reader pulls bytes, so no decrypted
                    // buffer is held apart from the final string.
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // StreamReader detects a byte order mark and otherwise reads the bytes as
                        // UTF-8.
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        /// <summary>
        /// Summarize data for a single target
        /// </summary>
        /// <param name="caaScanResultItem">The target scan result.</param>
        /// <returns>A string with a summary.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SummaryForTarget(CaATargetScanResult caaScanResultItem)
        {
            try
            {
                var sb = new StringBuilder();
                // Builds one comma-separated line of the target's check flags and its two-face
                // deviations.
                sb.AppendFormat("Target {0}, ", caaScanResultItem.Target.Id);
                sb.AppendFormat("State {0}, ", caaScanResultItem.TargetScanResultState);
                sb.AppendFormat("IsHighElevationTargetCandidate {0}, ", caaScanResultItem.IsHighElevationTargetCandidate);
                sb.AppendFormat("IsHighElevationTarget {0}, ", caaScanResultItem.IsHighElevationTarget);
                sb.AppendFormat("IsTwoFaceDeviationInRanage {0}, ", caaScanResultItem.IsTwoFaceDeviationInRanage);
                sb.AppendFormat("TwoFaceDeviationInDistance {0}, ", caaScanResultItem.TwoFaceDeviationInDistance);
                // A missing azimuth or elevation deviation becomes 0 before it goes through
                // Rad2ArcSec, so it prints as that converted zero rather than blank.
                sb.AppendFormat("TwoFaceDeviationInAzimuth {0}, ", (caaScanResultItem.TwoFaceDeviationInAzimuth ?? default(double)).Rad2ArcSec());
                sb.AppendFormat("TwoFaceDeviationInElevation {0}", (caaScanResultItem.TwoFaceDeviationInElevation ?? default(double)).Rad2ArcSec());

                return sb.ToString();
            }
            catch (Exception exception)
            {
                TraceException(exception);
                // The exception message is returned so that the report gets a line for this target
                // instead of failing.
                return exception.Message;
            }
        }

        /// <summary>
        /// Writes a full list of the scan results.
        /// </summary>
        /// <param name="station1List">Results for station 1.</param>
        /// <param name="station2List">Results for station 2.</param>
        /// <returns>A string with a summary.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTargetListReport(IList<CaATargetScanResult> station1List, IList<CaATargetScanResult> station2List)
        {
            try
            {
                var sb = new StringBuilder();

                sb.AppendLine();

                // Rows are paired by index; with 5 station 1 results and 3 station 2 results, rows
                // 0 to 2 print both stations and rows 3 and 4 print station 1 only.
                for (var i = 0; i < Math.Max(station1List.Count, station2List.Count); i++)
                {
                    var station1 = station1List.Count > i;
                    var station2 = station2List.Count > i;

                    // Each entry is written with its own ToString through AppendFormat.
                    if (station1 && station2)
                    {
                        sb.AppendFormat("{0}: {1}\n{2}: {3}\n\n", CaAHelper.CaaStation1Name, station1List[i], CaAHelper.CaaStation2Name, station2List[i]);
                    }
                    else if (station1)
                    {
                        sb.AppendFormat("{0}: {1}\n\n", CaAHelper.CaaStation1Name, station1List[i]);
                    }
                    else
                    {
                        // Reached only when station 2 has more entries than station 1; two empty
                        // lists produce just two blank lines.
                        sb.AppendFormat("{0}: {1}\n\n", CaAHelper.CaaStation2Name, station2List[i]);
                    }
                }

                sb.AppendLine();

                return sb.ToString();
            }
            catch (Exception exception)
            {
                TraceException(exception);
                return exception.Message;
            }
        }

        /// <summary>
        /// Gets the text for the target view list.
        /// </summary>
        /// <param name="stationTargetLists">Results from Station 1 and Station 2</param>
        /// <returns>A string with the target status.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTargetListText(IList<IList<CaATargetScanResult>> stationTargetLists)
        {
            try
            {
                // Unlike the report writers, the lists are passed on without copying.
                var station1List = stationTargetLists.Count > 0 ? stationTargetLists[0] : new List<CaATargetScanResult>();
                var station2List = stationTargetLists.Count > 1 ? stationTargetLists[1] : new List<CaATargetScanResult>();

                return this.GetTargetListReport(station1List, station2List);
            }
            catch (Exception exception)
            {
                TraceException(exception);
                return exception.Message;
            }
        }

        /// <summary>
        /// Displays the resection definition view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartResection()
        {
            try
            {
                // The state is set first, so the resection page gets S2ScanningResectionTargets,
                // and CurrentScanBatch later resolves to that state's batch.
                this.SetCaAState(CaAState.S2ScanningResectionTargets);

                // The resection works from the rescanned station 1 batch, which
                // TriggerOverallCheckAndEvaluation filtered and backed up.
                var resectionDefinition = new CaAResectionDefinitionVM(
                                                this.Context,
                                                this.CaACurrState,
                                                this.ScanBatches[CaAState.S1RescanningHeTargets]);

                // The lambda keeps hold of this resection page so UpdateResection can read its
                // results once it completes.
                this.PanelStack.Push(resectionDefinition, () => this.UpdateResection(resectionDefinition));
            }
            catch (Exception exception)
            {
                TraceException(exception);
            }
        }

        /// <summary>
        /// Resection is complete.
        /// </summary>
        /// <param name="resection">The resection view model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateResection(CaAResectionDefinitionVM resection)
        {
            try
            {
                // The resection's computed setup becomes the station two setup used by later
                // steps.
                this.stationTwoSetup = resection.SetupResult;

                // Replaces the batch's definitions with the targets defined during resection,
                // taking the values of that keyed collection.
                this.CurrentScanBatch.TargetScanDefinition = new List<CaATargetScan>(resection.DefinedTargetScans.Select(s => s.Value));
                this.CurrentScanBatch.TargetScanResult = resection.TargetScanResults;
                // A new activity group is built from the new definitions and named after the
                // state, for example "S2ScanningResectionTargets".
                this.CurrentScanBatch.Activities = new ActivityGroup(Convert.ToString(this.CaACurrState), this.CurrentScanBatch.TargetScanDefinition);

                Tracer.TraceInformation(string.Format("Resection Setup: {0}", this.GetResectionSetupInfo()));
                Tracer.TraceInformation(string.Format("Resection Targets: {0}", this.CurrentScanBatch.TraceTatrgetResults()));

                // Activate is handed to CheckResults and is also the "No" answer below, so either
                // path returns to this page.
                Action action = () => this.Activate();

                if (this.CheckResults(this.CurrentScanBatch.TargetScanResult, action) == false)
                {
                    // "Yes" calls StartResection again, which starts a new resection page, and
                    // "No" runs Activate.
                    base.MessageBoxYesNo("Confirmation", "Invalid setup results.\nDo you want to repeat this resection?", this.StartResection, action);
                }
            }
            catch (Exception exception)
            {
                TraceException(exception);
            }
        }

        /// <summary>
        /// Display the angular settings view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisplayAngularSettings()
        {
            try
            {
                // Without any calculated parameters there is nothing to show, so the user is told
                // and sent back to the main menu.
                if (this.angularCheckResult == null || this.angularCheckResult.CalculatedAngularParameters == null || this.angularCheckResult.CalculatedAngularParameters.Count == 0)
                {
                    this.MessageBoxOk("Information", "The measurement configuration does not allow to determine the angular system parameters. Please try the angular parameter check again with a different measurement configuration.", MessageBoxImage.Information, this.BackToMainMenu);
                    return;
                }

                // The page gets both the check result and the stored parameters so it can show
                // them side by side.
                var angularParameters = new CaAAngParametersVM(this.Context, this.angularCheckResult, this.calculatedAngularParameters);
                // When this page completes, OnCaAAngParametersDataExchangeRequest saves the
                // parameters if the user asked to, writes the report and returns to the main menu.
                this.PanelStack.Push(angularParameters, () => this.OnCaAAngParametersDataExchangeRequest(angularParameters));
            }
            catch (Exception exception)
            {
                TraceException(exception);
            }
        }
    }
}
