using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for result info, primarily used in database connection.
    /// </summary>
    public interface IResultInfo
    {
        /// <summary>
        /// Gets the id property.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Gets the setup id this scan or target belongs to.
        /// </summary>
        Guid SetupId { get; }

        /// <summary>
        /// Gets the file system address.
        /// </summary>
        string Address { get; }
    }
}
