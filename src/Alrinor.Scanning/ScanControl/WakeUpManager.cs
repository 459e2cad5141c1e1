/*
 * Runs a repeating wake-up schedule from a session configuration restored from an XML file in the
 * user config folder, or defaulted. A private timer thread calls OnWakeUp at the start time and
 * then every interval. Each call counts a run and raises the static WakeUp event with a storage
 * connection, monitoring project and station id. Once the count reaches NoOfRepeats, the session
 * is switched off, the timer stopped and the configuration saved in the background.
 * WakeUpInfoChanged reports a new configuration or a change of the running flag.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Decoders;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.ScanControl
{
	public class WakeUpManager : IWakeUpManager
	{
		#region Fields

		private static readonly TraceSource TraceSourceObject = new TraceSource("WakeUpManager");

		/// <summary>
		/// Minus one millisecond is the stop value of Timer.Change; WakeUpTimer.Change treats any
		/// negative due time as never firing.
		/// </summary>
		private static readonly TimeSpan DisabledWakeUpPeriod = TimeSpan.FromMilliseconds(-1);

		private WakeUpSessionConfiguration _wakeUpSessionConfiguration;
		private readonly WakeUpTimer _wakeUpTimer;
		private int _numWakeUpsDone;
		private string _localStationName;
		private bool _isWakeUpRunning;
		private readonly DataContractSerializer _dataContractSerializer = new DataContractSerializer(typeof(WakeUpSessionConfiguration));
		private readonly string _wakeUpConfigurationFile = Path.Combine(ScannerEnvironment.Instance.UserConfigFolder, "WakeUpSession.config");
		private bool _isTiltCompensationDeactivated;

		#endregion

		#region Constructor

		public WakeUpManager(ILicenseManager licenseManager)
		{
			_localStationName = licenseManager.SerialNumber;

			// Loaded before the timer is built, since GetStartTimeSpan and WakeUpPeriod read the
			// configuration.
			RestoreWakeUpSessionConfiguration();
			_wakeUpTimer = new WakeUpTimer(OnWakeUp, GetStartTimeSpan(), WakeUpPeriod);
			// GetStartTimeSpan has already counted past slots; if they use up every repeat, the
			// session is switched off, which needs the timer just created.
			if (_numWakeUpsDone >= _wakeUpSessionConfiguration.NoOfRepeats)
			{
				SetDefaultWakeUpSession();
			}
		}

		#endregion

		#region IWakeUpManager implementation

		public bool IsWakeUpRunning
		{
			get { return _isWakeUpRunning; }
			set
			{
				if (_isWakeUpRunning == value)
				{
					return;
				}

				_isWakeUpRunning = value;
				OnWakeUpInfoChanged(GetWakeUpInfo());
			}
		}

		public bool IsTiltCompensationDeactivated
		{
			get { return _isTiltCompensationDeactivated; }
			set { _isTiltCompensationDeactivated = value; }
		}

		public WakeUpInfo GetWakeUpInfo()
		{
			var wakeUpInfo = new WakeUpInfo
			{
				IsWakeUpActive = _wakeUpSessionConfiguration.WakeUpActive != WakeUpSwitch.Off,
				IsWakeUpRunning = IsWakeUpRunning,
				EstimatedTime = _wakeUpSessionConfiguration.EstimatedTime
			};

			return wakeUpInfo;
		}

		public WakeUpSessionConfiguration GetWakeUpSessionConfiguration()
		{
			return _wakeUpSessionConfiguration;
		}

		public void SetWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration)
		{
			_wakeUpSessionConfiguration = wakeUpSessionConfiguration;
			// The count restarts for the new session, then GetStartTimeSpan below adds any slots
			// already past its start time.
			_numWakeUpsDone = 0;
			_wakeUpTimer.Change(GetStartTimeSpan(), WakeUpPeriod);

			if (_numWakeUpsDone >= _wakeUpSessionConfiguration.NoOfRepeats)
			{
				// Switching off saves the configuration itself, so the plain save runs only for a
				// session that still has runs left.
				SetDefaultWakeUpSession();
			}
			else
			{
				SaveWakeUpSessionConfigurationAsync(wakeUpSessionConfiguration);
			}

			OnWakeUpInfoChanged(GetWakeUpInfo());
		}

		public ActivityGroup GetActivityGroup(double currentAz)
		{
			var resolution = _wakeUpSessionConfiguration.ScanParameter.CurrentScanSetting.ResolutionInMmAt10Metters;
			var withLookuptable = PiCiLookupTableDecoderExtensions.IsLookupTableAvailable(ScannerEnvironment.Instance.LookupTablesFolder, resolution, LookupTableTemperature.LT14Celsius);

			var activityGroup = _wakeUpSessionConfiguration.GetActivityGroup(currentAz, withLookuptable, false);
			return activityGroup;
		}

		#endregion

		#region private

		private void SaveWakeUpSessionConfigurationAsync(WakeUpSessionConfiguration wakeUpSessionConfiguration)
		{
			// File writing runs on a pool task so callers, including the timer thread, don't wait
			// for it; SaveWakeUpSessionConfiguration traces its own errors.
			var saveWakeUpSessionConfigurationTask = new System.Threading.Tasks.Task(() => SaveWakeUpSessionConfiguration(wakeUpSessionConfiguration));
			saveWakeUpSessionConfigurationTask.Start();
		}

		private void SaveWakeUpSessionConfiguration(WakeUpSessionConfiguration wakeUpSessionConfiguration)
		{
			if (_wakeUpConfigurationFile == null)
			{
				return;
			}

			try
			{
				using (var ms = new MemoryStream())
				{
					_dataContractSerializer.WriteObject(ms, wakeUpSessionConfiguration);
					File.WriteAllBytes(Path.GetFullPath(_wakeUpConfigurationFile), ms.ToArray());
					TraceSourceObject.TraceInformation("Wake Up Configuration saved.");
				}
			}
			catch (Exception exc)
			{
				TraceSourceObject.TraceEvent(TraceEventType.Warning, 0, "Error writing configuration file {0}:\n {1}", _wakeUpConfigurationFile, exc.Message);
				TraceSourceObject.TraceEvent(TraceEventType.Warning, 1, "Stack Trace: {0}", exc.StackTrace);
			}
		}

		private void RestoreWakeUpSessionConfiguration()
		{
			// A present but unreadable file and a missing file both end in a new configuration
			// carrying only the local station id; only a file read without error goes through
			// SetWakeUpSessionConfigurationConsistent.
			if (_wakeUpConfigurationFile != null && File.Exists(_wakeUpConfigurationFile))
			{
				try
				{
					using (var xmlReader = XmlReader.Create(_wakeUpConfigurationFile))
					{
						var wakeUpSessionConfiguration = (WakeUpSessionConfiguration)_dataContractSerializer.ReadObject(xmlReader, false);
						SetWakeUpSessionConfigurationConsistent(wakeUpSessionConfiguration);
					}
				}
				catch (Exception exc)
				{
					TraceSourceObject.TraceEvent(TraceEventType.Warning, 1, "Error reading of configuration file {0}:\n {1}", _wakeUpConfigurationFile, exc.Message);
					TraceSourceObject.TraceEvent(TraceEventType.Warning, 1, "Stack Trace: {0}", exc.StackTrace);
					_wakeUpSessionConfiguration = new WakeUpSessionConfiguration { StationId = _localStationName };
				}
				return;
			}

			TraceSourceObject.TraceEvent(TraceEventType.Warning, 1, "Configuration File {0} not found, using Default Configuration", _wakeUpConfigurationFile);
			_wakeUpSessionConfiguration = new WakeUpSessionConfiguration { StationId = _localStationName };
		}

		private void SetWakeUpSessionConfigurationConsistent(WakeUpSessionConfiguration wakeUpSessionConfiguration)
		{
			if (string.IsNullOrEmpty(wakeUpSessionConfiguration.MonitoringProject))
			{
				wakeUpSessionConfiguration.MonitoringProject = "Wake Up";
			}
			if (string.IsNullOrEmpty(wakeUpSessionConfiguration.StationId))
			{
				wakeUpSessionConfiguration.StationId = _localStationName;
			}
			// A count of zero or below would end the session at once, since the constructor
			// compares the run count, at least zero, against it.
			if (wakeUpSessionConfiguration.NoOfRepeats <= 0)
			{
				wakeUpSessionConfiguration.NoOfRepeats = 1000;
			}
			_wakeUpSessionConfiguration = wakeUpSessionConfiguration;
		}

		private TimeSpan WakeUpPeriod
		{
			get
			{
				return _wakeUpSessionConfiguration.WakeUpActive != WakeUpSwitch.Off
						? _wakeUpSessionConfiguration.IntervalTime
						: DisabledWakeUpPeriod;
			}
		}

		private TimeSpan GetStartTimeSpan()
		{
			if (_wakeUpSessionConfiguration.WakeUpActive == WakeUpSwitch.Off)
			{
				return DisabledWakeUpPeriod;
			}

			// Steps forward by whole intervals from the configured start until the next slot lies
			// ahead, counting each step as a run. Example: start 25 minutes ago with a 10-minute
			// interval gives -25, -15, -5, then +5, so three runs are counted and the first
			// wake-up is due in 5 minutes.
			var timeSpan = _wakeUpSessionConfiguration.StartDateTime - DateTime.Now;
			while (timeSpan < TimeSpan.Zero)
			{
				timeSpan = timeSpan + WakeUpPeriod;
				++_numWakeUpsDone;
			}

			if (_numWakeUpsDone >= _wakeUpSessionConfiguration.NoOfRepeats)
			{
				return DisabledWakeUpPeriod;
			}
			return timeSpan;
		}

		private void OnWakeUp(object state)
		{
			try
			{
				// The count rises before DoWakeUp, so the trace shows a one-based run number and a
				// run that throws still counts.
				if (_numWakeUpsDone < _wakeUpSessionConfiguration.NoOfRepeats)
				{
					++_numWakeUpsDone;

					TraceSourceObject.TraceInformation("{0:h:mm:ss.fff} Starting Wakeup Run Nr. {1} of {2}.", DateTime.Now, _numWakeUpsDone, _wakeUpSessionConfiguration.NoOfRepeats);
					DoWakeUp();
				}

				// Reached right after the last run, which switches the session off at once instead
				// of waiting for another tick.
				if (_numWakeUpsDone == _wakeUpSessionConfiguration.NoOfRepeats)
				{
					SetDefaultWakeUpSession();
				}
			}
			catch (Exception exc)
			{
				// Errors from DoWakeUp or its handlers end here, so they don't escape onto the
				// timer thread.
				TraceSourceObject.TraceEvent(TraceEventType.Warning, 0, "Error in do wake up ({0})", exc.Message);
				TraceSourceObject.TraceEvent(TraceEventType.Warning, 1, "Stack Trace: {0}", exc.StackTrace);
			}
		}

		private void SetDefaultWakeUpSession()
		{
			// Off makes WakeUpPeriod and GetStartTimeSpan yield the stop value, and GetWakeUpInfo
			// report the wake-up as inactive.
			_wakeUpSessionConfiguration.WakeUpActive = WakeUpSwitch.Off;
			_wakeUpTimer.Change(DisabledWakeUpPeriod, DisabledWakeUpPeriod);
			SaveWakeUpSessionConfigurationAsync(_wakeUpSessionConfiguration.CloneT());
		}

		private ScanStoreConnection PrepareScanStoreConnection()
		{
			var scanStoreConnection = _wakeUpSessionConfiguration.StorageServerConnection;
			var storageAddress = scanStoreConnection.Address;
			// The word local or this machine's own host name, in any letter case, selects local
			// storage without a lookup.
			if (storageAddress.Equals("local", StringComparison.InvariantCultureIgnoreCase)
				|| storageAddress.Equals(Dns.GetHostName(), StringComparison.InvariantCultureIgnoreCase))
			{
				return new ScanStoreConnection("local");
			}

			try
			{
				// Only the first resolved address is used; an empty result or a SocketException
				// from the lookup falls back to local storage.
				var address = Dns.GetHostAddresses(storageAddress).FirstOrDefault();
				if (address == null)
				{
					return new ScanStoreConnection("local");
				}
				return new ScanStoreConnection(address.ToString(), scanStoreConnection.NetTcpPort, scanStoreConnection.BinaryRpcPort);
			}
			catch (SocketException)
			{
				TraceSourceObject.TraceEvent(TraceEventType.Warning, 0, "Connection to storage Server {0} failed, using local storage", storageAddress);
				return new ScanStoreConnection("local");
			}
		}

		/// <summary>
		/// Static, so handlers are shared by every WakeUpManager and run on the WakeUpTimer thread.
		/// </summary>
		public static event EventHandler<WakeUpEventArgs> WakeUp;

		private void DoWakeUp()
		{
			// Copied to a local so an unsubscribe between the null test and the call can't leave
			// it null.
			var wakeUp = WakeUp;
			if (wakeUp != null)
			{
				wakeUp(this, new WakeUpEventArgs(PrepareScanStoreConnection(), _wakeUpSessionConfiguration.MonitoringProject, _wakeUpSessionConfiguration.StationId));
			}
		}

		protected virtual void OnWakeUpInfoChanged(WakeUpInfo info)
		{
			var handler = WakeUpInfoChanged;
			if (handler != null)
			{
				var e = new WakeUpInfoChangedEventArgs(info);
				handler(this, e);
			}
		}

		public event EventHandler<WakeUpInfoChangedEventArgs> WakeUpInfoChanged;

		/// <summary>
		/// Calls back on a thread of its own, not on a thread-pool worker as a System.Threading.Timer does: under Mono
		/// the WCF sessions of many connected clients can hold every worker.
		/// Change takes the times as Timer.Change does; a negative due time stops it, a period not above zero fires once.
		/// </summary>
		private sealed class WakeUpTimer
		{
			/// <summary>
			/// Monitor.Wait rejects waits above Int32.MaxValue milliseconds, and a stopped timer's
			/// wait toward TimeSpan.MaxValue is far beyond that, so each wait is capped and the
			/// loop rechecks.
			/// </summary>
			private static readonly TimeSpan LongestWait = TimeSpan.FromHours(1);
			private readonly TimerCallback _callback;
			private readonly Stopwatch _clock = Stopwatch.StartNew();
			private readonly object _lock = new object();
			private TimeSpan _due;
			private TimeSpan _period;

			public WakeUpTimer(TimerCallback callback, TimeSpan dueTime, TimeSpan period)
			{
				_callback = callback;
				Change(dueTime, period);
				new Thread(Run) { IsBackground = true, Name = "WakeUpTimer" }.Start();
			}

			public void Change(TimeSpan dueTime, TimeSpan period)
			{
				lock (_lock)
				{
					// Example: with the clock at 10 s and a due time of 5 s, _due becomes 15 s;
					// the Pulse wakes Run so it recomputes its wait from the new _due.
					_due = dueTime < TimeSpan.Zero ? TimeSpan.MaxValue : _clock.Elapsed + dueTime;
					_period = period;
					Monitor.Pulse(_lock);
				}
			}

			private void Run()
			{
				while (true)
				{
					lock (_lock)
					{
						TimeSpan wait = _due - _clock.Elapsed;
						if (wait > TimeSpan.Zero)
						{
							Monitor.Wait(_lock, wait < LongestWait ? wait : LongestWait);
							continue;
						}
						// The next slot follows the previous slot, not the callback's end, so
						// slots don't drift; if a run overran a whole period, the next one fires
						// at once.
						_due = _period > TimeSpan.Zero ? _due + _period : TimeSpan.MaxValue;
					}
					// Called outside the lock, so Change from other threads isn't held up while a
					// wake-up run is in progress.
					_callback(null);
				}
			}
		}

		#endregion
	}
}
