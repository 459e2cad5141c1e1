using Alrinor.Scanning.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;
    /* The Traverse VM is used to edit details about a traverse and save changes to the
       ScanStore.
       
       METHODS:
       - OnCanSave(): check to see if the traverse can be saved based on the state of the UI
       - OnSave(): callback to save the changes made in the view
       - UpdateView(): override view model command to check the selected name state against
         the names that already exist in the scan store
     */
    public class EditTraverseVM : ViewModelBase
    {
        private Traverse traverse;
        private readonly Guid projectId;
        private readonly IEnumerable<Traverse> traversesInProject;
        private string name;
        private string description;
        private string creator;
        private DateTime date;
        private bool traverseSaved;

        /* Create traverse instance members or grab existing traverse properties to populate members.
           Refresh traverses from project for name validation.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditTraverseVM(IViewContext context, Traverse traverse, Guid projectId, IEnumerable<Traverse> traversesInProject = null): base(context)
        {
            if (traverse == null)
            {
                Title = StringTable.Translate("New Traverse@TitleBar");
            }
            else
            {
                Title = StringTable.Translate("Edit Traverse@TitleBar");
            }

            this.traverse = traverse;
            this.projectId = projectId;
            this.traversesInProject = traversesInProject;
            Project project = ScanStore.GetProject(projectId);
            if(traversesInProject == null)
            {
                this.traversesInProject = project.Traverses;
            }

            if (traverse == null)
            {
                String prefix = Configuration.TraverseIdPrefix;
                Name = project.CreateUniqueTraverseName(prefix);
                Description = "";
                Creator = "";
                Date = DateTime.Now;
            }
            else
            {
                Name = traverse.Name;
                Description = traverse.Description;
                Creator = traverse.Creator;
                Date = traverse.Date;
            }
        }
        
        /* Whether the traverse has been saved.
         */
        public bool TraverseSaved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => traverseSaved;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => traverseSaved = value;
        }

        /* Get or set the current traverse being edited; null until a new traverse is saved.
         */
        public Traverse Traverse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => traverse;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => traverse = value;
        }

        /* Get or set the name for the traverse; fires event to notify views when name is changed
         */
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (name == value) return;

                name = value;
                OnPropertyChanged("Name");
            }
        }

        /* Get or set traverse description; fires event to notify views when description is changed
         */
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (description == value) return;

                description = value;
                OnPropertyChanged("Description");
            }
        }

        /* Get or set creator of traverse; fires event to notify views when creator is changed
         */
        public string Creator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return creator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (creator == value) return;

                creator = value;
                OnPropertyChanged("Creator");
            }
        }

        /* Get or set the date of the traverse; fires event to notify views when date is changed.
         */
        public DateTime Date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return date;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (date == value) return;

                date = value;
                OnPropertyChanged("Date");
            }

        }

        /* Evaluate if traverse can be editted and saved based on name convention being met and uniqueness.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSave()
        {
            return IsValidName(Name) && IsNameUnique();
        }

        /* Either create a new traverse or update the traverse if any of it's properties have
           been changed.
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSave()
        {
            if (!OnCanSave()) return;

            if (Traverse == null)
            {
                Traverse = new Traverse(projectId, Name, Description, Creator);
                ScanStore.Update(Traverse);
            }
            else if (Name != Traverse.Name || Description != Traverse.Description || Creator != Traverse.Creator)
            {
                Traverse.Name = Name;
                Traverse.Description = Description;
                Traverse.Creator = Creator;
                ScanStore.Update(Traverse);
            }

            TraverseSaved = true;
            CurrentProject = ScanStore.GetProject(Traverse.ProjectId);
            PanelStack.Pop();
        }

        /* Explain to the user why the traverse was not able to be saved through the status bar.
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateView()
        {
            if (String.IsNullOrEmpty(Name))
            {
                StatusText = StringTable.Translate("Please enter a traverse ID!@StatusBar");
            }
            else if (!IsValidName(Name))
            {
                StatusText = StringTable.Translate("Invalid traverse ID!@StatusBar");
            }
            else if (!IsNameUnique())
            {
                StatusText = StringTable.Translate("This traverse ID is already in use!@StatusBar");
            }
            else
            {
                StatusText = null;
            }
            base.UpdateView();
        }

        /* Check that the traverse name is not used by another traverse.
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsNameUnique()
        {
            Traverse existing = traversesInProject.FirstOrDefault(e => string.Compare(e.Name, Name, false) == 0);
            if (existing == null)
            {
                return true;
            }
            if (Traverse != null && existing.Id == Traverse.Id)
            {
                return true;
            }
            return false;
        }
    }
}
