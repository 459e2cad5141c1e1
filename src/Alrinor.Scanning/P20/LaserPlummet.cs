/*
 * Keeps the last state and intensity sent to the base board, so each property setter resends both
 * values through SetPlummet under the same lock.
 */
namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The laser plummet, switched and dimmed through the base board.
    /// </summary>
    public class LaserPlummet : ILaserPlummet
    {
        private readonly IP20BaseBoard _baseBoard;
        private bool _active;
        private int _intensity;

        public LaserPlummet(IP20BaseBoard baseBoard)
        {
            _baseBoard = baseBoard;
        }

        /// <summary>
        /// The fields are set before the board call, so the properties report the requested values
        /// even if that call throws.
        /// </summary>
        public void SetPlummet(bool on, int intensity)
        {
            lock (this)
            {
                _active = on;
                _intensity = intensity;
                _baseBoard.SetLaserPlummet(on, intensity);
            }
        }

        public bool PlummetActive
        {
            get { return _active; }
            set { SetPlummet(value, _intensity); }
        }

        public int PlummetIntensity
        {
            get { return _intensity; }
            set { SetPlummet(_active, value); }
        }

        /// <summary>
        /// Switches off only a plummet that was last switched on, keeping the stored intensity for
        /// later use.
        /// </summary>
        public void Dispose()
        {
            if (_active)
            {
                SetPlummet(false, _intensity);
            }
        }
    }
}
