/*
 * View model for choosing how new project names are built: no template, a date-time stamp, or a
 * custom template. It copies the type and template from Configuration on construction and lets the
 * user edit them. It writes them back and saves only when OnCont finds them acceptable. The
 * displayed template depends on the type, while the custom text is kept in its own field, so
 * switching types does not lose it.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Alrinor.Scanning.View.Model
{
    public class ProjectNameConfigVM : ViewModelBase
    {
        ProjectNameTemplateType mTemplateType;

        string mProjectNameTemplate;

        #region Constructors

        public ProjectNameConfigVM(IViewContext context)
            : base(context)
        {
            // Assigning through the properties raises change notifications during construction.
            TemplateType = Configuration.ProjectNameTemplateType;
            ProjectNameTemplate = Configuration.ProjectNameTemplate;
        }

        #endregion

        #region public interface

        public ProjectNameTemplateType TemplateType
        {
            get
            {
                return mTemplateType;
            }
            // CanEditNameTemplate and the displayed ProjectNameTemplate both derive from the type,
            // so all three notifications are raised on a change.
            set
            {
                if(mTemplateType == value)
                    return;

                mTemplateType = value;
                OnPropertyChanged("TemplateType");
                OnPropertyChanged("CanEditNameTemplate");
                OnPropertyChanged("ProjectNameTemplate");
            }
        }

        public string ProjectNameTemplate
        {
            // None shows a placeholder and DateTime shows the current time as a sample, so only
            // Custom returns the stored text.
            get
            {
                switch(TemplateType)
                {
                    case ProjectNameTemplateType.None:
                        return "----";
                    case ProjectNameTemplateType.DateTime:
                        return DateTime.Now.ToString(DateTimeProjectNameFormat);
                    case ProjectNameTemplateType.Custom:
                        return mProjectNameTemplate;
                    default:
                        throw new InvalidEnumArgumentException("ProjectNameTemplateType");
                }
            }
            // Always writes the custom field, whatever the current type.
            set
            {
                if(mProjectNameTemplate == value)
                    return;

                mProjectNameTemplate = value;
                OnPropertyChanged("ProjectNameTemplate");
            }
        }
        public bool CanEditNameTemplate
        {
            get
            {
                return (TemplateType == ProjectNameTemplateType.Custom);
            }
        }

        /// <summary>
        /// Non-custom types are always accepted; Custom needs a non-empty template that passes
        /// IsValidPrefix.
        /// </summary>
        public bool OnCanCont()
        {
            if(TemplateType != ProjectNameTemplateType.Custom)
                return true;

            return !string.IsNullOrEmpty(ProjectNameTemplate) && IsValidPrefix(ProjectNameTemplate);
        }

        /// <summary>
        /// Stores the raw custom field even for non-custom types, so the last custom text survives.
        /// Then it saves the configuration and closes the panel.
        /// </summary>
        public void OnCont()
        {
            if(!OnCanCont())
                return;

            Configuration.ProjectNameTemplateType = TemplateType;
            Configuration.ProjectNameTemplate = mProjectNameTemplate;
            Context.SaveConfiguration();
            PanelStack.Pop();
        }


        /// <summary>
        /// Only the Custom type is validated; other types clear the status text.
        /// </summary>
        public override void UpdateView()
        {
            switch(TemplateType)
            {
                case ProjectNameTemplateType.Custom:
                    ValidateCustomNameTemplate();
                    break;
                default:
                    StatusText = null;
                    break;
            }
        }

        /// <summary>
        /// Shows the first problem found, checking for an empty template before invalid characters,
        /// and clears the status when there is none.
        /// </summary>
        void ValidateCustomNameTemplate()
        {
            if(string.IsNullOrEmpty(ProjectNameTemplate))
            {
                StatusText = StringTable.Translate("Please enter a Project Name Template!@StatusBar");
                return;
            }

            if(!IsValidPrefix(ProjectNameTemplate))
            {
                StatusText = StringTable.Translate("Invalid characters in Station Id prefix!@StatusBar");
                return;
            }

            StatusText = null;
        }

        #endregion
    }
}
