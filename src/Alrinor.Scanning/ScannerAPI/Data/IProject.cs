using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for project data.
    /// </summary>
    public interface IProject
    {
        /// <summary>
        /// Gets the description of the project.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the creator of the project.
        /// </summary>
        string Creator { get; }

        /// <summary>
        /// Gets the creation date of the project.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets the number of stations of the project.
        /// </summary>
        int NumberOfStations { get; }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the id of the project.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the size of the project.
        /// </summary>
        long Size { get; }
    }
}
