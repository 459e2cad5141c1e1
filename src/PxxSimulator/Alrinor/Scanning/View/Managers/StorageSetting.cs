using System;
using System.ComponentModel;
using Alrinor.Scanning.View.Infrastructure.Annotations;

namespace Alrinor.Scanning.View.Managers
{
	/// <summary>
	/// Provides <see cref="INotifyPropertyChanged"/> implementation.
	/// </summary>
	public sealed class StorageSetting : INotifyPropertyChanged, ICloneable
	{
		/// <summary>
		/// Allows to send notifications, when a record property is changed.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;

		/// <summary>
		/// Occurs when a property is changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				var handler = propertyChanged;
                PropertyChangedEventHandler assumed;

				do
				{
					assumed = handler;
					var combined = Delegate.Combine(assumed, value);
					handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, (PropertyChangedEventHandler) combined, assumed);
				} while (handler != assumed);
			}
			remove
			{
				var handler = propertyChanged;
				PropertyChangedEventHandler assumed;

				do
				{
					assumed = handler;
                    var removed = Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, (PropertyChangedEventHandler)removed, assumed);
                } while (handler != assumed);
            }
        }


        /// <summary>
        /// Provides greater flexibility in how <see cref="PropertyChangedEventHandler"/> is invoked, to disable warning of resharper, when property changed is just suppressed or invoked
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [NotifyPropertyChangedInvocator]
        void OnPropertyChanged2(string propertyName)
		{
			var handler = propertyChanged;
			if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Properties
        /// <summary>
        /// Is the storage running on a remote computer
        /// </summary>
        public bool StoreOnRemoteComputer{ get; set; }

        /// <summary>
        /// Gets or sets the data path where the nkfcontent is stored.
        /// </summary>
        /// <value>
        /// The data path.
        /// </value>
	    public string DataPath { get; set; }

        /// <summary>
        /// Gets or sets the port, the <see cref="IScanControl"/> should scan against
        /// </summary>
        public int ScanStorePort { get; set; }
        #endregion /Properties

        #region ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
		{
			return new StorageSetting
			{
				ScanStorePort = this.ScanStorePort,
				DataPath = this.DataPath,
				StoreOnRemoteComputer = this.StoreOnRemoteComputer
			};
		} 
		#endregion /ICloneable
		
    }
}
