using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A TraceListener starts a UDP listener thread that prints incoming traces on a console window.
    /// </summary>
    public class TraceListener
    {
        /// <summary>
        /// UDP port to listen on.
        /// </summary>
        private const int UdpPort = 15050;

        /// <summary>
        /// When true, incoming UDP messages will be printed to the console.
        /// </summary>
        private readonly bool _consoleOutput;

        /// <summary>
        /// A StreamWriter for writing incoming logs to a log file.
        /// </summary>
        private StreamWriter _logStreamWriter;

        /// <summary>
        /// Thread instance that is used for listening to UDP messages.
        /// </summary>
        private static Thread _udpListenerThread;

        /// <summary>
        /// UdpClient instance that is used for receiving UDP messages on the listener thread.
        /// </summary>
        private static UdpClient _udpClient;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logStream">Stream for logging to, or null is logging to file is not required.</param>
        /// <param name="logToConsole">When true, incoming messages are printed to the console.</param>
        public TraceListener(Stream logStream, bool logToConsole)
        {
            _consoleOutput = logToConsole;

            // Create a log writer only if there is a stream
            if (logStream != null)
            {
                _logStreamWriter = new StreamWriter(logStream, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Starts a thread to listen for UDP messages.
        /// </summary>
        public void StartListen()
        {
            _udpListenerThread = new Thread(UdpListenerThread);
            _udpListenerThread.Start();
        }

        /// <summary>
        /// Closes the UDP port - this will cause the listening thread to stop.
        /// </summary>
        public void StopListen()
        {
            if (_udpClient != null)
            {
                _udpClient.Close();
            }
        }

        /// <summary>
        /// Thread to listen on a UDP IP port. Incoming messages are output to the console window.
        /// </summary>
        private void UdpListenerThread()
        {
            try
            {
                // Get our current IP address so we can prevent echoing our own messages
                IPHostEntry localHost = Dns.GetHostEntry(Environment.MachineName);
                var addressList = localHost.AddressList.ToList();
                addressList.Add(IPAddress.Parse("127.0.0.1"));

                // Open input UDP port
                _udpClient = new UdpClient(UdpPort);

                while (true)
                {
                    try
                    {
                        var ipEndpoint = new IPEndPoint(IPAddress.None, 0);
                        byte[] bytes = _udpClient.Receive(ref ipEndpoint);

                        if (ipEndpoint.Address.Equals(IPAddress.Broadcast))
                        {
                            continue;
                        }

                        IPAddress remoteMachine = ipEndpoint.Address;
                        IPAddress remoteAddress = addressList.Contains(remoteMachine) ? null : remoteMachine;

                        // Get the string out of the array
                        var rxString = Encoding.UTF8.GetString(bytes);

                        // Deconstruct the string.
                        var stringData = rxString.Split(new[] { ',' }, 5);
                        var dateTime = stringData[0];
                        var managedThreadId = Int32.Parse(stringData[1]);
                        var source = stringData[2];
                        var eventType = stringData[3];
                        rxString = stringData[4];

                        // Print to the console.
                        if (_consoleOutput)
                        {
                            TraceToConsole(remoteAddress, dateTime, managedThreadId, source, eventType, rxString);
                        }
                        if (_logStreamWriter != null)
                        {
                            TraceToFile(remoteAddress, dateTime, managedThreadId, source, eventType, rxString);
                        }
                    } 
                    catch (ObjectDisposedException)
                    {
                        // We just closed the UdpClient. This thread is no longer needed.
                        if (_logStreamWriter != null)
                        {
                            _logStreamWriter.Flush();
                            _logStreamWriter.Close();
                            _logStreamWriter = null;
                        }
                        return;
                    } 
                    catch
                    {
                        // Ignore
                        Thread.Sleep(20);
                    }
                }
            } 
            catch
            {
                if (_consoleOutput)
                {
                    TraceToConsole(null, DateTime.Now.ToString(), -1, "TraceListener", "Error", "Could not open Trace Listener");
                }
                if (_logStreamWriter != null)
                {
                    TraceToFile(null, DateTime.Now.ToString(), -1, "TraceListener", "Error", "Could not open Trace Listener");
                }
            }
        }

        /// <summary>
        /// Prints a log to the console
        /// </summary>
        private void TraceToConsole(IPAddress remoteAddress, string dateTime, int managedThreadId, string source, string eventType,
            string message)
        {
            if (source == "Title")
            {
                Console.ForegroundColor = ConsoleColor.Blue;
                Console.WriteLine("START BLOCK {0}", message);
            } 
            else if (source == "EndTitle")
            {
                Console.ForegroundColor = ConsoleColor.Blue;
                Console.WriteLine("END BLOCK");
            }
            else
            {
                switch (eventType)
                {
                    case "I":
                        Console.ForegroundColor = ConsoleColor.DarkGreen;
                        break;
                    case "E":
                    case "C":
                        Console.ForegroundColor = ConsoleColor.DarkRed;
                        break;
                    case "W":
                        Console.ForegroundColor = ConsoleColor.Magenta;
                        break;
                    default:
                        Console.ForegroundColor = ConsoleColor.DarkGray;
                        break;
                }

                if (remoteAddress != null)
                {
                    Console.WriteLine("{0} {1,-12} {2:X8} {3,-10} {4,-2} {5}", remoteAddress, dateTime, managedThreadId, source, eventType,
                        message);
                }
                else
                {
                    Console.WriteLine("{0,-12} {1:X4} {2,-10} {3,-2} {4}", dateTime, managedThreadId, source, eventType, message);
                }
            }

            Console.ForegroundColor = ConsoleColor.Black;
        }

        /// <summary>
        /// Writes a log to the file
        /// </summary>
        private void TraceToFile(IPAddress remoteAddress, string dateTime, int managedThreadId, string source, string eventType,
            string message)
        {
            try
            {
                // Check if _logStreamWriter is null, due to a race condition on closing the stream (i.e., UdpClient is closed from a different thread)
                if (_logStreamWriter == null)
                {
                    return;
                }
                if (source == "Title")
                {
                    message = String.Format("START BLOCK {0}", message);
                }
                else if (source == "EndTitle")
                {
                    message = "END BLOCK";
                }
                else
                {
                    if (remoteAddress != null)
                    {
                        message = String.Format("{0} {1,-12} {2:X8} {3,-10} {4,-2} {5}", remoteAddress, dateTime, managedThreadId, source, eventType,
                            message);
                    }
                    else
                    {
                        message = String.Format("{0,-12} {1:X8} {2,-10} {3,-2} {4}", dateTime, managedThreadId, source, eventType,
                            message);
                    }
                }
                _logStreamWriter.WriteLine(message);
                _logStreamWriter.Flush();
            }
            catch
            {
            }
        }

    }
}
