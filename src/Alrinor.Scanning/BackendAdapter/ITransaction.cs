/*
 * Declares one unit of work on stored scan data: IStoreControl.BeginTransaction hands it out, and
 * Commit or Rollback closes it, each returning a bool. The read calls cover projects, setups,
 * results with their scan and image details, and LWPO slices. The later regions create, delete and
 * edit projects, setups, tags, links, bundles and thumbnails. Most data calls take a project Guid
 * first and a second Guid for the object inside that project. It also inherits ITimeoutObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.BackendAdapter
{
    public interface ITransaction : ITimeoutObject
    {
        /// <summary>
        /// Commit keeps and Rollback discards the changes made through this transaction. Both hand
        /// back a bool, so callers should check the result.
        /// </summary>
        Boolean Commit();

        bool Rollback();

        #region Project
        string GetProjectName(Guid projectGuid);

        string GetProjectDescription(Guid projectGuid);

        void SetProjectDescription(Guid projectGuid, string description);

        DateTime GetProjectCreationTime(Guid projectGuid);

        String GetProjectCreator(Guid projectGuid);

        void SetProjectCreator(Guid projectGuid, string creator);

        long GetProjectSize(Guid projectGuid);

        /// <summary>
        /// Project, setup and tag modification indices all use the same 32-bit unsigned type.
        /// </summary>
        uint GetProjectModificationIndex(Guid projectGuid);

        void SetProjectSetupNameTemplate(Guid projectGuid, string nameTemplate);

        String GetProjectSetupNameTemplate(Guid projectGuid);

        String GetNextSetupNameFromTemplate(Guid projectGuid);
        #endregion

        #region Setup
        /// <summary>
        /// Setup ids come back as strings, while the calls below take Guid values, so each id has
        /// to be parsed first. GetNumberOfSetupsInProject gives the count directly.
        /// </summary>
        IEnumerable<string> GetSetupsInProject(Guid projectGuid);

        int GetNumberOfSetupsInProject(Guid projectGuid);

        string GetSetupName(Guid projectGuid, Guid setupGuid);

        DateTime GetSetupCreationTime(Guid projectGuid, Guid setupGuid);

        /// <summary>
        /// Setup geometry is read here as a rotation Matrix plus a point Vector. The pose below is
        /// a single Matrix that can be set or removed on its own.
        /// </summary>
        Alrinor.Scanning.Mathematics.Matrix GetSetupRotationMatrix(Guid projectGuid, Guid setupGuid);

        Alrinor.Scanning.Vector GetSetupPoint(Guid projectGuid, Guid setupGuid);

        string GetSetupInstrumentType(Guid projectGuid, Guid setupGuid);

        string GetSetupInstrumentSerialNr(Guid projectGuid, Guid setupGuid);

        string GetSetupInstrumentFirmware(Guid projectGuid, Guid setupGuid);

        Alrinor.Scanning.ScannerAPI.Data.SetupMethod GetSetupMethod(Guid projectGuid, Guid setupGuid);

        double GetSetupHeightOverPoint(Guid projectGuid, Guid setupGuid);

        long GetSetupSize(Guid projectGuid, Guid setupGuid);

        uint GetSetupModificationIndex(Guid projectGuid, Guid setupGuid);

        Alrinor.Scanning.Mathematics.Matrix GetSetupPose(Guid projectGuid, Guid setupGuid);

        void SetSetupPose(Guid projectGuid, Guid setupGuid, Alrinor.Scanning.Mathematics.Matrix pose);

        void RemoveSetupPose(Guid projectGuid, Guid setupGuid);

        bool GetSetupIsInTraverse(Guid projectGuid, Guid setupGuid);
        #endregion

        #region Result
        /// <summary>
        /// All four listings take a project and a setup, but the result detail calls below take
        /// only the project and result Guid. A result Guid is therefore looked up directly within
        /// its project.
        /// </summary>
        IEnumerable<String> GetAllResultsInSetup(Guid projectGuid, Guid setupGuid);
        IEnumerable<String> GetScanResultsInSetup(Guid projectGuid, Guid setupGuid);
        IEnumerable<String> GetImageResultsInSetup(Guid projectGuid, Guid setupGuid);
        IEnumerable<String> GetTargetResultsInSetup(Guid projectGuid, Guid setupGuid);
        #endregion

        #region ScanInformation
        String GetResultName(Guid projectGuid, Guid resultGuid);

        String GetResultType(Guid projectGuid, Guid resultGuid);

        DateTime GetResultBegin(Guid projectGuid, Guid resultGuid);

        DateTime GetResultEnd(Guid projectGuid, Guid resultGuid);

        long GetResultSize(Guid projectGuid, Guid resultGuid);

        Alrinor.Scanning.ScannerAPI.Data.ScanResolution GetScanResolution(Guid projectGuid, Guid resultGuid);

        Alrinor.Scanning.ScannerAPI.Data.ScanQuality GetScanQualitySetting(Guid projectGuid, Guid resultGuid);

        bool GetScanCompensatorEnabled(Guid projectGuid, Guid resultGuid);

        double GetScanCenterAz(Guid projectGuid, Guid resultGuid);

        double GetScanCenterEl(Guid projectGuid, Guid resultGuid);

        double GetScanDeltaAz(Guid projectGuid, Guid resultGuid);

        double GetScanDeltaEl(Guid projectGuid, Guid resultGuid);

        Int32 GetScanNumAz(Guid projectGuid, Guid resultGuid);
        
        Int32 GetScanNumScannedLines(Guid projectGuid, Guid resultGuid);
        
        Int32 GetScanNumEl(Guid projectGuid, Guid resultGuid);

        Alrinor.Scanning.ScannerAPI.Data.ScanMode GetScanMode(Guid projectGuid, Guid resultGuid);

        Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity GetScanSensitivitySetting(Guid projectGuid, Guid resultGuid);

        bool GetScanIsDoubleScan(Guid projectGuid, Guid resultGuid);
        #endregion

        #region LwpoSliceId
        /// <summary>
        /// Slice ids are listed per setup, but type, CRC-32 and stream are then fetched with only
        /// the project and slice Guid. The UInt32 CRC-32 lets a caller check the data read from the
        /// stream.
        /// </summary>
        IEnumerable<String> GetLwpoSliceIds(Guid projectGuid, Guid setupGuid);

        Alrinor.Scanning.Data.LwpoType GetLwpoSliceType(Guid projectGuid, Guid sliceGuid);

        UInt32 GetLwpoSliceCrc32(Guid projectGuid, Guid sliceGuid);

        System.IO.Stream GetLwpoSliceStream(Guid projectGuid, Guid sliceGuid);
        #endregion

        #region ImageInformation
        Int32 GetImageNoOfFiles(Guid projectGuid, Guid resultGuid);

        DateTime GetImageCreationDate(Guid projectGuid, Guid resultGuid);

        bool GetImageCompensatorActive(Guid projectGuid, Guid resultGuid);

        double GetImageCenterAzimuth(Guid projectGuid, Guid resultGuid);

        double GetImageCenterElevation(Guid projectGuid, Guid resultGuid);

        double GetImageDeltaAzimuth(Guid projectGuid, Guid resultGuid);

        double GetImageDeltaElevation(Guid projectGuid, Guid resultGuid);

        String GetImageResultName(Guid projectGuid, Guid resultGuid);

        Int32 GetImageWidth(Guid projectGuid, Guid resultGuid);

        Int32 GetImageHeight(Guid projectGuid, Guid resultGuid);

        bool GetImageAutoExposure(Guid projectGuid, Guid resultGuid);

        TimeSpan GetImageExposureTime(Guid projectGuid, Guid resultGuid);

        bool GetImageHdr(Guid projectGuid, Guid resultGuid);

        Alrinor.Scanning.ScannerAPI.Data.WhiteBalance GetImageWhiteBalance(Guid projectGuid, Guid resultGuid);

        bool GetImageExtCamera(Guid projectGuid, Guid resultGuid);
        #endregion

        #region XX

        #region Project
        /// <summary>
        /// Returns the Guid of the new project, which the other calls then use to address it.
        /// </summary>
        Guid CreateNewProject(Alrinor.Scanning.Data.StorageLocation location, Alrinor.Scanning.ScannerType scannerType, String name);

        void DeleteProject(Guid projectGuid);
        #endregion

        #region Setup
        void DeleteSetup(Guid parse, Guid guid);
        #endregion

        #region Tag
        IEnumerable<Alrinor.Scanning.Data.Tag> GetProjectTags(Guid projectGuid);

        IEnumerable<Alrinor.Scanning.Data.Tag> GetSetupTags(Guid projectGuid, Guid setupGuid);

        /// <summary>
        /// Adding a tag returns its Guid. Tags are then addressed by project and tag Guid alone,
        /// even when they were added to a setup.
        /// </summary>
        Guid AddProjectTag(Guid projectGuid, String name);

        Guid AddSetupTag(Guid projectGuid, Guid setupGuid, String name);

        int GetNumberOfTagsInProject(Guid projectGuid);

        int GetNumberOfTagsInSetup(Guid projectGuid, Guid setupGuid);

        Alrinor.Scanning.Data.Tag GetTag(Guid projectGuid, Guid tagGuid);

        void RemoveTag(Guid projectGuid, Guid tagGuid);

        void SetTagName(Guid projectGuid, Guid tagGuid, String name);

        String GetTagName(Guid projectId, Guid tagId);

        void SetTagDescription(Guid projectGuid, Guid tagGuid, String description);

        String GetTagDescription(Guid projectId, Guid tagId);

        void SetTagPosition(Guid projectGuid, Guid tagGuid, Alrinor.Scanning.Vector position);

        /// <summary>
        /// Takes the MIME type and filename and returns a Stream, instead of accepting the content
        /// as an argument.
        /// </summary>
        System.IO.Stream SetTagBlob(Guid projectId, Guid tagId, String mimeType, String filename);

        System.IO.Stream GetTagBlobStream(Guid projectId, Guid tagId);
        
        String GetTagMimeType(Guid projectId, Guid tagId);

        UInt32 GetTagModificationIndex(Guid projectGuid, Guid tagId);
        #endregion

        #region Link
        /// <summary>
        /// Links have no Guid of their own: each is identified by its from and to setup Guids when
        /// it is fetched, deleted, or moved into or out of a bundle.
        /// </summary>
        IEnumerable<Alrinor.Scanning.Data.Link> GetLinks(Guid projectGuid);

        Alrinor.Scanning.Data.Link GetLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid);

        /// <summary>
        /// The LinkType is fixed here at creation, and no call in this interface changes it later.
        /// </summary>
        void AddLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid, Alrinor.Scanning.Data.LinkType type);

        void DeleteLink(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid);

        int GetNumberOfLinksInProject(Guid projectGuid);

        void InsertLinkIntoBundle(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid, Guid bundleGuid);

        void RemoveLinkFromBundle(Guid projectGuid, Guid fromSetupGuid, Guid toSetupGuid);
        #endregion

        #region Bundle
        /// <summary>
        /// Returns the new bundle's Guid, which the bundle calls and InsertLinkIntoBundle then use.
        /// </summary>
        Guid AddBundle(Guid projectGuid, String name);

        void RemoveBundle(Guid projectGuid, Guid bundleGuid);

        Alrinor.Scanning.Data.Bundle GetBundle(Guid projectGuid, Guid bundleGuid);

        void SetBundleName(Guid projectGuid, Guid bundleGuid, String name);

        IEnumerable<Alrinor.Scanning.Data.Bundle> GetBundles(Guid projectGuid);

        int GetNumberOfBundlesInProject(Guid projectGuid);

        /// <summary>
        /// Setup ids come back as strings, as in GetSetupsInProject.
        /// </summary>
        IEnumerable<String> GetSetupsInBundle(Guid projectGuid, Guid bundleGuid);
        #endregion

        #region Thumbnail
        /// <summary>
        /// The Set calls take the codec format as an int and return a Stream. The matching Get
        /// calls return the format through an out parameter, so the format travels with the
        /// thumbnail.
        /// </summary>
        System.IO.Stream SetProjectThumbnail(Guid projectGuid, int codecFormat);

        System.IO.Stream GetProjectThumbnailStream(Guid projectGuid, out int codecFormat);

        System.IO.Stream SetTagThumbnail(Guid projectGuid, Guid tagGuid, int codecFormat);

        System.IO.Stream GetTagThumbnailStream(Guid projectGuid, Guid tagGuid, out int codecFormat);

        void DeleteTagThumbnail(Guid projectGuid, Guid tagGuid);

        /// <summary>
        /// Unlike the project, tag and bundle Set calls, this takes no stream or codec argument.
        /// The format is known only when the thumbnail is read back.
        /// </summary>
        void CreateSetupThumbnail(Guid projectGuid, Guid setupGuid);

        System.IO.Stream GetSetupThumbnailStream(Guid projectGuid, Guid setupGuid, out int codecFormat);

        System.IO.Stream SetBundleThumbnail(Guid projectGuid, Guid bundleGuid, int codecFormat);

        System.IO.Stream GetBundleThumbnailStream(Guid projectGuid, Guid bundleGuid, out int codecFormat);
        #endregion

        #endregion
    }
}
