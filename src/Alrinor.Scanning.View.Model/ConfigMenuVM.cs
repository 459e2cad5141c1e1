/*
 * Configuration menu whose commands each push a new panel onto the shared panel stack: date and
 * time, units, culture, settings and wake-up. The date-time and wake-up entries carry availability
 * checks that depend on the environment. ConfigMenuVM only forwards its context to
 * ConfigMenuBaseVM and adds no behaviour.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;

    public class ConfigMenuBaseVM : PluginMenuViewModel
    {
        #region Methods: Public


        /// <summary>
        /// Passes the fixed name "Config" to the plugin menu base.
        /// </summary>
        public ConfigMenuBaseVM(IViewContext context)
            : base(context, "Config")
        {
        }

        #endregion


        #region Date & Time

        /// <summary>
        /// Date and time can be changed only when running on the scanner, because the pushed
        /// DateTimeVM sets the machine's local clock.
        /// </summary>
        public bool OnCanChangeDateTime()
        {
            return Environment.RunsOnScanner;
        }

        public void OnChangeDateTime()
        {
            PanelStack.Push(new DateTimeVM(Context), null);
        }

        #endregion


        #region Units

        public void OnChangeUnits()
        {
            PanelStack.Push(new UnitVM(Context), null);
        }

        #endregion

        #region Culture

        public void OnChangeCulture()
        {
            PanelStack.Push(new CultureVM(Context), null);
        }

        #endregion

        #region Settings
        public void OnChangeSettings()
        {
            PanelStack.Push(new SettingsVM(Context), null);
        }
        #endregion

        #region Disable Monitoring
        /// <summary>
        /// Wake-up settings are offered only when the environment reports monitoring support.
        /// </summary>
        public bool OnCanChangeWakeUp()
        {
            return Environment.CanMonitoring;
        }

        public void OnChangeWakeUp()
        {
            PanelStack.Push(new WakeUpVM(Context, true), null);
        }
        #endregion

    }
    public class ConfigMenuVM : ConfigMenuBaseVM
    {
        #region Methods: Public
        public ConfigMenuVM(IViewContext context) : base(context)
        {
        }
        #endregion
    }
}
