using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;

using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Data;
using Alrinor.Scanning.Measurement.Decoders;
using Alrinor.Scanning.ScannerAPI.Data;
using ScanMode = Alrinor.Scanning.ScannerAPI.Data.ScanMode;

namespace Alrinor.Scanning.BackendAdapter
{
    public class Transaction : ITransaction, ITimeoutObject
    {
        #region Public methods

        public Transaction(IScanStoreTransaction scanStoreTransaction)
        {
            this.transaction = scanStoreTransaction;
        }

        public bool Commit()
        {
            bool commitResult = transaction.Commit();
            if (commitResult)
            {
                ClearCache();
            }
            return commitResult;
        }

        public bool Rollback()
        {
            bool rollbackResult = transaction.Rollback();
            if (rollbackResult)
            {
                ClearCache();
            }
            return rollbackResult;
        }

        public string GetProjectName(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.Name;
        }

        public string GetProjectDescription(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.Description;
        }

        public void SetProjectDescription(Guid projectGuid, string description)
        {
            Project project = LoadProject(projectGuid);
            project.Description = description;
            transaction.InsertOrUpdate(project);
        }

        public DateTime GetProjectCreationTime(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.Date;
        }

        public string GetProjectCreator(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.Creator;
        }

        public void SetProjectCreator(Guid projectGuid, string creator)
        {
            Project project = LoadProject(projectGuid);
            project.Creator = creator;
            transaction.InsertOrUpdate(project);
        }

        public long GetProjectSize(Guid projectGuid)
        {
            ProjectInfo projectInfo = LoadProjectInfo(projectGuid);
            return projectInfo.Size;
        }

        public UInt32 GetProjectModificationIndex(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.ModificationIndex;
        }

        public void SetProjectSetupNameTemplate(Guid projectGuid, string nameTemplate)
        {
            Project project = LoadProject(projectGuid);
            project.StationIdTemplate = nameTemplate;
            transaction.InsertOrUpdate(project);
        }

        public string GetProjectSetupNameTemplate(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.StationIdTemplate;
        }

        public string GetNextSetupNameFromTemplate(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return project.GetNextStationName();
        }

        public IEnumerable<string> GetSetupsInProject(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);

            List<string> setupIds = new List<string>();

            foreach (Setup setup in project.Setups)
            {
                IEnumerable<RangeScanResult> results = transaction.LoadResults(projectGuid, setup.Id, false).OfType<RangeScanResult>();
                if (results.Any(a => a.Lwpos.Any()))
                {
                    setupIds.Add(setup.Id.ToString());
                }
            }

            return setupIds;
        }

        public int GetNumberOfSetupsInProject(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return (int)project.Setups.LongCount();
        }

        public string GetSetupName(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.StationPoint.Name;
        }

        public DateTime GetSetupCreationTime(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.TimeStamp;
        }

        public Matrix GetSetupRotationMatrix(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.GetRotationMatrix();
        }

        public Vector GetSetupPoint(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.StationPoint.CurrentCoordinate;
        }

        public string GetSetupInstrumentType(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.InstrumentType;
        }

        public string GetSetupInstrumentSerialNr(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.InstrumentSerialNr;
        }

        public string GetSetupInstrumentFirmware(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.InstrumentFirmware;
        }

        public Alrinor.Scanning.ScannerAPI.Data.SetupMethod GetSetupMethod(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return (Alrinor.Scanning.ScannerAPI.Data.SetupMethod)setup.Method;
        }
      
        public double GetSetupHeightOverPoint(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.HeightOverPoint;
        }

        public UInt32 GetSetupModificationIndex(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            return setup.ModificationIndex;
        }

        public Matrix GetSetupPose(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            SetupPose setupPose = transaction.LoadSetupPose(projectGuid, setup.Id);
            if (setupPose == null)
            {
                throw new ResourceMissingException("Setup has no pose");
            }
            return setupPose.Pose;
        }

