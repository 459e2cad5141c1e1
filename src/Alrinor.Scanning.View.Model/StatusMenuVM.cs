/*
 * Status menu view model whose show actions each push a new panel view model, built from the
 * shared view context, onto the panel stack. The WiFi and synch entries also have OnCan checks
 * that read the environment's feature flags.
 */
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    public class StatusMenuVM : MainMenuBaseVM
    {
        public StatusMenuVM(IViewContext context) : base(context)
        { }

        public void ShowBatteryInfo()
        {
            this.PanelStack.Push(new BatteryMemoryViewModel(this.Context), null);
        }
        public void ShowSystemInfo()
        {
            this.PanelStack.Push(new SystemInfoViewModel(this.Context), null);
        }

        public void ShowLevel()
        {
            this.PanelStack.Push(new LevelLaserPlummetViewModel(this.Context), null);
        }
        /// <summary>
        /// True only when the environment reports wireless connections. The synch check below reads
        /// a feature table instead.
        /// </summary>
        public bool OnCanShowWiFiInfo()
        {
            return Environment.Features.HasWirelessConnections;
        }
        public void ShowWiFiInfo()
        {
            PanelStack.Push(new WifiConfigurationViewModel(this.Context), null);
        }
        public bool OnCanShowSynchStatus()
        {
            return Environment.FeatureTable.HasSynchInfo;
        }
        public void ShowSynchStatus()
        {
            this.PanelStack.Push(new SynchStatusViewModel(this.Context), null);
        }
    }
}
