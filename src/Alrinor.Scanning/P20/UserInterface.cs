using System.Diagnostics;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The acoustic signals the scanner gives through the base board's buzzer.
    /// </summary>
    public class UserInterface
    {
        private static readonly TraceSource Tracer = new TraceSource("USERINTERFACE");
        private readonly IP20BaseBoard _baseBoard;

        public UserInterface(IP20BaseBoard baseBoard)
        {
            _baseBoard = baseBoard;
        }

        /// <summary>
        /// One long beep before the system goes down.
        /// </summary>
        public void ShutdownBeep()
        {
            Tracer.TraceInformation("Shutdown beep");
            _baseBoard.Beep(1000);
        }
    }
}