        public void SetSetupPose(Guid projectGuid, Guid setupGuid, Matrix pose)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            var setupPose = new SetupPose(setup.Id, pose);
            transaction.InsertOrUpdate(projectGuid, setupPose);
        }
        
        public void RemoveSetupPose(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);
            SetupPose setupPose = transaction.LoadSetupPose(projectGuid, setup.Id);
            if (setupPose == null)
            {
                throw new ResourceMissingException("Setup Pose not found");
            }
            transaction.DeleteSetupPose(projectGuid, setupGuid);
        }

        public bool GetSetupIsInTraverse(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            TraverseSetup traverseSetup = transaction.LoadTraverseSetup(projectGuid, setup.Id);
            return traverseSetup != null;
        }

        /// <summary>
        /// Retrieves all results in descending order on time of importance that are contained in the setup with the given id.
        /// </summary>
        /// <param name="projectGuid">Id of project containing the setup the results are in</param>
        /// <param name="setupGuid">Id of setup to retrieve results from</param>
        /// <remarks>
        /// The result ids are string formatted like {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}
        /// where X can be [0-9A-F]
        /// </remarks>
        public IEnumerable<string> GetAllResultsInSetup(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            Result[] results = transaction.LoadResults(projectGuid, setup.Id, false);

            IEnumerable<string> resultIds =
                from Result result in results.OrderByDescending(a => a.End)
                select result.Id.ToString();

            return resultIds;
        }


        /// <summary>
        /// Retrieves all ScanResults in descending order on time of importance that are contained in the setup with the given id.
        /// </summary>
        /// <param name="projectGuid">Id of project containing the setup the results are in</param>
        /// <param name="setupGuid">Id of setup to retrieve results from</param>
        /// <remarks>
        /// The result ids are string formatted like {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}
        /// where X can be [0-9A-F]
        /// </remarks>
        public IEnumerable<string> GetScanResultsInSetup(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            Result[] results = transaction.LoadResults(projectGuid, setup.Id, false);

            IEnumerable<string> resultIds =
                from Result result in results
                where result is RangeScanResult && ((RangeScanResult)result).NumScannedLines > 0 &&
                      !(((RangeScanResult)result).ScanMode == Alrinor.Scanning.Data.ScanMode.Image)
                orderby result.End descending
                select result.Id.ToString();

            return resultIds;
        }

        /// <summary>
        /// Retrieves all ImageResults in descending order on time of importance that are contained in the setup with the given id.
        /// </summary>
        /// <param name="projectGuid">Id of project containing the setup the results are in</param>
        /// <param name="setupGuid">Id of setup to retrieve results from</param>
        /// <remarks>
        /// The result ids are string formatted like {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}
        /// where X can be [0-9A-F]
        /// </remarks>
        public IEnumerable<string> GetImageResultsInSetup(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            Result[] results = transaction.LoadResults(projectGuid, setup.Id, false);

            List<string> resultIdsOrdered = new List<string>();

            resultIdsOrdered.AddRange((
                from Result result in results
                where result is ImageScanResult && ((ImageScanResult)result).NoOfFiles > 0
                orderby result.End descending
                select result.Id.ToString()));

            resultIdsOrdered.AddRange((
                from Result result in results
                where result is ImageScanExtCamResult && ((ImageScanExtCamResult)result).NoOfFiles > 0 && ((ImageScanExtCamResult)result).HasCamOriNamePrefix == false
                orderby result.End descending
                select result.Id.ToString()));

            return resultIdsOrdered;
        }

        /// <summary>
        /// Retrieves all TargetResults in descending order on time of importance that are contained in the setup with the given id.
        /// </summary>
        /// <param name="projectGuid">Id of project containing the setup the results are in</param>
        /// <param name="setupGuid">Id of setup to retrieve results from</param>
        /// <remarks>
        /// The result ids are string formatted like {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}
        /// where X can be [0-9A-F]
        /// </remarks>
        public IEnumerable<string> GetTargetResultsInSetup(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            Result[] results = transaction.LoadResults(projectGuid, setup.Id, false);

            IEnumerable<string> resultIds =
                from Result result in results
                where result is TargetScanResult && ((TargetScanResult)result).NumScannedLines > 0 && ((TargetScanResult)result).HasCamOriNamePrefix == false
                orderby result.End descending
                select result.Id.ToString();

            return resultIds;
        }

        /// <summary>
        /// Retrieve the size calculated in bytes, of all file sizes of all results in the given setup
        /// </summary>
        /// <param name="projectGuid">Id of project containing the setup the results are in</param>
        /// <param name="setupGuid">Id of setup to retrieve results from</param>
        public long GetSetupSize(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            Result[] results = transaction.LoadResults(projectGuid, setup.Id, false);

            return (from Result result in results select result.TotalSize).Sum();
        }


        public string GetResultName(Guid projectGuid, Guid resultGuid)
        {
            Result result = LoadResult(projectGuid, resultGuid);
            return result.Name;
        }

        public string GetResultType(Guid projectGuid, Guid resultGuid)
        {
            Result result = LoadResult(projectGuid, resultGuid);
            return result.Type;
        }

        public DateTime GetResultBegin(Guid projectGuid, Guid resultGuid)
        {
            Result result = LoadResult(projectGuid, resultGuid);
            return result.Begin;
        }

        public DateTime GetResultEnd(Guid projectGuid, Guid resultGuid)
        {
            Result result = LoadResult(projectGuid, resultGuid);
            return result.End;
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily",
            Justification = "Explicit to avoid errors because current interface is IScanResult and these casts fails!")]
        public long GetResultSize(Guid projectGuid, Guid resultGuid)
        {
            Result result = LoadResult(projectGuid, resultGuid);
            return result.TotalSize;
        }

        public ScanResolution GetScanResolution(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.Resolution;
        }

        public ScanQuality GetScanQualitySetting(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            if (scanResult.QualitySetting != null)
            {
                return scanResult.QualitySetting.Value;
            }
            throw new ResourceMissingException("Result has no quality setting");
        }

        public bool GetScanCompensatorEnabled(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.Compensator;
        }

        public double GetScanCenterAz(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.CenterAz;
        }

        public double GetScanCenterEl(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.CenterEl;
        }

        public double GetScanDeltaAz(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.DeltaAz;
        }

        public double GetScanDeltaEl(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.DeltaEl;
        }

        public Int32 GetScanNumAz(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.NumAz;
        }

        public Int32 GetScanNumScannedLines(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.NumScannedLines;
        }


        public Int32 GetScanNumEl(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return scanResult.NumEl;
        }

        public ScanMode GetScanMode(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            if (scanResult.ScanMode != null)
            {
                return scanResult.ScanMode.Value;
            }
            throw new ResourceMissingException("Result has no ScanMode");
        }


        public ScanSensitivity GetScanSensitivitySetting(Guid projectGuid, Guid resultGuid)
        {
            IScanResult scanResult = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            if (scanResult.SensitivitySetting != null)
            {
                return scanResult.SensitivitySetting.Value;
            }
            throw new ResourceMissingException("Result has no Sensitivity Setting");
        }

        public IEnumerable<string> GetLwpoSliceIds(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = LoadSetup(projectGuid, setupGuid);

            IEnumerable<RangeScanResult> results =
                transaction.LoadResults(projectGuid, setup.Id, false).OfType<RangeScanResult>();

            RangeScanResult lastScanResult = results.OrderByDescending(a => a.End).FirstOrDefault(a => a.Lwpos.Count > 0);

            if (lastScanResult != null)
            {
                return (lastScanResult.Lwpos.Values.Select(slice => slice.BlobSliceData.BlobSliceId.ToString()));

            }
            throw new ResourceMissingException("Setup does not contain any Lwpo slices");
        }
        
        public LwpoType GetLwpoSliceType(Guid projectGuid, Guid sliceGuid)
        {
            Project project = this.LoadProject(projectGuid);

            IEnumerable< Setup > setups = project.Setups;
            foreach (var setup in setups)
            {
                IEnumerable<RangeScanResult> results = transaction.LoadResults(projectGuid, setup.Id, false).OfType<RangeScanResult>();
                foreach (var resScan in results)
                {
                    foreach (KeyValuePair <LwpoType, Lwpo> slice in resScan.Lwpos)
                    {
                        if (slice.Value.BlobSliceData.BlobSliceId.Equals(sliceGuid))
                        {
                            return slice.Value.LwpoTypeId;
                        }
                    }
                }
            }
            throw new InvalidGuidException(typeof(BlobSliceData), sliceGuid);
        }

        public UInt32 GetLwpoSliceCrc32(Guid projectGuid, Guid sliceGuid)
        {
            Project project = this.LoadProject(projectGuid);

            IEnumerable<Setup> setups = project.Setups;
            foreach (var setup in setups)
            {
                IEnumerable<RangeScanResult> results = transaction.LoadResults(projectGuid, setup.Id, false).OfType<RangeScanResult>();
                foreach (var resScan in results)
                {
                    foreach (KeyValuePair<LwpoType, Lwpo> slice in resScan.Lwpos)
                    {
                        if (slice.Value.BlobSliceData.BlobSliceId.Equals(sliceGuid))
                        {
                            return slice.Value.Crc32;
                        }
                    }
                    

                }
            }
            throw new InvalidGuidException(typeof(BlobSliceData), sliceGuid);
        }

        public Stream GetLwpoSliceStream(Guid projectGuid, Guid sliceGuid)
        {
            Project project = this.LoadProject(projectGuid);

            IEnumerable<Setup> setups = project.Setups;
            foreach (var setup in setups)
            {
                IEnumerable<RangeScanResult> results = transaction.LoadResults(projectGuid, setup.Id, false).OfType<RangeScanResult>();
                foreach (var resScan in results)
                {
                    foreach (KeyValuePair<LwpoType, Lwpo> slice in resScan.Lwpos)
                    {
                        if (slice.Value.BlobSliceData.BlobSliceId.Equals(sliceGuid))
                        {
                          return transaction.GetBlobSliceStream(projectGuid, slice.Value.BlobSliceData.BlobSliceId, true);
                        }
                    }
                }
            }
            throw new InvalidGuidException(typeof(BlobSliceData), sliceGuid);
        }

        /// <summary>
        /// Gets the no of files.
        /// </summary>
        public Int32 GetImageNoOfFiles(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.NoOfFiles;
        }

        /// <summary>
        /// Gets the creation date.
        /// </summary>
        public DateTime GetImageCreationDate(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.CreationDate;
        }

        /// <summary>
        /// Gets the compensator active.
        /// </summary>
        public bool GetImageCompensatorActive(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.Compensator;
        }

        /// <summary>
        /// Gets the center azimuth.
        /// </summary>
        public double GetImageCenterAzimuth(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.CenterAz;
        }

        /// <summary>
        /// Gets the center elevation.
        /// </summary>
        public double GetImageCenterElevation(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.CenterEl;
        }

        /// <summary>
        /// Gets the delta azimuth.
        /// </summary>
        /// <param name="projectGuid">The project id.</param>
        /// <param name="resultGuid">The result id.</param>
        /// <returns>Value.</returns>
        public double GetImageDeltaAzimuth(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.DeltaAz;
        }

        /// <summary>
        /// Gets the delta elevation.
        /// </summary>
        /// <param name="projectGuid">The project id.</param>
        /// <param name="resultGuid">The result id.</param>
        /// <returns>Value.</returns>
        public double GetImageDeltaElevation(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.DeltaEl;
        }

        /// <summary>
        /// Gets the image result name.
        /// </summary>
        /// <param name="projectGuid">The project id.</param>
        /// <param name="resultGuid">The result id.</param>
        /// <returns>Value.</returns>
        public string GetImageResultName(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.Name;
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        public int GetImageWidth(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.PictureWidth;
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        public int GetImageHeight(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.PictureHeight;
        }

        /// <summary>
        /// Gets the auto exposure.
        /// </summary>
        public bool GetImageAutoExposure(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.AutoExposure;
        }

        /// <summary>
        /// Gets the exposure time.
        /// </summary>
        public TimeSpan GetImageExposureTime(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.ExposureTime;
        }

        /// <summary>
        /// Gets the HDR.
        /// </summary>
        public bool GetImageHdr(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.HdrImaging;
        }

        public WhiteBalance GetImageWhiteBalance(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.WhiteBalance;
        }

        public bool GetImageExtCamera(Guid projectGuid, Guid resultGuid)
        {
            IImageResultEx imageResult = GetImageResult(projectGuid, resultGuid);
            return imageResult.ExtCamera;
        }

        public Guid CreateNewProject(StorageLocation location, ScannerType scannerType, string name)
        {
            // First check validity of input
            if (!transaction.IsLocationAvailable(location))
            {
                throw new LocationUnavailableException(string.Format(CultureInfo.InvariantCulture,
                                                                     "Location ({0}) is not available.", location));
            }
            if (transaction.ExistProject(a => a.Name == name))
            {
                throw new InvalidArgumentException(string.Format(CultureInfo.InvariantCulture, "Project {0} already exists", name));
            }
            var projectObject = new Project
            {
                Name = name,
                ScannerType = scannerType,
                Location = location,
                Date = DateTime.Now
            };
            transaction.InsertOrUpdate(projectObject);
            return projectObject.Id;
        }

        public void DeleteProject(Guid projectGuid)
        {
            Project project = this.LoadProject(projectGuid);
            this.transaction.DeleteProject(project.Id, true);
            ClearCache();
        }

        public void DeleteSetup(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            this.transaction.DeleteSetup(projectGuid, setup.Id, true);
        }

        public IEnumerable<Tag> GetProjectTags(Guid projectGuid)
        {
            Project project = this.LoadProject(projectGuid);
            Tag[] tags = transaction.LoadTags(project.Id);
            var filteredTags = tags.Where(a => a.SetupId == Guid.Empty);
            return filteredTags;
        }

        public IEnumerable<Tag> GetSetupTags(Guid projectGuid, Guid setupGuid)
        {
            Setup setup = this.LoadSetup(projectGuid, setupGuid);
            var tags = transaction.LoadTags(projectGuid).Where(a=> a.SetupId== setup.Id);
            return tags;
        }

        public Guid AddProjectTag(Guid projectId, string name)
        {
            Project project = this.LoadProject(projectId);
            var tag = new Tag(project.Id, name);
            this.transaction.InsertOrUpdate(tag);
            return tag.Id;
        }

        public Guid AddSetupTag(Guid projectId, Guid setupId, string name)
        {
            Setup setup = this.LoadSetup(projectId, setupId);
            var tag = new Tag(projectId, setup.Id, name);
            this.transaction.InsertOrUpdate(tag);
            return tag.Id;
        }

        public int GetNumberOfTagsInProject(Guid projectGuid)
        {
            Tag[] tags = transaction.LoadTags(projectGuid);
            int number = tags.Count(a => a.SetupId == Guid.Empty);
            return number;
        }

        public int GetNumberOfTagsInSetup(Guid projectGuid, Guid setupGuid)
        {
            Tag[] tags = transaction.LoadTags(projectGuid);
            int number = tags.Count(a => a.SetupId == setupGuid);
            return number;
        }
        
        /// <summary>
        /// Removes the tag.
        /// </summary>
        public void RemoveTag(Guid projectId, Guid tagId)
        {
            Tag tag = this.GetTag(projectId, tagId);
            this.transaction.DeleteTag(projectId, tag.Id);
        }

        /// <summary>
        /// Sets the name.
        /// </summary>
        public void SetTagName(Guid projectId, Guid tagId, string name)
        {
            Tag tag = this.GetTag(projectId, tagId);
            tag.Name = name;
            this.transaction.InsertOrUpdate(tag);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string GetTagName(Guid projectId, Guid tagId)
        {
            Tag tag = this.GetTag(projectId, tagId);
            return tag.Name;
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        public void SetTagDescription(Guid projectId, Guid tagId, string description)
        {
            Tag tag = this.GetTag(projectId, tagId);
            tag.Description = description;
            this.transaction.InsertOrUpdate(tag);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string GetTagDescription(Guid projectId, Guid tagId)
        {
            Tag tag = this.GetTag(projectId, tagId);
            return tag.Description;
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        public void SetTagPosition(Guid projectId, Guid tagId, Vector position)
        {
            Tag tag = this.GetTag(projectId, tagId);
            tag.Position = position;
            this.transaction.InsertOrUpdate(tag);
        }

        /// <summary>
        /// Sets the blob.
        /// </summary>
        public Stream SetTagBlob(Guid projectId, Guid tagId, string mimeType, string filename)
        {
            Tag tag = this.GetTag(projectId, tagId);
            tag.MimeType = mimeType;
            tag.Filename = filename;
            this.transaction.InsertOrUpdate(tag);
            var blobPath = Path.Combine("Tags", "Tag_"+tag.Id.ToString().Substring(0,8) + Path.GetFileName(filename));
            if (tag.SetupId != Guid.Empty)
            {
                Setup setup = this.LoadSetup(tag.ProjectId, tag.SetupId);
                blobPath = Path.Combine(setup.StationPoint.Name+"_"+setup.Name,blobPath);
            }
         
            tag.Blob = new BlobSliceData(Guid.NewGuid(), BinaryType.Tag, blobPath);
            this.transaction.InsertTagBlob(tag);
            return transaction.GetBlobSliceStream(projectId, tag.Blob.BlobSliceId,false);
        }

        /// <summary>
        /// Gets blob.
        /// </summary>
        public Stream GetTagBlobStream(Guid projectId, Guid tagId)
        {
            Tag tag = this.GetTag(projectId, tagId);
            return this.transaction.GetBlobSliceStream(projectId, tag.Blob.BlobSliceId, true);
        }

        /// <summary>
        /// Gets the MIME type set with the blob.
        /// </summary>
        public string GetTagMimeType(Guid projectId, Guid tagId)
        {
            Tag tag = this.GetTag(projectId, tagId);
            return tag.MimeType;
        }

        /// <summary>
        /// Gets the modification index.
        /// </summary>
        public uint GetTagModificationIndex(Guid projectGuid, Guid tagId)
        {
            Tag tag = this.GetTag(projectGuid, tagId);
            return (uint)tag.ModificationIndex;
        }
        #endregion


        public IEnumerable<Link> GetLinks(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return this.transaction.LoadLinks(project.Id);
        }

        /// <summary>
        /// Gets a link between two setups.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="fromSetupGuid">Setup id of link source.</param>
        /// <param name="toSetupGuid">Setup id of link target.</param>
        /// <returns>Created link, or exception if it is not found</returns>
        public Link GetLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid)
        {
            Setup fromSetup = this.LoadSetup(projectGuid, fromSetupGuid);
            Setup toSetup = this.transaction.LoadSetup(projectGuid, toSetupGuid);
            if (toSetup == null)
            {
                throw new InvalidGuidException(typeof(Setup), toSetupGuid);
            }
            Link link = this.transaction.LoadLink(projectGuid, fromSetup.Id, toSetup.Id);
            if (link != null)
            {
                return link;
            }
            throw new ResourceMissingException("Link does not exist");
        }

        /// <summary>
        /// Adds a link between two setups.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="fromSetupGuid">Setup id of link source.</param>
        /// <param name="toSetupGuid">Setup id of link target.</param>
        /// <param name="type">Type value of the link to be used.</param>
        public void AddLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid, LinkType type)
        {
            Setup fromSetup = this.LoadSetup(projectGuid, fromSetupGuid);
            Setup toSetup = this.transaction.LoadSetup(projectGuid, toSetupGuid);
            if (toSetup == null )
            {
                throw new InvalidGuidException(typeof(Setup), toSetupGuid);
            }
            var link = new Link(fromSetup.Id, toSetup.Id, type);
            this.transaction.InsertOrUpdate(projectGuid, link);
        }

        /// <summary>
        /// Removes a link between two setups.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="fromSetupGuid">Setup id of link source.</param>
        /// <param name="toSetupGuid">Setup id of link target.</param>
        public void DeleteLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid)
        {
            Setup fromSetup = this.LoadSetup(projectGuid, fromSetupGuid);
            Setup toSetup = this.transaction.LoadSetup(projectGuid, toSetupGuid);
            if (toSetup == null)
            {
                throw new InvalidGuidException(typeof(Setup), toSetupGuid);
            }
            Link link = this.transaction.LoadLink(projectGuid, fromSetup.Id, toSetup.Id);
            if (link == null)
            {
                throw new ResourceMissingException("Link does not exist");
            }
            this.transaction.DeleteLink(projectGuid, fromSetup.Id, toSetup.Id);
        }

        /// <summary>
        /// Gets the number of links present in the requested project.
        /// </summary>
        /// <param name="projectGuid">The requested project id.</param>
        /// <returns>The number of links</returns>
        public int GetNumberOfLinksInProject(Guid projectGuid)
        {
            Project project = LoadProject(projectGuid);
            return this.transaction.LoadLinks(project.Id).Count();
        }

        /// <summary>
        /// Put a link into a bundle.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="fromSetupGuid">Setup id of link source.</param>
        /// <param name="toSetupGuid">Setup id of link target.</param>
        /// <param name="bundleGuid">Bundle id of bundle containing the link</param>
        public void InsertLinkIntoBundle(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid, Guid bundleGuid)
        {
            Link link = this.GetLink(projectGuid, fromSetupGuid, toSetupGuid);
            Bundle bundle = this.GetBundle(projectGuid, bundleGuid);
            link.BundleId = bundle.Id;
            this.transaction.InsertOrUpdate(projectGuid, link);
        }

        /// <summary>
        /// Remove a link from any bundle.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="fromSetupGuid">Setup id of link source.</param>
        /// <param name="toSetupGuid">Setup id of link target.</param>
        public void RemoveLinkFromBundle(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid)
        {
            Link link = this.GetLink(projectGuid, fromSetupGuid, toSetupGuid);
            link.BundleId = Guid.Empty;
            this.transaction.InsertOrUpdate(projectGuid, link);
        }

        /// <summary>
        /// Adds a bundle to a project.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="name">Name of the bundle.</param>
        /// <returns>Id of the new bundle.</returns>
        public Guid AddBundle(Guid projectGuid, string name)
        {
            Project project = this.LoadProject(projectGuid);
            var bundle = new Bundle(project.Id, name);
            this.transaction.InsertOrUpdate(bundle);
            return bundle.Id;
        }

        /// <summary>
        /// Removes a specific bundle from a project.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="bundleGuid">The specific bundle - id.</param>
        public void RemoveBundle(Guid projectGuid, Guid bundleGuid)
        {
            Bundle bundle = this.GetBundle(projectGuid, bundleGuid);
            this.transaction.DeleteBundle(bundle.ProjectId, bundle.Id);
        }

        /// <summary>
        /// Gets a specific bundle from a project.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="bundleGuid">The specific bundle - id.</param>
        public Bundle GetBundle(Guid projectGuid, Guid bundleGuid)
        {
            Project project = this.LoadProject(projectGuid);
            Bundle bundle = this.transaction.LoadBundle(project.Id, bundleGuid);
            if (bundle == null)
            {
                throw new InvalidGuidException(typeof(Bundle), bundleGuid);
            }
            return bundle;
        }

        /// <summary>
        /// Sets the name of a bundle.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <param name="bundleGuid">The specific bundle - id.</param>
        /// <param name="name">The name</param>
        public void SetBundleName(Guid projectGuid, Guid bundleGuid, string name)
        {
            Bundle bundle = this.GetBundle(projectGuid, bundleGuid);
            bundle.Name = name;
            this.transaction.InsertOrUpdate(bundle);
        }

        /// <summary>
        /// Gets all bundles from a project.
        /// </summary>
        /// <param name="projectGuid">Project id</param>
        /// <returns>Project bundles, or exception if project is not found</returns>
        public IEnumerable<Bundle> GetBundles(Guid projectGuid)
        {
            Project project = this.LoadProject(projectGuid);
            return this.transaction.LoadBundles(project.Id);
        }

        /// <summary>
        /// Gets the number of bundles present in the requested project.
        /// </summary>
        /// <param name="projectGuid">The requested project id.</param>
        /// <returns>The number of bundles</returns>
        public int GetNumberOfBundlesInProject(Guid projectGuid)
        {
            return GetBundles(projectGuid).Count();
        }

        /// <summary>
        /// Gets all setups from a bundle
        /// </summary>
        /// <param name="projectGuid">ProjectID</param>
        /// <param name="bundleGuid">BundleID</param>

        public IEnumerable<string> GetSetupsInBundle(Guid projectGuid, Guid bundleGuid)
        {
            //For each link in bundle one of the setups will not appear twice since that would mean a degrade in the interface.
            
            Bundle bundle = this.GetBundle(projectGuid, bundleGuid);
            
            var setupIdSet = new HashSet<Guid>();
            foreach (var link in this.GetLinks(projectGuid).Where(a => a.BundleId == bundle.Id))
            {
                setupIdSet.Add(link.FromSetupId);
                setupIdSet.Add(link.ToSetupId);
            }
            return setupIdSet.Select(a=>a.ToString()).ToArray();
        }
       
        
        /// <summary>
        /// Determines that the scan result is double scan.
        /// </summary>
        /// <param name="projectGuid">The project Id.</param>
        /// <param name="resultGuid">The result Id.</param>
        /// <returns>true if DoubleScan.</returns>
        public bool GetScanIsDoubleScan(Guid projectGuid, Guid resultGuid)
        {
            var res = LoadScanResultAsType<IScanResult>(projectGuid, resultGuid);
            return res
                .DoubleScan;
        }

        #region Private methods

        private IScanResult LoadScanResultAsType<IScanResult>(Guid anProjectGuid, Guid anResultGuid)
        {
            if (mScanResult != null && mScanResult.Id == anResultGuid)
            {
                return (IScanResult)mScanResult;
            }

            ProjectInfo project = this.LoadProjectInfo(anProjectGuid);

            Result aLoadResult = transaction.LoadResult(anProjectGuid, anResultGuid, false);
            if (aLoadResult == null)
            {
                mScanResult = null;
                throw new InvalidGuidException(typeof(Result), anResultGuid);
            }

            if (!(aLoadResult is RangeScanResult))
            {
                mScanResult = null;
                throw new InvalidResourceException(typeof(Result), typeof(RangeScanResult));
            }

            Activity activity = this.transaction.LoadActivity(aLoadResult.ProjectId, aLoadResult.ActivityId);
            if (!(activity is RangeScan))
            {
                mImageResult = null;
                throw new InvalidResourceException(typeof(Activity), typeof(RangeScan));
            }

            mScanResult = new ScanResultImpl(aLoadResult as RangeScanResult, activity, project.ScannerType);

            return (IScanResult)mScanResult;
        }

        private IImageResultEx GetImageResult(Guid anProjectGuid, Guid anResultGuid)
        {
            if (mImageResult != null && mImageResult.Id == anResultGuid)
            {
                return mImageResult;
            }

            // Load the ResultData first, to figure out the type...
            Result aLoadResult = LoadResult(anProjectGuid, anResultGuid);
            if (!(aLoadResult is ImageScanResult))
            {
                mImageResult = null;
                throw new InvalidResourceException(typeof(Result), typeof(ImageScanResult));
            }

            Activity activity = transaction.LoadActivity(aLoadResult.ProjectId, aLoadResult.ActivityId);
            if (!(activity is ImageScan))
            {
                mImageResult = null;
                throw new InvalidResourceException(typeof(Activity), typeof(ImageScan));
            }

            mImageResult = new ImageResultExImpl(aLoadResult as ImageScanResult, activity as ImageScan);
            return mImageResult;
        }

        /// <summary>
        /// Loads the project.
        /// </summary>
        /// <param name="anProjectGuid">The project Id.</param>
        /// <returns>Loaded project.</returns>
        private Project LoadProject(Guid anProjectGuid)
        {
            if (mProject == null || mProject.Id != anProjectGuid)
            {
                Project lLocalProject = transaction.LoadProject(anProjectGuid);
                if (lLocalProject == null)
                {
                    throw new InvalidGuidException(typeof(Project), anProjectGuid);
                }
                mProject = lLocalProject;
            }
            return mProject;
        }
        private ProjectInfo LoadProjectInfo(Guid anProjectGuid)
        {
            if (mProjectInfo == null || mProjectInfo.Id != anProjectGuid)
            {
                ProjectInfo lLocalProject = transaction.LoadProjectInfo(anProjectGuid);
                if (lLocalProject == null)
                {
                    throw new InvalidGuidException(typeof(Project), anProjectGuid);
                }
                mProjectInfo = lLocalProject;
            }
            return mProjectInfo;
        }
        
        /// <summary>
        /// Loads the setup.
        /// </summary>
        /// <param name="anProjectGuid">The project Id.</param>
        /// <param name="anSetupGuid">The setup Id.</param>
        /// <returns>Loaded setup.</returns>
        private Setup LoadSetup(Guid anProjectGuid, Guid anSetupGuid)
        {
            LoadProject(anProjectGuid);

            Setup setup = transaction.LoadSetup(anProjectGuid, anSetupGuid);
            if (setup == null)
            {
                throw new InvalidGuidException(typeof(Setup), anSetupGuid);
            }
            return setup;
        }

        /// <summary>
        /// Loads the result.
        /// </summary>
        /// <param name="anProjectGuid">The project Id.</param>
        /// <param name="anResultGuid">The result Id.</param>
        /// <returns>Loaded result.</returns>
        private Result LoadResult(Guid anProjectGuid, Guid anResultGuid)
        {
            Project project = LoadProject(anProjectGuid);

            Result result = transaction.LoadResult(project.Id, anResultGuid, false);
            if (result == null)
            {
                throw new InvalidGuidException(typeof(Result), anResultGuid);
            }
            return result;
        }

        /// <summary>
        /// Gets the tag, specified by it's ID
        /// </summary>
        /// <param name="projectId">Project ID</param>
        /// <param name="tagId">Tag ID</param>
        /// <returns>The tag</returns>
        public Tag GetTag(Guid projectId, Guid tagId)
        {
            Project project = this.LoadProject(projectId);
            Tag tag = this.transaction.LoadTag(project.Id, tagId);
            if (tag == null)
            {
                throw new InvalidGuidException(typeof(Tag), tagId);
            }
            return tag;
        }

        /// <summary>
        /// Sets the thumbnail of the selected project.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="codecFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
        public Stream SetProjectThumbnail(Guid projectId, int codecFormat)
        {
            //Get project
            Project project = this.LoadProject(projectId);

            //If the project already had a thumbnail - delete it as the project may only have one.
            if (project.ThumbnailId != Guid.Empty)
            {
                this.transaction.DeleteThumbnail(project.Id, project.ThumbnailId);
            }

            // Set new thumbnail
            Thumbnail thumbnail = new Thumbnail(project.Id, ThumbnailType.Project, codecFormat);
            this.transaction.InsertOrUpdate(thumbnail);

            //Update project with new thumbnail id
            project.ThumbnailId = thumbnail.Id;
            this.transaction.InsertOrUpdate(project);

            //Name of blob file for thumbnail
            string thumbnailName = "ProjectThumbnail_" + thumbnail.Id.ToString().Substring(0, 8);

            //Add blob for thumbnail
            thumbnail.BlobData = new BlobSliceData(Guid.NewGuid(), BinaryType.Image, thumbnailName);
            this.transaction.InsertThumbnailBlob(thumbnail);

            //Return image stream
            return transaction.GetBlobSliceStream(projectId, thumbnail.BlobData.BlobSliceId, false);
        }

        /// <summary>
        /// Gets the thumbnail of the selected project.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="codeFormat">Format of the image codec.</param>
        public Stream GetProjectThumbnailStream(Guid projectId, out Int32 codeFormat)
        {
            //Get project
            Project project = this.LoadProject(projectId);

            //Get thumbnail
            Thumbnail thumbnail = this.transaction.LoadThumbnails(project.Id).Where(a => a.Type == ThumbnailType.Project).FirstOrDefault();

            //If no thumbnail existed - Throw exception
            if (thumbnail == null)
            {
                throw new InvalidGuidException(typeof(Thumbnail), projectId);
            }
            codeFormat = thumbnail.CodecFormat;
            //Return stream
            return transaction.GetBlobSliceStream(projectId, thumbnail.BlobData.BlobSliceId, true);
        }


        /// <summary>
        /// Sets the thumbnail of the selected tag.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="tagId">The tag id.</param>
        /// <param name="codecFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
        public Stream SetTagThumbnail(Guid projectId, Guid tagId, int codecFormat)
        {
            //Get tag
            Tag tag = this.GetTag(projectId, tagId);

            //If the tag already had a thumbnail - delete it as the tag may only have one.
            if (tag.ThumbnailId != Guid.Empty)
            {
                this.transaction.DeleteThumbnail(tag.ProjectId, tag.ThumbnailId);
            }

            // Set new thumbnail
            Thumbnail thumbnail = new Thumbnail(tag.ProjectId, ThumbnailType.Tag, codecFormat);
            this.transaction.InsertOrUpdate(thumbnail);

            //Update tag with new thumbnail id
            tag.ThumbnailId = thumbnail.Id;
            this.transaction.InsertOrUpdate(tag);

            //Name of blob file for thumbnail
            string thumbnailName = Path.Combine("Tags", "Thumbnail_" + thumbnail.Id.ToString().Substring(0, 8));
            if (tag.SetupId != Guid.Empty)
            {
                Setup setup = this.LoadSetup(thumbnail.ProjectId, tag.SetupId);
                thumbnailName = Path.Combine(setup.StationPoint.Name + "_" + setup.Name, thumbnailName);
            }

            //Add blob for thumbnail
            thumbnail.BlobData = new BlobSliceData(Guid.NewGuid(), BinaryType.Image, thumbnailName);
            this.transaction.InsertThumbnailBlob(thumbnail);

            //Return image stream
            return transaction.GetBlobSliceStream(tag.ProjectId, thumbnail.BlobData.BlobSliceId, false);
        }

        /// <summary>
        /// Gets the thumbnail of the selected tag.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="tagId">The tag id.</param>
        /// <param name="codeFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
        public Stream GetTagThumbnailStream(Guid projectId, Guid tagId, out Int32 codeFormat)
        {
            //Get tag
            Tag tag = this.GetTag(projectId, tagId);

            //Get thumbnail
            Thumbnail thumbnail = this.transaction.LoadThumbnail(tag.ProjectId, tag.ThumbnailId);

            //If no thumbnail existed - Throw exception
            if (thumbnail == null)
            {
                throw new InvalidGuidException(typeof(Thumbnail), tag.ThumbnailId);
            }
            codeFormat = thumbnail.CodecFormat;
            //Return stream
            return transaction.GetBlobSliceStream(tag.ProjectId, thumbnail.BlobData.BlobSliceId, true);
        }

        /// <summary>
        /// Deletes the tag thumbnail
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="tagId">The tag id.</param>
        public void DeleteTagThumbnail(Guid projectId, Guid tagId)
        {
            //Get tag
            Tag tag = this.GetTag(projectId, tagId);
       
            //Delete thumbnail
            this.transaction.DeleteThumbnail(tag.ProjectId, tag.ThumbnailId);
        }

        /// <summary>
        /// Creates a setup thumbnail from the preview of its first range scan with Lwpo slices.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="setupId">The setup id.</param>
        public void CreateSetupThumbnail(Guid projectId, Guid setupId)
        {
            //Load setup
            Setup setup = LoadSetup(projectId, setupId);

			IEnumerable<RangeScanResult> results = transaction.LoadResults(setup.ProjectId, setup.Id, false).OfType<RangeScanResult>();

			RangeScanResult mainLasResult = results.FirstOrDefault(a => a.Lwpos.Count > 0);

            if (mainLasResult == null)
            {
                throw new ResourceMissingException("Setup does not contain any Lwpo slices");
            }
            
            //Delete old thumbnail
            if (setup.ThumbnailId != Guid.Empty)
            {
                this.transaction.DeleteThumbnail(setup.ProjectId, setup.ThumbnailId);
            }
            
            // Set new thumbnail
            Thumbnail thumbnail = new Thumbnail(setup.ProjectId, ThumbnailType.Setup, 18);
            this.transaction.InsertOrUpdate(thumbnail);
            setup.ThumbnailId = thumbnail.Id;
            this.transaction.InsertOrUpdate(setup);

            var thumbNailName = "Thumbnail_" + thumbnail.Id.ToString().Substring(0, 8);
            thumbNailName =  Path.Combine( setup.StationPoint.Name + "_" + setup.Name,thumbNailName);
            thumbnail.BlobData = new BlobSliceData(Guid.NewGuid(), BinaryType.Image, thumbNailName);
            this.transaction.InsertThumbnailBlob(thumbnail);
			
            var request = new PreviewRequest(mainLasResult, null, 640, 480)
                              {
                                  Zoom = 1.0
                              };
            var previewImage = ScanPreview.CreateRangeScanPreview(
                transaction, 
                request, 
                setup, 
                mainLasResult,
                Face.Face1);

            // Copy only the color data, to change header for the prewiev image.
            var pixelMatrix = new PixelMatrix(640, 480, PixelFormat.RGB888);
            Array.Copy(previewImage.Data, BitmapImage.CalculateImageHeaderSize(), pixelMatrix.Data, 0, pixelMatrix.Data.Length);

			using (Stream thumbnailStream = transaction.GetBlobSliceStream(thumbnail.ProjectId, thumbnail.BlobData.BlobSliceId, false))
            {
				PixelMatrixCodec codec = new PixelMatrixCodec(thumbnailStream);
				codec.Encode(pixelMatrix);
			}
		}

		/// <summary>
		/// Gets the thumbnail of the selected setup.
		/// </summary>
		/// <param name="projectId">The project id.</param>
		/// <param name="setupId">The setup id.</param>
		/// <param name="codecFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
		public Stream GetSetupThumbnailStream(Guid projectId, Guid setupId, out Int32 codecFormat)
        {
            //Get setup
            Setup setup = this.LoadSetup(projectId, setupId);

            //Get thumbnail
            Thumbnail thumbnail = this.transaction.LoadThumbnail(setup.ProjectId, setup.ThumbnailId);

            //If no thumbnail existed - Throw exception
            if (thumbnail == null)
            {
                throw new InvalidGuidException(typeof(Thumbnail), setup.ThumbnailId);
            }
            
            codecFormat = thumbnail.CodecFormat;
            //Return stream
            return transaction.GetBlobSliceStream(thumbnail.ProjectId, thumbnail.BlobData.BlobSliceId, true);
        }
		 
        /// <summary>
        /// Sets the thumbnail of the selected bundle.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="bundleId">The bundle id.</param>
        /// <param name="codecFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
        public Stream SetBundleThumbnail(Guid projectId, Guid bundleId, int codecFormat)
        {
            //Get Bundle
            Bundle bundle = this.GetBundle(projectId,bundleId);
            
            //If the bundle already had a thumbnail - delete it as the bundle may only have one.
            if (bundle.ThumbnailId != Guid.Empty)
            {
                this.transaction.DeleteThumbnail(bundle.ProjectId, bundle.ThumbnailId);
            }
            
            // Set new thumbnail
            Thumbnail thumbnail = new Thumbnail(bundle.ProjectId, ThumbnailType.Bundle, codecFormat);
            this.transaction.InsertOrUpdate(thumbnail);

            //Update bundle with new thumbnail id
            bundle.ThumbnailId = thumbnail.Id;
            this.transaction.InsertOrUpdate(bundle);

            //Name of blob file for thumbnail
            string thumbnailName = "BundleThumbnail_" + thumbnail.Id.ToString().Substring(0, 8);

            //Add blob for thumbnail
            thumbnail.BlobData = new BlobSliceData(Guid.NewGuid(), BinaryType.Image, thumbnailName);
            this.transaction.InsertThumbnailBlob(thumbnail);

            //Return image stream
            return transaction.GetBlobSliceStream(bundle.ProjectId, thumbnail.BlobData.BlobSliceId, false);
        }

        /// <summary>
        /// Gets the thumbnail of the selected bundle.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="bundleId">The bundle id.</param>
        /// <param name="codeFormat">Format of the image codec. Exmaple: CodecFormat.Png</param>
        public Stream GetBundleThumbnailStream(Guid projectId, Guid bundleId, out Int32 codeFormat)
        {
            //Get bundle
            Bundle bundle = this.GetBundle(projectId, bundleId);

            //Get thumbnail
            Thumbnail thumbnail = this.transaction.LoadThumbnail(bundle.ProjectId, bundle.ThumbnailId);

            //If no thumbnail existed - Throw exception
            if (thumbnail == null)
            {
                throw new InvalidGuidException(typeof(Thumbnail), bundle.ThumbnailId);
            }
            codeFormat = thumbnail.CodecFormat;
            //Return stream
            return transaction.GetBlobSliceStream(bundle.ProjectId, thumbnail.BlobData.BlobSliceId, true);
        }


        public void OnSessionTimeout()
        {
            this.Rollback();
        }

        private void ClearCache()
        {
            this.mProject = null;
            this.mProjectInfo = null;
            this.mScanResult = null;
            this.mImageResult = null;
        }

        #endregion

        #region Private fields

        private readonly IScanStoreTransaction transaction;
        private Project mProject;
        private ProjectInfo mProjectInfo;
        private IScanResult mScanResult;
        private IImageResultEx mImageResult;

        #endregion
    }
}
