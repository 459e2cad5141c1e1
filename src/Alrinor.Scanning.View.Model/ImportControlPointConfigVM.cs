/*
 * Backs the dialog that edits the import column layout, keeping its own copy of the delimiter and
 * the four positions so edits stay local until confirmed. The constructor loads the saved settings
 * from the user configuration folder, and every property change also raises a change for Example,
 * which rebuilds a sample line from the current values. OnConfigure writes the values to the file
 * through a fresh ImportControlPointConfig and closes the panel, but only when the positions pass
 * IsValid. OnSetDefault puts the constructor defaults back into the dialog without touching the
 * file.
 */
using System;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// View model class for ImportControlPointConfig.
    /// </summary>
    public class ImportControlPointConfigVM : ViewModelBase
    {
        private DelimiterType _delimiter;
        private int _pointIdPos;
        private int _northingPos;
        private int _eastingPos;
        private int _heightPos;

        /// <summary>
        /// Gets valid position of optional number in the import file lines.
        /// </summary>
        public int[] ValidPositions
        {
            get
            {
                return ImportControlPointConfig.ValidPositions;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ImportControlPointConfigVM class.
        /// </summary>
        /// <param name="context">Current view context.</param>
        public ImportControlPointConfigVM(IViewContext context)
            : base(context)
        {
            ImportControlPointConfig importControlPointConfig = new ImportControlPointConfig(Environment.UserConfigFolder);
            // Load keeps the defaults when the file is missing or unreadable, so in that case the
            // dialog opens with them.
            importControlPointConfig.Load();

            // Assigning through the setters instead of the fields raises change notifications for
            // each value and for Example.
            this.PointIdPos = importControlPointConfig.PointIdPos;
            this.NorthingPos = importControlPointConfig.NorthingPos;
            this.EastingPos = importControlPointConfig.EastingPos;
            this.HeightPos = importControlPointConfig.HeightPos;
            this.Delimiter = importControlPointConfig.Delimiter;
        }

        #region Data-bind properties

        /// <summary>
        /// Gets or sets the delimiter for the import file lines.
        /// </summary>
        public DelimiterType Delimiter
        {
            get
            {
                return this._delimiter;
            }

            set
            {
                // Notifies only on a real change; Example is raised as well because the sample
                // line is built with the delimiter.
                if (this._delimiter != value)
                {
                    this._delimiter = value;
                    this.OnPropertyChanged("Delimiter");
                    this.OnPropertyChanged("Example");
                }
            }
        }

        /// <summary>
        /// Gets or sets the pointId position in the import file lines
        /// </summary>
        public int PointIdPos
        {
            get
            {
                return this._pointIdPos;
            }

            set
            {
                // Each position setter follows this same pattern, so a binding to Example
                // refreshes whenever any column moves.
                if (this._pointIdPos != value)
                {
                    this._pointIdPos = value;
                    this.OnPropertyChanged("PointIdPos");
                    this.OnPropertyChanged("Example");
                }
            }
        }

        /// <summary>
        /// Gets or sets the north position in the import file lines
        /// </summary>
        public int NorthingPos
        {
            get
            {
                return this._northingPos;
            }

            set
            {
                if (this._northingPos != value)
                {
                    this._northingPos = value;
                    this.OnPropertyChanged("NorthingPos");
                    this.OnPropertyChanged("Example");
                }
            }
        }

        /// <summary>
        /// Gets or sets the east position in the import file lines
        /// </summary>
        public int EastingPos
        {
            get
            {
                return this._eastingPos;
            }

            set
            {
                if (this._eastingPos != value)
                {
                    this._eastingPos = value;
                    this.OnPropertyChanged("EastingPos");
                    this.OnPropertyChanged("Example");
                }
            }
        }

        /// <summary>
        /// Gets or sets the point height position in the import file lines
        /// </summary>
        public int HeightPos
        {
            get
            {
                return this._heightPos;
            }

            set
            {
                if (this._heightPos != value)
                {
                    this._heightPos = value;
                    this.OnPropertyChanged("HeightPos");
                    this.OnPropertyChanged("Example");
                }
            }
        }

        /// <summary>
        /// Gets the string example of the import file lines.
        /// </summary>
        public string Example
        {
            get
            {
                // A clash would put two letters into one column, such as "PN", so an invalid
                // layout shows an empty sample instead.
                if (!this.OnCanConfigure())
                {
                    return "";
                }

                string example = "";
                // Walks columns 1 to 10, writing the letter of any field placed in that column
                // followed by a space as the separator; an empty column adds only the space. With
                // the defaults (P 1, E 2, N 3, H 4) this builds "P E N H" followed by six trailing
                // spaces.
                foreach (int pos in ValidPositions)
                {
                    if (pos == this.PointIdPos)
                    {
                        example += 'P';
                    }

                    if (pos == this.NorthingPos)
                    {
                        example += 'N';
                    }

                    if (pos == this.EastingPos)
                    {
                        example += 'E';
                    }

                    if (pos == this.HeightPos)
                    {
                        example += 'H';
                    }

                    example += " ";
                }

                // Trimming removes the separators after the last used column, while leading and
                // inner gaps stay: point id 1, easting 2, height 5 and northing 0 give "P E   H",
                // which becomes "P,E,,,H" with a comma delimiter.
                example = example.TrimEnd(new char[] { ' ' });
                example = example.Replace(' ', ImportControlPointConfig.GetDelimiterCharacter(this.Delimiter));
                // With a tab delimiter the separators are shown as spaces.
                example = example.Replace('\t',' ');
                return example;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Command for configuring the point pos config for importing control point.
        /// </summary>
        public void OnConfigure()
        {
            // An invalid layout is neither saved nor closes the panel.
            if (!this.OnCanConfigure())
            {
                return;
            }

            // A fresh instance is enough because all five stored values are set here before Save
            // overwrites the file.
            ImportControlPointConfig importControlPointConfig = new ImportControlPointConfig(Environment.UserConfigFolder);
            importControlPointConfig.PointIdPos = this.PointIdPos;
            importControlPointConfig.NorthingPos = this.NorthingPos;
            importControlPointConfig.EastingPos = this.EastingPos;
            importControlPointConfig.HeightPos = this.HeightPos;
            importControlPointConfig.Delimiter = this.Delimiter;
            importControlPointConfig.Save();

            // The panel closes even when Save fails, because Save only traces its errors.
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Determines whether the configure command can be executed.
        /// </summary>
        /// <returns>A bool value, whether the configure command can be executed.</returns>
        public bool OnCanConfigure()
        {
            return ImportControlPointConfig.IsValid(this.PointIdPos, this.NorthingPos, this.EastingPos, this.HeightPos);
        }

        /// <summary>
        /// Command for restoring the default point pos config to the dialog.
        /// </summary>
        public void OnSetDefault()
        {
            if (!this.OnCanSetDefault())
            {
                return;
            }

            // Load is not called, so this instance holds the constructor defaults and not the
            // saved values; nothing is written to the file until OnConfigure runs.
            ImportControlPointConfig importControlPointConfig = new ImportControlPointConfig(Environment.UserConfigFolder);

            // Going through the setters refreshes the bound controls and Example.
            this.Delimiter = importControlPointConfig.Delimiter;
            this.PointIdPos = importControlPointConfig.PointIdPos;
            this.NorthingPos = importControlPointConfig.NorthingPos;
            this.EastingPos = importControlPointConfig.EastingPos;
            this.HeightPos = importControlPointConfig.HeightPos;
        }

        /// <summary>
        /// Determines whether the set default command can be executed.
        /// </summary>
        /// <returns>A bool value, whether the set default command can be executed.</returns>
        public bool OnCanSetDefault()
        {
            // Restoring the defaults is allowed at any time.
            return true;
        }
        #endregion
    }
}
