/*
 * Edits a stored project or prepares a new one, with name, description and creator held as
 * notifying properties. A Guid.Empty id starts a new project with a generated name; any other id
 * loads that project from the scan store. OnSave proceeds only when the name is valid and not used
 * by another listed project. It creates the Project object on the first save of a new project,
 * writes it to the store and closes the panel. UpdateView turns the same checks into a status
 * message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Creates a project (project id Guid.Empty) or edits the name, description and creator of one, and saves it to the scan store.
    /// </summary>
    public class EditProjectVM : ViewModelBase
    {
        private readonly IEnumerable<ProjectInfo> projects;
        private Project project;
        private string name;
        private string description;
        private string creator;

        public EditProjectVM(IViewContext context, Guid projectId, IEnumerable<ProjectInfo> projects)
            : base(context)
        {
            // A null project list is treated as empty, so the uniqueness check and name generation
            // never enumerate null.
            this.projects = projects ?? Enumerable.Empty<ProjectInfo>();
            if (projectId == Guid.Empty)
            {
                Title = StringTable.Translate("New Project@TitleBar");
                Name = CreateProjectName();
                Description = "";
                Creator = "";
            }
            else
            {
                Title = StringTable.Translate("Edit Project@TitleBar");
                // project stays null on the new-project path; OnSave, ProjectId and IsNameUnique
                // use that to tell the two cases apart.
                project = ScanStore.GetProject(projectId);
                Name = project.Name;
                Description = project.Description;
                Creator = project.Creator;
            }
        }

        /// <summary>
        /// Gets whether the project was saved.
        /// </summary>
        public bool ProjectSaved { get; private set; }

        /// <summary>
        /// Gets the id of the edited or created project; Guid.Empty until a new project is saved.
        /// </summary>
        public Guid ProjectId
        {
            get { return project == null ? Guid.Empty : project.Id; }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description == value) return;
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Creator
        {
            get { return creator; }
            set
            {
                if (creator == value) return;
                creator = value;
                OnPropertyChanged("Creator");
            }
        }

        public bool OnCanSave()
        {
            // Uniqueness is checked against the project list passed in at construction; the store
            // is not read again.
            return IsValidName(Name) && IsNameUnique();
        }

        public void OnSave()
        {
            if (!OnCanSave()) return;

            if (project == null)
            {
                project = new Project();
                ScannerType scannerType;
                // The TryParse result is not checked: when the instrument type string names no
                // ScannerType member, scannerType is left at its default value.
                Enum.TryParse(Environment.SystemInfo.InstrumentType, false, out scannerType);
                project.ScannerType = scannerType;
                // Scanner type and date are set only for a new project; an edited project keeps
                // the values it was loaded with.
                project.Date = DateTime.Today;
            }

            project.Name = Name;
            project.Description = Description;
            project.Creator = Creator;
            ScanStore.Update(project);

            ProjectSaved = true;
            // ProjectSaved is set before the pop, so code that runs when the panel closes already
            // sees it.
            PanelStack.Pop();
        }

        public override void UpdateView()
        {
            if (String.IsNullOrEmpty(Name))
                StatusText = StringTable.Translate("Please enter a project name!@StatusBar");
            else if (!IsValidName(Name))
                StatusText = StringTable.Translate("Invalid project name!@StatusBar");
            else if (!IsNameUnique())
                StatusText = StringTable.Translate("This project name is already in use!@StatusBar");
            else
                StatusText = null;
            base.UpdateView();
        }

        private bool IsNameUnique()
        {
            // Names are compared case-sensitively with the current culture. When editing, the
            // project's own entry is excluded by id, so keeping the old name passes. Renaming to
            // 'Site' fails if another project is called 'Site' but not if one is called 'site'.
            return !projects.Any(e => string.Compare(e.Name, Name, false) == 0 && (project == null || e.Id != project.Id));
        }

        private string CreateProjectName()
        {
            // None gives an empty name, DateTime formats the current time, and Custom makes a
            // unique name from the configured template, avoiding the listed projects' names; any
            // other template type throws.
            switch (Configuration.ProjectNameTemplateType)
            {
                case ProjectNameTemplateType.None:
                    return "";
                case ProjectNameTemplateType.DateTime:
                    return DateTime.Now.ToString(DateTimeProjectNameFormat);
                case ProjectNameTemplateType.Custom:
                    return Naming.GenerateUniqueName(Configuration.ProjectNameTemplate, projects.Select(e => e.Name));
                default:
                    throw new InvalidEnumArgumentException("ProjectNameTemplateType");
            }
        }
    }
}
