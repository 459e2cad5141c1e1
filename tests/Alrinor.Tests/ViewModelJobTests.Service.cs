using System;
using System.IO;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Model;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>The touch UI's service jobs: a project transferred to USB storage, the PIN lock and its unlock.</summary>
    public sealed partial class ViewModelJobTests : IClassFixture<ViewModelJobTests.Disconnecting>
    {
        /// <summary>Disconnects the shared context from the scanner after the last test of the class (event session closed).</summary>
        public sealed class Disconnecting : IDisposable
        {
            public void Dispose()
            {
                if (context != null)
                    context.Environment.Disconnect();
            }
        }

        [Fact]
        public void ProjectIsTransferredToTheUsbStick()
        {
            // a USB stick plugged into the scanner: its data folder as the simulator sets it up when it has a USB device
            string usb = Path.Combine(Path.GetTempPath(), "usb-" + Guid.NewGuid().ToString("N"));
            var store = scanner.Simulator.SystemModuleContainer.Resolve<IScanStoreImpl>();
            store.InitDataPath(StorageLocation.ExternalUsb, usb, true);
            try
            {
                var project = context.Environment.CurrentProject;
                ((MainMenuSimpleModeVM)MainMenu).OnManage();
                var manage = Top<ManageVM>();
                manage.SelectedProject = manage.Projects.Single(p => p.Id == project.Id);
                manage.OnTransferProject();
                var transfer = Top<TransferProjectVM>();
                Assert.True(transfer.OnCanTransferProject("ToUsb"));
                transfer.OnTransferProject("ToUsb");

                Assert.Same(transfer, Top<TransferProjectVM>(60));
                string copied = Path.Combine(usb, "Projects", project.Id.ToString(), "Project.xml");
                Assert.True(File.Exists(copied));
                Assert.Contains(project.Name, File.ReadAllText(copied));
            }
            finally
            {
                store.DetachLocation(StorageLocation.ExternalUsb);
            }
            BackToMainMenu();
        }

        [Fact]
        public void BrightnessSetInTheSettingsLeavesTheirUnconfirmedChangesOffTheScanner()
        {
            var scanControl = context.Environment.ScanControl;
            ((MainMenuSimpleModeVM)MainMenu).OnConfig();
            Top<ConfigMenuBaseVM>().OnChangeSettings();
            var settings = Top<SettingsVM>();
            int brightness = settings.Illumination;
            bool invert = settings.InvertWindowWhenUpsideDown;
            settings.InvertWindowWhenUpsideDown = !invert;
            settings.Illumination = brightness == 40 ? 50 : 40;
            Assert.Equal(settings.Illumination, scanControl.GetConfiguration().DisplayBrightnessInPercent);
            Assert.Equal(invert, scanControl.GetConfiguration().InvertWindowWhenUpsideDown ?? true);
            settings.Illumination = brightness;
            BackToMainMenu();
        }

        [Fact]
        public void PinSetInTheSettingsLocksTheIdleScannerAndIsTypedToUnlockIt()
        {
            const string Pin = "246813";
            try
            {
                ((MainMenuSimpleModeVM)MainMenu).OnConfig();
                Top<ConfigMenuBaseVM>().OnChangeSettings();
                Top<SettingsVM>().OnSetPinCode();
                var setting = Top<PinCodeSettingViewModel>();
                setting.IsPinCodeActivated = true;
                setting.PinCode = Pin;
                setting.PinCodeTimeout = 1; // minutes, the shortest
                Assert.True(setting.OnCanCont());
                setting.OnCont();
                // the user's next tap, as the frame reports it once the PIN has a timeout: the scanner counts from there
                context.Environment.PinCodeController.ActivityDetected = true;
                BackToMainMenu();

                // the idle scanner locks after a minute and the PIN screen is pushed over the main menu (the frame
                // calls UpdateView every 100 ms meanwhile)
                Until(() => { mainWindow.UpdateView(); return panels.CurrentPanel is PinCodeViewModel; }, 90);
                var pin = (PinCodeViewModel)panels.CurrentPanel;
                Assert.True(context.Environment.ScanControl.IsPinLocked());
                pin.PinCode = Pin;
                pin.OnCont();
                Assert.IsAssignableFrom<MainMenuBaseVM>(panels.Panels.Single());
                Assert.False(context.Environment.ScanControl.IsPinLocked());

                // taken off again: the settings ask for the PIN first
                ((MainMenuSimpleModeVM)MainMenu).OnConfig();
                Top<ConfigMenuBaseVM>().OnChangeSettings();
                Top<SettingsVM>().OnSetPinCode();
                pin = Top<PinCodeViewModel>();
                pin.PinCode = Pin;
                pin.OnCont();
                setting = Top<PinCodeSettingViewModel>();
                setting.IsPinCodeActivated = false;
                setting.OnCont();
                Until(() => !context.Environment.ScanControl.GetConfiguration().PinCodeConfiguration.Active);
                BackToMainMenu();
            }
            finally
            {
                if (context.Environment.ScanControl.GetConfiguration().PinCodeConfiguration.Active)
                {
                    context.Environment.PinCodeController.ResetPinCode();
                    Until(() => !context.Environment.ScanControl.GetConfiguration().PinCodeConfiguration.Active);
                    context.Environment.ScanControl.ResetTimeout();
                }
            }
        }
    }
}
