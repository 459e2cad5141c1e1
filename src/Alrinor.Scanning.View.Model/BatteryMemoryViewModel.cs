using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using System.Management;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Model of the BatteryMemoryPage.
    /// </summary>
    public class BatteryMemoryViewModel : ViewModelBase
    {
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="BatteryMemoryViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatteryMemoryViewModel(IViewContext context)
            : base(context)
        {
        }
        #endregion C'tor
    }
}
