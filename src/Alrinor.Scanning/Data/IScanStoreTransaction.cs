/*
 * Unit of work over one store: loads, inserts, updates and deletes of projects and their setups,
 * poses, results, activities, tags, links, bundles and thumbnails all go through one transaction
 * object obtained from ITransactionalStore.BeginTransaction. Commit and Rollback report their
 * outcome as a bool.
 */
using System;
using System.IO;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Changes made through a transaction are seen by its own loads at once and by the store
    /// only after <see cref="Commit"/>; <see cref="Rollback"/> drops them.
    /// </summary>
    public interface IScanStoreTransaction
    {
        bool Commit();
        bool Rollback();

        bool IsLocationAvailable(StorageLocation location);
        bool ExistProject(Func<Project, bool> predicate);

        Project LoadProject(Guid projectId);
        ProjectInfo LoadProjectInfo(Guid projectId);
        Setup LoadSetup(Guid projectId, Guid setupId);
        SetupPose LoadSetupPose(Guid projectId, Guid setupId);
        TraverseSetup LoadTraverseSetup(Guid projectId, Guid setupId);
        Result LoadResult(Guid projectId, Guid resultId, bool includeDeleted);
        Result[] LoadResults(Guid projectId, Guid setupId, bool includeDeleted);
        Activity LoadActivity(Guid projectId, Guid activityId);
        Tag LoadTag(Guid projectId, Guid tagId);
        Tag[] LoadTags(Guid projectId);
        /// <summary>
        /// A link is addressed by the ordered pair of its two setup ids, on load and delete alike.
        /// </summary>
        Link LoadLink(Guid projectId, Guid fromSetupId, Guid toSetupId);
        Link[] LoadLinks(Guid projectId);
        Bundle LoadBundle(Guid projectId, Guid bundleId);
        Bundle[] LoadBundles(Guid projectId);
        Thumbnail LoadThumbnail(Guid projectId, Guid thumbnailId);
        Thumbnail[] LoadThumbnails(Guid projectId);

        void InsertOrUpdate(Project project);
        void InsertOrUpdate(Setup setup);
        /// <summary>
        /// Setup poses and links take the project id as a separate argument, and a pose is loaded
        /// and deleted by its setup id.
        /// </summary>
        void InsertOrUpdate(Guid projectId, SetupPose setupPose);
        void InsertOrUpdate(Guid projectId, Link link);
        void InsertOrUpdate(Tag tag);
        void InsertOrUpdate(Bundle bundle);
        void InsertOrUpdate(Thumbnail thumbnail);

        void DeleteProject(Guid projectId, bool deleteBlobs);
        void DeleteSetup(Guid projectId, Guid setupId, bool deleteBlobs);
        void DeleteSetupPose(Guid projectId, Guid setupId);
        void DeleteTag(Guid projectId, Guid tagId);
        void DeleteLink(Guid projectId, Guid fromSetupId, Guid toSetupId);
        void DeleteBundle(Guid projectId, Guid bundleId);
        void DeleteThumbnail(Guid projectId, Guid thumbnailId);

        /// <summary>
        /// The blobs of tags and thumbnails are written by these separate calls, not by
        /// InsertOrUpdate.
        /// </summary>
        void InsertTagBlob(Tag tag);
        void InsertThumbnailBlob(Thumbnail thumbnail);

        /// <summary>Opens a blob; read-only when <paramref name="readOnly"/>, else (re)written.</summary>
        Stream GetBlobSliceStream(Guid projectId, Guid blobSliceId, bool readOnly);
    }
}
