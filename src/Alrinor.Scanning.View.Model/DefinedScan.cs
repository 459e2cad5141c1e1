/*
 * Holds one scan's definition: the window, azimuth and elevation counts, settings and whether
 * distance is known, all fixed once constructed. Only Number can change afterwards, and a change
 * raises PropertyChanged for listeners.
 */
using System.ComponentModel;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
	public class DefinedScan : INotifyPropertyChanged
	{
		private int number;

		public readonly ScanSetting ScanSettings;

		/// <summary>
		/// OnPropertyChanged
		/// </summary>
		protected virtual void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public DefinedScan(HxWindow wnd, int numAz, int numEl, ScanSetting scanSettings, bool knownDistance = true)
		{
			this.Window = wnd;
			this.NumAz = numAz;
			this.NumEl = numEl;
			this.ScanSettings = scanSettings;
			this.KnownDistance = knownDistance;
		}

		public bool KnownDistance { get; private set; }

		public int Number
		{
			get { return number; }
			set
			{
				// Returning on an equal value means reassigning the same number fires no event.
				if (number == value)
					return;
				number = value;
				OnPropertyChanged("Number");
			}
		}

		public HxWindow Window { get; private set; }

		public int NumAz { get; private set; }

		public int NumEl { get; private set; }
	}
}
