/*
 * Edits the machine's local date and time. The Date and Time properties start at the moment of
 * construction and flag any edit. OnChangeDateTime closes the panel when nothing changed;
 * otherwise it asks for confirmation. On yes, ApplyDateTime builds a SYSTEMTIME from both parts
 * and passes it to SetLocalTime, then restarts scan control and goes back to the main menu. On no,
 * the panel is popped unchanged.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Runtime.InteropServices;

    public class DateTimeVM : ViewModelBase
    {
        #region Data members


        /// <summary>
        /// Set by either setter on a real change and never cleared; it decides whether confirmation
        /// and applying are needed at all.
        /// </summary>
        private bool isDateTimeChanged;
        private DateTime date = DateTime.Today;
        /// <summary>
        /// The two parts are captured separately, so Date holds today at midnight and Time holds
        /// only the time of day.
        /// </summary>
        private TimeSpan time = DateTime.Now.TimeOfDay;
        #endregion

        #region Methods: public

        public DateTimeVM(IViewContext context)
            : base(context)
        {
            Title = StringTable.Translate("Date & Time@TitleBar");
        }

        #endregion

        #region Properties: Public

        public DateTime Date
        {
            get => date;
            set
            {
                if (date == value)
                {
                    return;
                }
                date = value;
                isDateTimeChanged = true;
                OnPropertyChanged(() => Date);
            }
        }

        public TimeSpan Time
        {
            get => time;
            set
            {
                if (time == value)
                {
                    return;
                }
                time = value;
                isDateTimeChanged = true;
                OnPropertyChanged(() => Time);
            }
        }

        #endregion


        #region Delegates:OnChangeDateTime

        /// <summary> Called when [change date time]. </summary>
        public void OnChangeDateTime()
        {
            if (isDateTimeChanged)
            {
                MessageBoxYesNo
                    (
                       "Confirmation",
                       "Changing the system time will automatically reboot the scanner, do you want to continue?",
                       ApplyDateTime,
                        () => //no
                        {
                            PanelStack.Pop();
                        }
                    );
            }
            else
            {
                PanelStack.Pop();
            }
        }

        private void ApplyDateTime()
        {
            // wDayOfWeek is never assigned and stays zero.
            var st = new SYSTEMTIME();

            var date = Date;
            // Each component fits in a short, since years stay below 10000 and the time parts stay
            // below 60.
            st.wYear = (short)date.Year;
            st.wMonth = (short)Date.Month;

            st.wDay = (short)Date.Day;

            var dtTime = Time;
            st.wHour = (short)dtTime.Hours;
            dtTime = Time;
            st.wMinute = (short)dtTime.Minutes;
            // Only whole seconds are kept, e.g. a Time of 10:15:30.750 is applied as 10:15:30.000.
            st.wSecond = (short)Time.Seconds;
            st.wMilliseconds = 0;

            // On failure an error is shown, no restart happens and the panel stays open.
            if (!SetLocalTime(ref st))
            {
                MessageBoxOk("Error", "The system time could not be changed.", MessageBoxImage.Error);
                return;
            }
            Environment.ScanControl.Restart();
            BackToMainMenu();
        }

        public bool OnCanChangeDateTime()
        {
            try
            {
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion


        #region Private definitions

        /// <summary>
        /// Field order and 16-bit sizes follow the Win32 SYSTEMTIME layout that SetLocalTime reads
        /// by reference.
        /// </summary>
        public struct SYSTEMTIME
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }

        #endregion

        /// <summary>
        /// With SetLastError, the Win32 error code can be read through Marshal.GetLastWin32Error
        /// after a false return.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetLocalTime([In] ref SYSTEMTIME st);
    }
}
