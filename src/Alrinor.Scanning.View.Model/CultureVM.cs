/*
 * Lets the user pick, delete or apply a UI language from the cultures installed in the string
 * table. The selection starts as the configured culture. Deleting needs a non-null selection and a
 * confirmation. Applying writes the choice to the configuration and string table, then rebuilds
 * the panel stack from a new main menu.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// ViewModel for choosing the culture
    /// </summary>
    public class CultureVM : ViewModelBase
    {
        private string _currentCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureVM" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public CultureVM(IViewContext context) : base(context)
        {
            CurrentCulture = Configuration.CurrentCulture;
        }

        /// <summary>
        /// Gets the installed cultures.
        /// </summary>
        public IEnumerable<string> InstalledCultures { get { return StringTable.Cultures; } }

        public string CurrentCulture
        {
            get { return _currentCulture; }
            set
            {
                if (_currentCulture == value)
                    return;

                _currentCulture = value;
                OnPropertyChanged(() => CurrentCulture);
            }
        }

        public void OnDeleteCulture()
        {
            if (OnCanDeleteCulture() == false)
                return;

            // The comparison is exact and case-sensitive, so only the literal name "English" is
            // protected.
            if (CurrentCulture == "English")
            {
                MessageBoxOk("Information", "The standard language English cannot be deleted!", MessageBoxImage.Information);
                return;
            }
            MessageBoxYesNo("Confirmation", StringTable.Translate("Do you really want to delete the language {0}?"), () =>
                {
                    // This runs only after the user confirms. The selection then moves to the
                    // first remaining culture, or to null when none remain, after which
                    // OnCanDeleteCulture returns false.
                    StringTable.RemoveCulture(CurrentCulture, true);
                    OnPropertyChanged(() => InstalledCultures);
                    CurrentCulture = InstalledCultures.FirstOrDefault();
                }, null, CurrentCulture);
        }

        public bool OnCanDeleteCulture()
        {
            if (CurrentCulture == null)
                return false;
            return true;
        }

        /// <summary>
        /// Changes the culture.
        /// </summary>
        public void OnChangeCulture()
        {
            // The configuration is updated before it is saved so the stored settings carry the new
            // culture. The stack is then cleared and a fresh main menu pushed, so panels are built
            // again with the new strings.
            Configuration.CurrentCulture = CurrentCulture;
            Context.SaveConfiguration();
            StringTable.CurrentCulture = CurrentCulture;
            PanelStack.Clear();
            PanelStack.Push(MainMenuBaseVM.Create(Context));
        }
    }
}
