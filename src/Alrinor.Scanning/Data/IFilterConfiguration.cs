using System;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The filters applied to the points of scan lines read from the scan store.
    /// </summary>
    public interface IFilterConfiguration
    {
        /// <summary>
        /// Gets the filters in the form the scan store takes them: remove intensity overloaded points,
        /// remove mixed pixels, smooth, and the mixed pixel filter setting.
        /// </summary>
        Tuple<bool, bool, bool, int> GetTuple();
    }
}
