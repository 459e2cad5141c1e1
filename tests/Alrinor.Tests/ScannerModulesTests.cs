/*
 * Tests of two scanner modules run against simulated hardware. The thread-safe license manager
 * must refuse an invalid key without raising LicenceChange or enabling any feature, and the power
 * management must act only on the first shutdown request and then ignore a restart.
 */
using System;
using Alrinor.Scanning;
using Alrinor.Scanning.P20;
using Alrinor.Scanning.P20.LicenseManagement;
using Alrinor.Scanning.P20.Simulation;
using Xunit;

namespace Alrinor.Tests
{
    public class ScannerModulesTests
    {
        [Fact]
        public void PlaceholderLicenseKeyIsRefusedAndUnlocksNothing()
        {
            var licenseManager = new LicenseManagementThreadSafe(new LicenseManagement(new BaseBoardSimulator(), new P20ProcManSimulator()));
            bool changed = false;
            // The handler only records that the event fired; the flag must stay false through both
            // refused calls.
            licenseManager.LicenceChange += (sender, args) => changed = true;

            Assert.False(licenseManager.ValidateLicenseKey("LICENSE-KEY-PLACEHOLDER"));
            Assert.Throws<ArgumentException>(() => licenseManager.SetLicenseKey("LICENSE-KEY-PLACEHOLDER"));

            Assert.False(changed);
            Assert.Empty(licenseManager.GetLicenceKeys());
            // Every feature flag checked here must be off, so the refused key unlocks nothing.
            Assert.False(licenseManager.IsCompensationSupported || licenseManager.IsApiEnabledSupported || licenseManager.IsExtCameraSupported
                || licenseManager.IsMaxRangeSupported || licenseManager.IsFullSpeedSupported || licenseManager.IsCheckAndAdjustSupported
                || licenseManager.ResectionSetupMethodSupported || licenseManager.SetAzimuthSetMethodSupported);
        }

        [Fact]
        public void ShutDownIsRequestedOnceAndBlocksALaterRestart()
        {
            var powerManagement = new P20PowerManagement(new BaseBoardSimulator());
            int requested = 0, shutDown = 0, restart = 0;
            powerManagement.ShutdownRequested += (sender, args) => requested++;
            powerManagement.ShutDownInitiated += () => shutDown++;
            powerManagement.RestartInitiated += () => restart++;

            // The second ShutDown must raise neither event again, and a Restart after a shutdown
            // must neither raise RestartInitiated nor leave a restart pending.
            powerManagement.ShutDown();
            powerManagement.ShutDown();
            powerManagement.Restart();
            // Disposing before the asserts checks that the pending shutdown flag is still set
            // afterwards.
            powerManagement.Dispose();

            Assert.Equal(1, requested);
            Assert.Equal(1, shutDown);
            Assert.Equal(0, restart);
            Assert.True(powerManagement.ShutDownRequestPending);
            Assert.False(powerManagement.RestartRequestPending);
        }
    }
}
