/*
 * Copies the identifier, project, setup and address values of a ResultInfo into an IResultInfo
 * implementation. All four values are read once in the constructor, so the instance reflects the
 * source only as it was at construction.
 */
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.ScannerAPI.Data;

namespace Alrinor.Scanning.Data
{
    internal class ResultInfoImpl : IResultInfo
    {
        #region Construction

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResultInfoImpl(ResultInfo resultInfo)
        {
            // The setters are private and only this constructor calls them, so these four
            // assignments are the only writes and the instance cannot be changed from outside.
            Id = resultInfo.Id;
            ProjectId = resultInfo.ProjectId;
            SetupId = resultInfo.SetupId;
            Address = resultInfo.Address;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the result identifier.
        /// </summary>
        public Guid Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        ///  Gets the project identifier.
        /// </summary>
        public Guid ProjectId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Gets the setup identifier.
        /// </summary>
        public Guid SetupId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Gets the address.
        /// </summary>
        public string Address { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #endregion
    }
}
