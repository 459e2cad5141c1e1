namespace Alrinor.Scanning.P20
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Alrinor.Scanning.P20.Properties;

    /// <summary>
    /// The program settings class.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true)]
    internal static partial class Program
    {
        /// <summary>
        /// The _tracer.
        /// </summary>
        private static readonly TraceSource Tracer = new TraceSource("StorageService");

        /// <summary>
        /// The server
        /// </summary>
        private static StorageServer _server;        

        /// <summary>
        /// The _context menu.
        /// </summary>
        private static ContextMenu _contextMenu;

        /// <summary>
        /// The _exit menu item.
        /// </summary>
        private static MenuItem _exitMenuItem;

        /// <summary>
        /// The _notification icon.
        /// </summary>
        private static NotifyIcon _notificationIcon;

        [DllImport("kernel32.dll", SetLastError = false, CharSet = CharSet.Auto)]
        static extern uint RegisterApplicationRestart([MarshalAs(UnmanagedType.LPWStr)] string pwzCommandLine, RestartFlags dwFlags);

        /// <summary>
        /// The main.
        /// </summary>
        public static void Main()
        {
            try
            {
                RegisterApplicationRestart("", RestartFlags.NONE);
                TaskScheduler.UnobservedTaskException += UnobservedTaskExceptionHandler;

                _server = new StorageServer();
                TraceBlock.Start("--- StorageService Start ---");
                Tracer.TraceEvent(TraceEventType.Information, 0, "Creating Server {0}", DateTime.Now);
                _server.Create();

                Tracer.TraceEvent(TraceEventType.Information, 0, "Server started");   
                Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
                TraceBlock.End();

                // Start Tray Icon
                var iconThread = new Thread(OnTrayIconThreadStarted);
                iconThread.Start();

                // Start Server
                _server.Run();

                // gracefull shutdown
                Tracer.TraceEvent(TraceEventType.Information, 0, "System gracefully stopped");                
                _notificationIcon.Dispose();
                Application.Exit();
            }
            catch (Exception e)
            {
                Tracer.TraceEvent(TraceEventType.Critical, 0, "Unhandled Exception in Service Host");
                Tracer.TraceEvent(TraceEventType.Critical, 0, e.Message);
                Tracer.TraceEvent(TraceEventType.Critical, 0, e.StackTrace);
                if (e.InnerException != null)
                {
                    Tracer.TraceEvent(TraceEventType.Critical, 0, e.InnerException.Message);
                    Tracer.TraceEvent(TraceEventType.Critical, 0, e.InnerException.StackTrace);
                }

                Tracer.TraceEvent(TraceEventType.Critical, 0, "System crashed");
                throw;
            }
        }

        /// <summary>
        /// The on exit menu item.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void OnExitMenuItem(object sender, EventArgs e)
        {
            // most intuitive behaviour
            _server.ShutDown();
        }

        /// <summary>
        /// Handles unobserved exceptions
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void UnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // log all unobserved exceptions
            Tracer.TraceException("UnobservedTaskExceptionEventArgs: {0}", e.Exception);
            
            // log inner exception if existing
            if (e.Exception.InnerException != null)
            {
                Tracer.TraceException("UnobservedTaskExceptionEventArgs: InnerException: {0}", e.Exception.InnerException);
            }

            // remove exception from pending ones            
            if (!e.Observed)
            {
                e.SetObserved();
            }
        }

        /// <summary>
        /// Starts the application and shows a Tray Icon with the possibility to shutdown the storage service gracefully/orderly
        /// </summary>
        private static void OnTrayIconThreadStarted()
        {
            _contextMenu = new ContextMenu();
            _exitMenuItem = new MenuItem("Exit");

            _contextMenu.MenuItems.Add(0, _exitMenuItem);

            // Retrieve the service name from the assembly title attribute
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute), false);
            string serviceName = attribute.Title;

            // Create the notify icon
            _notificationIcon = new NotifyIcon { Icon = new System.Drawing.Icon(Resources.P40, 40, 40), ContextMenu = _contextMenu, Text = serviceName };

            _exitMenuItem.Click += OnExitMenuItem;

            _notificationIcon.Visible = true;

            // The Tray Icon will shutdown this app when closed and vica verse
            Application.Run();            
        }
    }
}
