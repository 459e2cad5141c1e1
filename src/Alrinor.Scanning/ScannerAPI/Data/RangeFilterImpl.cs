using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
	/// <summary>
	/// Implementation of IRangeFilter
	/// </summary>
	internal class RangeFilterImpl : IRangeFilter
	{
		#region Properties

		/// <summary>
		/// Gets/sets if the filter was applied to the scan
		/// </summary>
		public bool ApplyFilter
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			private set;
		}

		/// <summary>
		/// Gets/sets the lower boundary
		/// </summary>
		public double MinRange
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			private set;
		}

		/// <summary>
		/// Gets/sets the upper boundary
		/// </summary>
		public double MaxRange
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get;
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			private set;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Initialize a new instance of the range filter implementation
		/// </summary>
		/// <param name="applyFilter">if the filter was applied</param>
		/// <param name="minRange">lower boundary</param>
		/// <param name="maxRange">upper boundary</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
        public RangeFilterImpl(bool applyFilter, double minRange, double maxRange)
        {
            ApplyFilter = applyFilter;
            MinRange = minRange;
            MaxRange = maxRange;
        }

		/// <summary>
		/// Initialize a new instance of the range filter implementation
		/// </summary>
		/// <param name="rangeScan">range scan holding the filter settings</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public RangeFilterImpl(RangeScan rangeScan) : this(rangeScan.ApplyRangeLimiterFilter, rangeScan.MinRange, rangeScan.MaxRange)
        {
        }
		#endregion
	}
}
