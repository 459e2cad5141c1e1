/*
 * Samples the base board's vertical acceleration at construction and then every second on a
 * thread-pool timer. It raises UpsideDownChanged on that timer thread, and only when the sign
 * flips.
 */
using System;
using System.Threading;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Tells from the base board's accelerometer whether the scanner hangs upside down (vertical
    /// acceleration below zero), polled once a second.
    /// </summary>
    public class Accelerometer : IUpsideDownDetector
    {
        private static readonly TimeSpan PollingInterval = TimeSpan.FromSeconds(1);
        private readonly IP20BaseBoard _baseBoard;
        private readonly Timer _timer;
        private bool _upsideDown;

        public Accelerometer(IP20BaseBoard baseBoard)
        {
            _baseBoard = baseBoard;
            // Read before the timer starts so UpsideDown is valid at once.
            _upsideDown = baseBoard.ReadVerticalAcceleration() < 0;
            _timer = new Timer(_ => Poll(), null, PollingInterval, PollingInterval);
        }

        public bool UpsideDown
        {
            get { return _upsideDown; }
        }

        public event EventHandler<UpsideDownEventArgs> UpsideDownChanged;

        private void Poll()
        {
            // Exactly 0 g counts as upright.
            bool upsideDown = _baseBoard.ReadVerticalAcceleration() < 0;
            if (upsideDown == _upsideDown)
            {
                return;
            }
            _upsideDown = upsideDown;
            // Copied so an unsubscribe between the null check and the call cannot leave a null
            // delegate.
            var handler = UpsideDownChanged;
            if (handler != null)
            {
                handler(this, new UpsideDownEventArgs(upsideDown));
            }
        }

        public void Dispose()
        {
            // Stops further polls; a poll already running can still raise the event.
            _timer.Dispose();
        }
    }
}
