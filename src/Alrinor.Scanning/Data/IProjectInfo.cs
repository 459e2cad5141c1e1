/*
 * Read-only summary of one stored project: identity, name, size, control point count, storage
 * location, data set version, scanner type and modification index.
 */
using System;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Summary of a stored project.
    /// </summary>
    public interface IProjectInfo
    {
        Guid Id { get; }

        string Name { get; }

        long Size { get; }

        int NumberOfControlPoints { get; }

        StorageLocation Location { get; }

        Version DataSetVersion { get; }

        ScannerType ScannerType { get; }

        uint ModificationIndex { get; }
    }
}
