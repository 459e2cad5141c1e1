#pragma warning disable 1591

using System;
using Thrift.Protocol;

namespace Thrift.Rpc
{
  public partial class TransactionService {
    public partial class Transaction_SetBundleThumbnail_args : TBase
    {
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool bundleId;
        public bool format;
      }

      public long InstanceHandle
      {
        get
        {
          return _instanceHandle;
        }
        set
        {
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      public string ProjectId
      {
        get
        {
          return _projectId;
        }
        set
        {
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      public string BundleId
      {
        get
        {
          return _bundleId;
        }
        set
        {
          __isset.bundleId = true;
          this._bundleId = value;
        }
      }

      public int Format
      {
        get
        {
          return _format;
        }
        set
        {
          __isset.format = true;
          this._format = value;
        }
      }

      public void Read (TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == TType.I64) {
                  SessionHandle = iprot.ReadI64();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == TType.I64) {
                  InstanceHandle = iprot.ReadI64();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == TType.String) {
                  ProjectId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == TType.String) {
                  BundleId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == TType.I32) {
                  Format = iprot.ReadI32();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_SetBundleThumbnail_args");
          oprot.WriteStructBegin(struc);
          TField field = new TField();
          if (__isset.sessionHandle) {
            field.Name = "sessionHandle";
            field.Type = TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle) {
            field.Name = "instanceHandle";
            field.Type = TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (BundleId != null && __isset.bundleId) {
            field.Name = "bundleId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(BundleId);
            oprot.WriteFieldEnd();
          }
          if (__isset.format) {
            field.Name = "format";
            field.Type = TType.I32;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Format);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_SetBundleThumbnail_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if (BundleId != null && __isset.bundleId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("BundleId: ");
          __sb.Append(BundleId);
        }
        if (__isset.format) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Format: ");
          __sb.Append(Format);
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }
    [Serializable]
    public partial class Transaction_SetBundleThumbnail_result : TBase
    {
      private Thumbnail _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }
      public Thumbnail Success
      {
        get
        {
          return _success;
        }
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public InvalidHandleException InvalidHandle
      {
        get
        {
          return _invalidHandle;
        }
        set
        {
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public InvalidParameterException InvalidParameter
      {
        get
        {
          return _invalidParameter;
        }
        set
        {
          __isset.invalidParameter = true;
          this._invalidParameter = value;
        }
      }

      public Isset __isset;

      public void Read (TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 0:
                if (field.Type == TType.Struct) {
                  Success = new Thumbnail();
                  Success.Read(iprot);
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == TType.Struct) {
                  InvalidHandle = new InvalidHandleException();
                  InvalidHandle.Read(iprot);
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == TType.Struct) {
                  InvalidParameter = new InvalidParameterException();
                  InvalidParameter.Read(iprot);
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_SetBundleThumbnail_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          if (this.__isset.success) {
            if (Success != null) {
              field.Name = "Success";
              field.Type = TType.Struct;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              Success.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_SetBundleThumbnail_result(");
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success== null ? "<null>" : Success.ToString());
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }
  }

  public partial class TransactionService {
    /// <summary>
    /// Service for creating and accessing scan projects. Projects are stored persistently on
    /// disk, but for maximum performance they should be kept open as long as possible.
    /// </summary>
    public partial interface ISync {

      /// <summary>
      /// Sets the description of a project in user defined string
      /// </summary>
      void Transaction_SetProjectDescription(long sessionHandle, long instanceHandle, string projectId, string description);

      /// <summary>
      /// Returns the creation time of a project in UTC time
      /// </summary>
      DateTime Transaction_GetProjectCreationTime(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Returns the user who created the project
      /// </summary>
      string Transaction_GetProjectCreator(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Sets the user who created the project
      /// </summary>
      void Transaction_SetProjectCreator(long sessionHandle, long instanceHandle, string projectId, string creator);

      /// <summary>
      /// Gets the size of the database file
      /// </summary>
      long Transaction_GetProjectSize(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Gets the modification index of the project. This index will be updated when a project is modified
      /// </summary>
      int Transaction_GetProjectModificationIndex(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Sets the name template for setups created using GetNextSetupNameFromTemplate. The name template may contain the
      /// special characters "$n" which will be replaced by a number when a new project is created.
      /// </summary>
      void Transaction_SetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId, string nameTemplate);

      /// <summary>
      /// Gets the name template for setups created using GetNextSetupNameFromTemplate.
      /// </summary>
      string Transaction_GetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Gets the next setup name from the name template.
      /// </summary>
      string Transaction_GetNextSetupNameFromTemplate(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Gets the name of a setup
      /// </summary>
      string Transaction_GetSetupName(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the creation time of a setup in UTC time
      /// </summary>
      DateTime Transaction_GetSetupCreationTime(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the rotation matrix of a setup
      /// </summary>
      string Transaction_GetSetupRotationMatrix(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the setup point in global coordinates (in meter)
      /// </summary>
      Vector3D Transaction_GetSetupPoint(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the instrument type that was used for the setup
      /// </summary>
      string Transaction_GetSetupInstrumentType(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the instrument serial number that was used for the setup
      /// </summary>
      string Transaction_GetSetupInstrumentSerialNr(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the instrument firmware version that was used for the setup
      /// </summary>
      string Transaction_GetSetupInstrumentFirmware(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets measurement method the setup has been measured with
      /// </summary>
      int Transaction_GetSetupMethod(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the height over specified center marker in meter.
      /// </summary>
      double Transaction_GetSetupHeightOverPoint(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the size of the setup on disk
      /// </summary>
      long Transaction_GetSetupSize(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the modification count of the setup
      /// 
      /// The modification index is updated whenever data inside the setup has changed. New results such as scans or
      /// images do modify the setup.
      /// </summary>
      int Transaction_GetSetupModificationIndex(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the full pose of a setup if known. The returned string value contains an XML serialization of the optimized
      /// station pose.
      /// </summary>
      string Transaction_GetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Sets the full pose of a setup
      /// </summary>
      void Transaction_SetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId, string pose);

      /// <summary>
      /// Clears the full pose of a setup. This pose is saved in every setup measured with the new scan application
      /// after initial alignment/optimization. The pose contains information for optimized station position e.g. if the
      /// setup has been optimized using the setup itself as reference, using a reflecter in front of it or using
      /// an origin transform (like changing plane back and forth).
      /// </summary>
      void Transaction_RemoveSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the traverse state of a setup
      /// </summary>
      bool Transaction_GetSetupIsInTraverse(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the name of a result
      /// </summary>
      string Transaction_GetResultName(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the type of a result (scan, image, pose)
      /// </summary>
      string Transaction_GetResultType(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the start creation time of a result in UTC time
      /// </summary>
      DateTime Transaction_GetResultBegin(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the end time of a result in UTC time
      /// </summary>
      DateTime Transaction_GetResultEnd(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the size of the results (in byte)
      /// </summary>
      long Transaction_GetResultSize(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the scan resolution setting
      /// </summary>
      ScanResolution Transaction_GetScanResolution(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the scan quality setting
      /// </summary>
      ScanQuality Transaction_GetScanQualitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the state of the variable axis compensator within scan
      /// </summary>
      bool Transaction_GetScanCompensatorEnabled(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the mirror center azimuth from setup perspective [rad]
      /// </summary>
      double Transaction_GetScanCenterAz(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the mirror center elevation from setup perspective [rad]
      /// </summary>
      double Transaction_GetScanCenterEl(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the mirror opening azimuth [rad]
      /// </summary>
      double Transaction_GetScanDeltaAz(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the mirror opening elevation [rad]
      /// </summary>
      double Transaction_GetScanDeltaEl(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the number of mirror steps in azimuth (unclamped then multiresampling replication should also been added)
      /// </summary>
      int Transaction_GetScanNumAz(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the number of scanned lines in azimuth. This is the number of lines that were actually scanned
      /// </summary>
      int Transaction_GetScanNumScannedLines(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the number of mirror steps in elevation
      /// </summary>
      int Transaction_GetScanNumEl(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the scan mode (stationary or traverse)
      /// </summary>
      ScanMode Transaction_GetScanMode(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the scan sensitivity setting
      /// </summary>
      ScanSensitivity Transaction_GetScanSensitivitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the state of the scan being double scanned
      /// </summary>
      bool Transaction_GetScanIsDoubleScan(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets a vector with all slice ids of a currently hold by the setup.
      /// It does not include setup slices of results which have been deleted of course.
      /// </summary>
      long Transaction_GetLwpoSliceIds(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets the stream containing the slice [only support one sliceid in this set so order doesn't matter]
      /// </summary>
      long Transaction_GetLwpoSliceStream(long sessionHandle, long instanceHandle, string projectId, string sliceId);

      /// <summary>
      /// Returns the type of a slice
      /// </summary>
      LwpoType Transaction_GetLwpoSliceType(long sessionHandle, long instanceHandle, string projectId, string sliceId);

      /// <summary>
      /// Gets the compressed image crc value of hardware spherical panoramic images. This checksum is used to verify stored images. It is not available for images with multiple QualityFlags. This will return
      /// -1 if all checksums don't match (This is for legacy panoramic images).
      /// </summary>
      int Transaction_GetLwpoCrc32(long sessionHandle, long instanceHandle, string projectId, string sliceId);

      /// <summary>
      /// Returns the number of source images in an hardware spherical panoramic image.
      /// </summary>
      int Transaction_GetImageNoOfFiles(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the creation date in UTC time of a hardware spherical panoramic image.
      /// </summary>
      DateTime Transaction_GetImageCreationDate(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the state of the compensator during image acquisition of a hardware panoramic image.
      /// </summary>
      bool Transaction_GetImageCompensatorActive(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the center azimuth in [rad] from setup perspective of a hardware spherical panoramic image.
      /// </summary>
      double Transaction_GetImageCenterAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the center elevation in [rad] from setup perspective of a hardware spherical panoramic image.
      /// </summary>
      double Transaction_GetImageCenterElevation(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the azimuth opening in [rad] of a hardware spherical panoramic image.
      /// </summary>
      double Transaction_GetImageDeltaAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the elevation opening in [rad] of a hardware spherical panoramic image.
      /// </summary>
      double Transaction_GetImageDeltaElevation(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the image result name of the image
      /// </summary>
      string Transaction_GetImageResultName(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the image width of a hardware spherical panoramic image.
      /// </summary>
      int Transaction_GetImageWidth(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Returns the image height of a hardware spherical panoramic image.
      /// </summary>
      int Transaction_GetImageHeight(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the state of automatic exposure
      /// </summary>
      bool Transaction_GetImageAutoExposure(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the exposure time in milliseconds
      /// </summary>
      double Transaction_GetImageExposureTimeMilliseconds(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the high dynamic range mode
      /// </summary>
      bool Transaction_GetImageHdr(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the white balance mode
      /// </summary>
      WhiteBalance Transaction_GetImageWhiteBalance(long sessionHandle, long instanceHandle, string projectId, string resultId);

      /// <summary>
      /// Gets the external camera mode
      /// </summary>
      bool Transaction_GetImageExtCamera(long sessionHandle, long instanceHandle, string projectId, string resultId);

      string Transaction_AddProjectTag(long sessionHandle, long instanceHandle, string projectId, string name);

      string Transaction_AddSetupTag(long sessionHandle, long instanceHandle, string projectId, string setupId, string name);

      long Transaction_SetTagBlob(long sessionHandle, long instanceHandle, string projectId, string tagId, string mimeType, string filename);

      /// <summary>
      /// Gets blob of a blob tag in a project
      /// </summary>
      long Transaction_GetTagBlobStream(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Gets MIME Type of a blob tag in a project
      /// </summary>
      string Transaction_GetTagMimeType(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Gets all tags in a project
      /// </summary>
      System.Collections.Generic.List<Tag> Transaction_GetProjectTags(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Gets all tags in a setup
      /// </summary>
      System.Collections.Generic.List<Tag> Transaction_GetSetupTags(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets number of tags in a project
      /// </summary>
      int Transaction_GetNumberOfTagsInProject(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Gets number of tags in a setup
      /// </summary>
      int Transaction_GetNumberOfTagsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Gets a tag from the project
      /// </summary>
      Tag Transaction_GetTag(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Removes a tag from the project
      /// </summary>
      void Transaction_RemoveTag(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Sets the name of a tag
      /// </summary>
      void Transaction_SetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId, string name);

      /// <summary>
      /// Gets the name of a tag
      /// </summary>
      string Transaction_GetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Sets the description string of a tag
      /// </summary>
      void Transaction_SetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId, string description);

      /// <summary>
      /// Gets the descripption of a tag
      /// </summary>
      string Transaction_GetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Sets the position of a tag
      /// </summary>
      void Transaction_SetTagPosition(long sessionHandle, long instanceHandle, string projectId, string tagId, Vector3D position);

      /// <summary>
      /// Returns all links between setups
      /// </summary>
      System.Collections.Generic.List<Link> Transaction_GetLinks(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Returns the link between two setups. An exception is generated if the link does not exist.
      /// </summary>
      Link Transaction_GetLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId);

      /// <summary>
      /// Adds link between two setups.
      /// Exceptions are generated when the link already exists or of an argument or runtime exception has been
      /// generated.
      /// </summary>
      void Transaction_AddLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, int type);

      /// <summary>
      /// Removes a link between two setups. The bundle with which the link has been associated remains. Removing a link which
      /// does not exist has no effect and succeeds silently.
      /// </summary>
      void Transaction_DeleteLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId);

      /// <summary>
      /// Gets the total numbers of links in a project
      /// </summary>
      int Transaction_GetNumberOfLinksInProject(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Inserts a link into a multi-bundle
      /// </summary>
      void Transaction_InsertLinkIntoBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, string bundleId);

      /// <summary>
      /// Removes a link from a multi-bundle
      /// </summary>
      void Transaction_RemoveLinkFromBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId);

      /// <summary>
      /// Adds a new multi-bundle to the project
      /// </summary>
      string Transaction_AddBundle(long sessionHandle, long instanceHandle, string projectId, string name);

      /// <summary>
      /// Removes a multi-bundle from the project
      /// </summary>
      void Transaction_RemoveBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId);

      /// <summary>
      /// Returns properties of a bundle
      /// </summary>
      Bundle Transaction_GetBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId);

      /// <summary>
      /// Sets the name of a bundle
      /// </summary>
      void Transaction_SetBundleName(long sessionHandle, long instanceHandle, string projectId, string bundleId, string name);

      /// <summary>
      /// Returns a list with all the bundles in a project
      /// </summary>
      System.Collections.Generic.List<Bundle> Transaction_GetBundles(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Returns the total number of bundles in a project
      /// </summary>
      int Transaction_GetNumberOfBundlesInProject(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Returns a list of setups in a bundle
      /// </summary>
      long Transaction_GetSetupsInBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId);

      /// <summary>
      /// Gets a thumbnail picture of the project. Returns an option for error handling.
      /// </summary>
      Thumbnail Transaction_GetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId);

      /// <summary>
      /// Sets a thumbnail picture of the project.
      /// </summary>
      Thumbnail Transaction_SetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId, int format);

      /// <summary>
      /// Gets a thumbnail picture of the setup. Returns an option for error handling.
      /// </summary>
      Thumbnail Transaction_GetSetupThumbnail(long sessionHandle, long instanceHandle, string projectId, string setupId);

      /// <summary>
      /// Sets a thumbnail picture of a tag.
      /// </summary>
      Thumbnail Transaction_SetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId, int format);

      /// <summary>
      /// Gets the thumbnail picture of a tag.
      /// </summary>
      Thumbnail Transaction_GetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Removes a thumbnail picture from a tag.
      /// </summary>
      void Transaction_RemoveTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId);

      /// <summary>
      /// Gets a thumbnail picture of a bundle.
      /// </summary>
      Thumbnail Transaction_GetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId);

      /// <summary>
      /// Sets a thumbnail picture of a bundle.
      /// </summary>
      Thumbnail Transaction_SetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId, int format);

    }

  }
}
