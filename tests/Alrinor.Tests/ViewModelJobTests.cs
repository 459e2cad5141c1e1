/*
 * Drives the touch front end's screens against the simulated scanner without a window: one shared
 * ViewContext, a TestPanelStack standing in for the frame, and a MainWindowVM are built once and
 * kept in static fields for every test of the class. Each test starts from the constructor, which
 * connects if needed and pops back to the main menu alone. From there it calls the view models'
 * On… methods and waits with Top<T> for the next screen to reach the top of the stack. Until turns
 * a timeout into an exception that names the panels on the stack and the scanner state, and tests
 * that change the scanner, configuration or store restore them, so the next test finds the same
 * starting point.
 */
using System;
using System.IO;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The touch UI's jobs under Mono: the project's own ViewContext/ViewEnvironment connected to the simulated scanner,
    /// MainWindowVM pushing the screens, and the view models' On… command methods called as the screens call them.
    /// </summary>
    [Collection("Simulated scanner")]
    public sealed partial class ViewModelJobTests
    {
        /// <summary>
        /// Guards the one-time creation of the static context, panel stack and window; xUnit makes
        /// a new instance for each test, so these statics are what carries the connection from one
        /// test to the next.
        /// </summary>
        private static readonly object ConnectLock = new object();
        private static ViewContext context;
        private static MainWindowVM mainWindow;
        private static TestPanelStack panels;
        /// <summary>
        /// The fixture's own connection to the simulated scanner, used to check what the front end
        /// shows against what the scanner itself reports.
        /// </summary>
        private readonly SimulatedScannerFixture scanner;

        /// <summary>
        /// Each test first makes sure the front end is connected and only the main menu is on the
        /// stack, so screens left open by an earlier test don't change where this one begins.
        /// </summary>
        public ViewModelJobTests(SimulatedScannerFixture scanner)
        {
            this.scanner = scanner;
            Connect();
            BackToMainMenu();
        }

        /// <summary>
        /// As the front end starts: the context on this machine's scanner, the frame's panel stack, MainWindowVM, and
        /// UpdateView called (the frame does it every 100 ms) until the main menu is on the stack.
        /// </summary>
        private static void Connect()
        {
            // Only the first constructor builds the context; every later one skips to the wait
            // loop, which then usually succeeds at once because the main menu is already there.
            lock (ConnectLock)
            {
                if (context == null)
                {
                    // the PC data folder below CommonApplicationData: a temporary one
                    EnvironmentHelper.RootFolder = "/../.." + Path.Combine(Path.GetTempPath(), "vmjobs-" + Guid.NewGuid().ToString("N"));
                    // Built after RootFolder has been set to the temporary folder on the line
                    // above, and addressed to the scanner by the host name localhost.
                    context = new ViewContext(false, false, "localhost");
                    // The string table is loaded from the environment's language folder before any
                    // view model is created.
                    StringTable.Init(context.Environment.LanguageFolder);
                    panels = new TestPanelStack();
                    // The test stack is handed to the environment before MainWindowVM exists, so
                    // the screens the window pushes land on the stack the tests read.
                    context.Environment.PanelStack = panels;
                    mainWindow = new MainWindowVM(context);
                }
                // If the main menu never appears, the rethrown exception carries the panel names,
                // the connection flag and the PIN state, so a failed start can be told apart from
                // a PIN lock.
                try
                {
                    // Polls for up to 30 seconds; each poll steps the window once and answers a
                    // PIN screen if one is on top.
                    Until(() =>
                    {
                        mainWindow.UpdateView();
                        // The PIN screen is read fresh on each poll, because it can appear only
                        // after some UpdateView calls.
                        var pin = panels.CurrentPanel as PinCodeViewModel;
                        if (pin != null)
                        {
                            // a PIN left active on the shared scanner: typed as its user knows it
                            pin.PinCode = context.Environment.ScanControl.GetConfiguration().PinCodeConfiguration.PinCode;
                            // Submits the PIN read from the scanner's own configuration; the loop
                            // carries on until the first entry in Panels is a main menu.
                            pin.OnCont();
                        }
                        return panels.Panels.FirstOrDefault() is MainMenuBaseVM;
                    }, 30);
                }
                catch (Exception ex)
                {
                    // The PIN configuration may be null, and then only the panels and connection
                    // flag are reported; a null PinCode is reported as length 0, and only the
                    // length is ever written out.
                    var pin = context.Environment.ScanControl.GetConfiguration().PinCodeConfiguration;
                    throw new Exception("panels: " + string.Join(" / ", panels.PanelNames) + ", connected: " + context.Environment.IsConnected
                        + (pin == null ? "" : ", PIN active " + pin.Active + " length " + (pin.PinCode ?? "").Length + " attempts " + pin.RemainingAttempts
                        + " locked " + context.Environment.ScanControl.IsPinLocked()), ex);
                }
            }
        }

        /// <summary>
        /// Wraps SimulatedScannerFixture.WaitUntil with a default of 20 seconds; on failure it adds
        /// the panel names, any overlay's name and the scanner state, keeping the original
        /// exception as the inner one.
        /// </summary>
        private static void Until(Func<bool> condition, int seconds = 20)
        {
            try
            {
                SimulatedScannerFixture.WaitUntil(condition, seconds);
            }
            catch (Exception ex)
            {
                throw new Exception("panels: " + string.Join(" / ", panels.PanelNames) + (panels.OverlayPanel != null ? " + overlay " + panels.OverlayPanel.PanelName : "")
                    + "; scanner state " + context.Environment.ScannerState, ex);
            }
        }

        /// <summary>Waits until a panel of type T is on top and returns it.</summary>
        private static T Top<T>(int seconds = 20) where T : class
        {
            T vm = null;
            // vm is set on every poll, so when the wait ends it holds the top panel that matched T
            // on that last poll.
            Until(() => (vm = panels.CurrentPanel as T) != null, seconds);
            return vm;
        }

        /// <summary>Pops back to the main menu (the return button of each screen).</summary>
        private static void BackToMainMenu()
        {
            // Pops at most one panel per poll, letting the front end react between pops; for
            // example, a stack of main menu, tools menu and message box takes two pops. The wait
            // ends only when there is no overlay and exactly one panel, which is a main menu.
            Until(() =>
            {
                if (panels.OverlayPanel != null || panels.Count > 1)
                    panels.Pop();
                return panels.OverlayPanel == null && panels.Count == 1 && panels.CurrentPanel is MainMenuBaseVM;
            });
        }

        [Fact]
        public void ConnectReachesTheMainMenuWithTheScannersState()
        {
            ViewEnvironment environment = context.Environment;
            Assert.True(environment.IsConnected);
            Assert.IsAssignableFrom<MainMenuBaseVM>(panels.Panels.Single());
            Assert.Equal(scanner.ScanControl.GetSystemInfo().SerialNr, environment.SystemInfo.SerialNr);
            // The sensor can become ready after the connection, so this flag is waited for rather
            // than checked once.
            Until(() => environment.ScannerState.CheckFlag(ScanControlState.SensorReady));
            Assert.NotNull(environment.CurrentProject);
            Assert.Contains(environment.ScanStore.GetProjects(), p => p.Id == environment.CurrentProject.Id);
        }

        /// <summary>
        /// Only valid while a main menu is on top, as it is right after BackToMainMenu; with any
        /// other panel on top the cast throws.
        /// </summary>
        private static MainMenuBaseVM MainMenu { get { return (MainMenuBaseVM)panels.CurrentPanel; } }

        /// <summary>The results of the current project's setups, as the store holds them.</summary>
        private static Result[] ProjectResults()
        {
            var store = context.Environment.ScanStore;
            // The project is read from the store again on each call, so results added by a running
            // scan show up in the next count.
            return store.GetProject(context.Environment.CurrentProject.Id).Setups.SelectMany(s => store.GetResults(s)).ToArray();
        }

        [Fact]
        public void ScanDefinedInTheScanParametersRunsIntoTheCurrentProject()
        {
            // the task parameter screen's values: a range scan of a small window straight ahead, 2 cm at 10 m
            var parameters = context.DefaultScanParameters;
            parameters.SetCustomFieldOfView(-0.005, 0.005, 0.005, -0.005);
            parameters.ActiveScanSetting = ScanSettingType.Standard;
            var setting = parameters.CurrentScanSetting;
            setting.TaskType = TaskType.RangeScan;
            setting.Distance = 10;
            setting.HorizontalResolution = setting.VerticalResolution = 0.02;
            // Saved before OnScan is called; the count taken next is the baseline the scan must go
            // past.
            context.SaveDefaultScanParameters();
            int before = ProjectResults().OfType<RangeScanResult>().Count();

            ((MainMenuSimpleModeVM)MainMenu).OnScan();

            // A scan takes longer than the default wait, hence 60 seconds.
            Until(() => ProjectResults().OfType<RangeScanResult>().Count() > before, 60);
            // the scan viewer asks the store for the scan's preview over the front end's store connection
            var viewer = Top<DefineScanWindowFromScanVM>();
            // The preview arrives after the viewer is on top, so it is waited for.
            Until(() => viewer.Preview != null);
            BackToMainMenu();
        }

        [Fact]
        public void ProjectsAreCreatedEditedAndDeletedInTheManageScreen()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnManage();
            var manage = Top<ManageVM>();
            manage.OnNew();
            var edit = Top<EditProjectVM>();
            edit.Name = "JobNew";
            edit.OnSave();
            Top<ManageVM>();
            // After this point the project is followed by Id, since its name changes below.
            var created = context.Environment.ScanStore.GetProjects().Single(p => p.Name == "JobNew");

            // The item is taken from the screen's own Projects list by Id before each command, so
            // OnEdit and OnDelete act on a list entry and not on the store's object.
            manage.SelectedProject = manage.Projects.Single(p => p.Id == created.Id);
            manage.OnEdit();
            edit = Top<EditProjectVM>();
            edit.Name = "JobRenamed";
            edit.OnSave();
            Top<ManageVM>();
            Assert.Equal("JobRenamed", context.Environment.ScanStore.GetProject(created.Id).Name);

            manage.SelectedProject = manage.Projects.Single(p => p.Id == created.Id);
            manage.OnDelete();
            // Deleting asks for confirmation; only after Yes is the project expected to be gone
            // from the store.
            Top<MessageBoxVM>().OnYes();
            Assert.DoesNotContain(context.Environment.ScanStore.GetProjects(), p => p.Id == created.Id);
            BackToMainMenu();
        }

        [Fact]
        public void LicenceKeyTypedIntoTheLicenceScreenIsRefusedByTheScanner()
        {
            // Captured before the upload, so the check below shows the refused key left the
            // features as they were.
            var features = context.Environment.Features;
            ((MainMenuSimpleModeVM)MainMenu).OnTools();
            ((ToolsMenuBaseVM)Top<ToolsMenuBaseVM>()).OnLicenseMenu();
            var licence = Top<TransferLicenseMenuVM>();
            licence.SelectedLicenseKey = "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE";
            licence.OnUploadLicenseKey();
            var box = Top<MessageBoxVM>();
            Assert.Equal(MessageBoxImage.Error, box.MessageBoxImage);
            box.OnOk();
            Assert.Equal(features.IsCheckAndAdjustSupported, context.Environment.Features.IsCheckAndAdjustSupported);
            Assert.False(context.Environment.Features.IsCheckAndAdjustSupported);
            BackToMainMenu();
        }

        [Fact]
        public void BackOnTheFormatQuestionsFormatsNothing()
        {
            Guid projectId = context.Environment.CurrentProject.Id;
            ((MainMenuSimpleModeVM)MainMenu).OnTools();
            Top<ToolsMenuBaseVM>().OnFormat();
            Top<FormatMessageBoxViewModel>();
            // Popping the question is the screen's return; the current project is checked
            // afterwards to show nothing was formatted.
            panels.Pop();
            // the question asked instead of the full format when lookup tables are on the scanner
            bool proceeded = false;
            // Shown directly with a callback that sets proceeded, so returning from it can be
            // checked to have skipped the callback.
            BackupLUTsMessageBoxViewModel.Show("Format", "The lookup tables will be lost!", context, MessageBoxImage.Confirmation, () => proceeded = true);
            Top<BackupLUTsMessageBoxViewModel>();
            panels.Pop();
            Assert.False(proceeded);
            Assert.Contains(context.Environment.ScanStore.GetProjects(), p => p.Id == projectId);
            BackToMainMenu();
        }

        [Fact]
        public void SystemInfoScreenShowsTheScannersSystemInfo()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnStatus();
            Top<StatusMenuVM>().ShowSystemInfo();
            var info = Top<SystemInfoViewModel>();
            var scannerInfo = scanner.ScanControl.GetSystemInfo();
            Assert.Equal(scannerInfo.SerialNr, info.SystemInfo.SerialNr);
            Assert.Equal(scannerInfo.FirmwareNr, info.SystemInfo.FirmwareNr);
            Assert.False(string.IsNullOrEmpty(info.InstrumentTypeName));
            BackToMainMenu();
        }

        [Fact]
        public void UnitsAndCultureAreSwitchedInTheConfigScreens()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnConfig();
            var config = Top<ConfigMenuBaseVM>();
            config.OnChangeUnits();
            var units = Top<UnitVM>();
            units.DistanceUnit = DistanceUnit.FeetUS;
            units.OnChangeUnits();
            Assert.Same(config, Top<ConfigMenuBaseVM>());
            Assert.Equal(DistanceUnit.FeetUS, context.Configuration.DistanceUnit);
            // The unit change must also reach the configuration file on disk, not only the
            // in-memory configuration.
            Assert.Contains("FeetUS", File.ReadAllText(context.Configuration.ConfigFilePath));

            // a language file as the system-file transfer brings it into the language folder
            File.WriteAllLines(Path.Combine(context.Environment.LanguageFolder, "Deutsch.lng"), new[] { "Deutsch", "Default|Standard" });
            // Read again so the new Deutsch file is known before the culture screen lists the
            // cultures.
            StringTable.Init(context.Environment.LanguageFolder);
            config.OnChangeCulture();
            var culture = Top<CultureVM>();
            culture.CurrentCulture = "Deutsch";
            culture.OnChangeCulture();
            // After a culture change only the main menu is left on the stack, so the next steps
            // start from it again.
            Assert.IsAssignableFrom<MainMenuBaseVM>(panels.Panels.Single());
            Assert.Equal("Deutsch", context.Configuration.CurrentCulture);
            Assert.Equal("Standard", StringTable.Translate("Default"));

            ((MainMenuSimpleModeVM)MainMenu).OnConfig();
            Top<ConfigMenuBaseVM>().OnChangeCulture();
            culture = Top<CultureVM>();
            // English and Meter are set back at the end so later tests, and their translated
            // messages, see the usual configuration.
            culture.CurrentCulture = "English";
            culture.OnChangeCulture();
            Assert.Equal("Default", StringTable.Translate("Default"));
            ((MainMenuSimpleModeVM)MainMenu).OnConfig();
            Top<ConfigMenuBaseVM>().OnChangeUnits();
            units = Top<UnitVM>();
            units.DistanceUnit = DistanceUnit.Meter;
            units.OnChangeUnits();
            BackToMainMenu();
        }

        [Fact]
        public void ControlPointsAreImportedFromACsvFileAndExported()
        {
            var environment = context.Environment;
            Directory.CreateDirectory(environment.UsbTransfereFolder);
            // Each row is a name, easting, northing and a third value; CP1's easting 100.5 and
            // northing 200.25 are checked after the import.
            File.WriteAllLines(Path.Combine(environment.UsbTransfereFolder, "import.csv"), new[] { "CP1,100.5,200.25,10", "CP2,101.5,201.25,11" });
            // The manage menu is pushed straight onto the stack above the main menu instead of
            // being reached from it.
            panels.Push(new ManageMenuVM(context));
            Top<ManageMenuVM>().OnControlPoints();
            var selection = Top<ProjectSelectionForPointsVM>();
            selection.SelectedProjectItem = selection.ProjectItems.Single(p => p.Id == environment.CurrentProject.Id);
            selection.OnImportControlPoint();
            var import = Top<ImportControlPointVM>();
            import.SelectedFile = "import.csv";
            import.OnImport();
            Top<MessageBoxVM>().OnOk();
            // The import's message box returns to the same selection screen instance, which is
            // reused for the export.
            Assert.Same(selection, Top<ProjectSelectionForPointsVM>());
            var a = environment.ScanStore.GetPoints(environment.CurrentProject.Id).Single(p => p.Name == "CP1");
            Assert.Equal(100.5, a.Easting, 6);
            Assert.Equal(200.25, a.Northing, 6);

            selection.SelectedProjectItem = selection.ProjectItems.Single(p => p.Id == environment.CurrentProject.Id);
            selection.OnExportControlPoints();
            // The export file's name is not fixed here, so any file in the folder other than
            // import.csv that contains CP2 counts.
            Until(() => Directory.GetFiles(environment.UsbTransfereFolder).Any(f => !f.EndsWith("import.csv") && File.ReadAllText(f).Contains("CP2")));
            BackToMainMenu();
        }

        /// <summary>A warm-up cancelled on its wait screen asks whether to warm up again; No returns to the tools menu.</summary>
        [Fact]
        public void ACancelledWarmUpAsksWhetherToWarmUpAgain()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnTools();
            var tools = Top<ToolsMenuBaseVM>();
            tools.OnWarmUp();
            Top<MessageBoxVM>().OnYes();
            // A warm-up needs time to start, hence the longer wait for its wait screen.
            var wait = Top<WaitForTaskVM>(60);
            // the scanner state polled as the frame's timer polls it
            Until(() => { context.Environment.UpdateScannerState(); return wait.OnCanCancel(); });
            wait.OnCancel();
            // UpdateView is what lets the window notice the cancelled task and show the retry
            // question.
            Until(() => { mainWindow.UpdateView(); return panels.CurrentPanel is MessageBoxVM; }, 60);
            var box = Top<MessageBoxVM>();
            Assert.Equal(StringTable.Translate("RetryWarmUp@ToolsMenu"), box.Message);
            box.OnNo();
            Assert.Same(tools, Top<ToolsMenuBaseVM>());
            BackToMainMenu();
        }

        /// <summary>Three measured targets in a scan world: once the selected one is deleted, the distances between the other two
        /// still open, an edit tells the lists that they were read again, and the lists' selections can be cleared.</summary>
        [Fact]
        public void TheScanWorldsTargetsStayUsableAfterADeleteAnEditAndClearedSelections()
        {
            var store = context.Environment.ScanStore;
            Setup setup = store.InitProject("JobTgt" + Guid.NewGuid().ToString("N").Substring(0, 4), "", "S1", context.Environment.SystemInfo, null);
            // Three targets T1 to T3 a metre apart along X, each ending one second later than the
            // one before.
            store.Update(Enumerable.Range(1, 3).Select(i => (Result)new TargetScanResult(Guid.NewGuid(), Guid.NewGuid(), setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now, "T" + i)
            {
                Target = new Target("T" + i, TargetType.BlackWhite.Name, TargetFitType.HDS6100, 0.15),
                Face = Face.Face1,
                MeasuredCenterFaceI = SensorVector.FromXYZ(i, 5, 0),
                NumScannedLines = 10,
                State = ResultState.Success,
                End = DateTime.Now.AddSeconds(i)
            }).ToArray());
            try
            {
                var world = new ViewScanWorldVM(context, setup);
                panels.Push(world);
                // Deleting needs a confirmation; after Yes the screen's list must have dropped to
                // two targets.
                world.OnDeleteResult("Target");
                Top<MessageBoxVM>().OnYes();
                Assert.Equal(2, world.Targets.Count());
                world.OnViewTargetDistances();
                // The distance screen lists results for the two remaining targets.
                Assert.Equal(2, Top<TargetDistanceVM>().Results.Count());
                panels.Pop();
                var renewed = new System.Collections.Generic.List<string>();
                // Every property change raised from here on is recorded, so the edit's renewal of
                // the Targets list can be checked.
                world.PropertyChanged += (sender, e) => renewed.Add(e.PropertyName);
                world.SelectedTarget = world.Targets.First();
                world.OnEditTarget();
                Top<EditTargetResultVM>();
                panels.Pop();
                Assert.Contains("Targets", renewed);
                // cleared as a grid clears its selection
                world.SelectedAllData = world.AllData.First();
                // A null selection, as a grid sends when its selection is cleared, must be
                // accepted and leave SelectedData null.
                world.SelectedAllData = null;
                world.SelectedScanRef = null;
                Assert.Null(world.SelectedData);
            }
            finally
            {
                // Runs even when an assertion fails: the stack is emptied first, then the test's
                // own project is removed from the store.
                BackToMainMenu();
                store.DeleteProject(setup.ProjectId);
            }
        }

        /// <summary>The range filter of the scan parameters keeps its maximum range when the front end starts again on its View.config.</summary>
        [Fact]
        public void TheRangeFiltersMaximumRangeIsReadBackFromTheConfiguration()
        {
            var parameters = context.DefaultScanParameters;
            // The filter in use is kept and saved back in the finally block, so later tests and
            // the configuration file keep it.
            RangeFilter former = parameters.MinMaxFilter;
            try
            {
                parameters.MinMaxFilter = new RangeFilter(2, 50, false, false);
                context.SaveDefaultScanParameters();
                // A second context reads the configuration just saved, as a restarted front end
                // would.
                var restarted = new ViewContext(false, false, "localhost");
                Assert.Equal(2, restarted.DefaultScanParameters.MinMaxFilter.MinRange);
                Assert.Equal(50, restarted.DefaultScanParameters.MinMaxFilter.MaxRange);
            }
            finally
            {
                parameters.MinMaxFilter = former;
                context.SaveDefaultScanParameters();
            }
        }

        [Fact]
        public void PointNamesWithUmlautsAreExportedAsTyped()
        {
            string folder = context.Environment.UsbTransfereFolder;
            // Writes umlaut.csv into the USB transfer folder; File.ReadAllText decodes it as UTF-8
            // unless a byte order mark says otherwise, so the name must come back as typed.
            new PointsExporter(context).Export("umlaut", new[] { new Alrinor.Scanning.View.Infrastructure.PlotablePoint("Mühle", Vector.FromXYZ(1, 2, 3)) });
            Assert.Contains("Mühle", File.ReadAllText(Path.Combine(folder, "umlaut.csv")));
        }
    }
}
