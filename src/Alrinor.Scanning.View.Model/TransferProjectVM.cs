/*
 * View model for copying scanning projects between internal memory and an external USB drive,
 * either the selected project or every project from one side, and for copying log files to USB.
 * Each project command takes a direction string, "ToUsb" or "ToSSD", and has a matching can-method
 * that gates it. A transfer fills _projectsToCopy, and CheckLocation checks that the USB drive is
 * present, the destination is writable and the whole queue fits. Name clashes at the destination
 * are then settled through dialogs. TransferOneProject drains the queue one project per wait
 * panel, each panel's callback starting the next, and the last one restores drive removal and
 * reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Holds the sorted project list, the selection the single-project commands act on, and the
    /// queue that TransferOneProject consumes across chained wait panels.
    /// </summary>
    public class TransferProjectVM : ViewModelBase
    {
        #region Members

        /// <summary>
        /// Queue of the projects to copy.
        /// </summary>
        private Queue<ProjectInfo> _projectsToCopy = new Queue<ProjectInfo>();

        /// <summary>
        /// Backing field; its setter compares by Id, so a different instance of the same project is
        /// not stored.
        /// </summary>
        private ProjectInfo _selectedProject;
        /// <summary>
        /// Replaced wholesale by RetrieveProjectList rather than edited in place, which is why
        /// change notification is raised there by hand.
        /// </summary>
        private ObservableCollection<ProjectInfo> _projectList;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransferProjectVM"/> class.
        /// </summary>
        /// <param name="context">The view context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransferProjectVM(IViewContext context)
            : base(context)
        {
            // The list must be loaded before selecting, because the current project is looked up
            // in it; if no listed project has that Id, SelectedProject stays null and both
            // single-project commands are disabled.
            RetrieveProjectList();

            // select current project as default
            this.SelectedProject = this.ProjectList.FirstOrDefault(e => e.Id == this.CurrentProject.Id);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferProjectVM"/> class.
        /// </summary>
        /// <param name="context">The view context.</param>
        /// <param name="selectedProject">The selected project.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransferProjectVM(IViewContext context, ProjectInfo selectedProject)
            : base(context)
        {
            // Loaded first so the caller's project can be validated against the fresh list.
            RetrieveProjectList();
            if (!this.ProjectList.Contains(selectedProject))
            {
                // A project that is not an element of the reloaded list, by ProjectInfo equality,
                // is discarded, so the fallback below picks the first project by name, or null for
                // an empty list.
                selectedProject = null;
            }
            this.SelectedProject = selectedProject ?? this.ProjectList.FirstOrDefault();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the selected project.
        /// </summary>
        public ProjectInfo SelectedProject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._selectedProject; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A change is detected by Id, not by reference: assigning another instance with
                // the same Id keeps the old instance and raises nothing, while null on either side
                // always counts as a change and notifies.
                if (this._selectedProject == null || value == null || this._selectedProject.Id != value.Id)
                {
                    this._selectedProject = value;
                    OnPropertyChanged("SelectedProject");
                }
            }
        }

        /// <summary>
        /// Gets the projects list.
        /// </summary>
        public ObservableCollection<ProjectInfo> ProjectList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._projectList; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this._projectList = value;
            }
        }

        /// <summary>
        /// Determines whether this instance can transfer project.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// 	true if this instance can transfer project; otherwise, false.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanTransferProject(string parameter)
        {
            // Direction rule: "ToUsb" needs the selected project to be in internal memory and
            // "ToSSD" needs it on the USB drive; any other parameter gives false.
            if (SelectedProject == null) return false; 
            //USB selected as destination, active disk needs to be SSD
            switch (parameter)
            {
                case "ToUsb":             
                    return SelectedProject.Location == StorageLocation.InternalMemory;
                //SSD selected as destination, active disk needs to be usb
                case "ToSSD":          
                    return SelectedProject.Location == StorageLocation.ExternalUsb;
            }
            return false;
        }

        /// <summary>
        /// Called when [transfer project].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTransferProject(string parameter)
        {
            if (!OnCanTransferProject(parameter)) return;
            // Anything other than "ToUsb" maps to internal memory, but the guard above already
            // rejects every string except the two known ones.
            var destinationLocation=parameter.Equals("ToUsb")?StorageLocation.ExternalUsb:StorageLocation.InternalMemory;
            
            // The queue holds only this project, so CheckLocation sums just its size and
            // TransferOneProject finishes after a single step.
            this._projectsToCopy.Clear();
            this._projectsToCopy.Enqueue(this.SelectedProject);            
            //check if everything is okay (available, space...)
            if (CheckLocation(destinationLocation))
            {
                //check if project already exists in destination path
                if (ScanStore.GetProjects().Any(e=>e.Location ==destinationLocation && e.Name ==this.SelectedProject.Name))
                {
                    // A name clash is handled by direction: copying into internal memory is
                    // refused outright, while copying to USB first asks whether to continue and
                    // then whether to copy all files (copyAll true) or only new ones (false).
                    // Declining the first dialog ends the command, since its second action is
                    // null.
                    switch (destinationLocation)
                    {
                        case StorageLocation.InternalMemory:
                            MessageBoxOk("Warning",
                                     string.Format(
                                         StringTable.Translate(
                                             "Project {0} already exists on the destination drive and cannot be overwritten."),
                                         this.SelectedProject.Name), MessageBoxImage.Warning);
                    break;
                        case StorageLocation.ExternalUsb:
                            MessageBoxYesNo("Confirmation",
                               string.Format(StringTable.Translate("Project {0} already exists on the destination drive.\nDo you want to continue?"),
                               SelectedProject.Name), delegate
                               {
                                   MessageBoxYesNo("Confirmation",
                                   "Do you want to copy all files of project {0}?\n(Press 'No' for copying new files only.)",
                                   delegate { TransferOneProject(StorageLocation.ExternalUsb, true); },
                                   delegate { TransferOneProject(StorageLocation.ExternalUsb, false); },
                                   SelectedProject.Name);
                               },
                               null);
                    break;
                        default:
                    return;
                    }
                }
                else
                {
                    // No project of that name at the destination, so only new files are copied.
                    TransferOneProject(destinationLocation, false);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanTransferAllProjects(string parameter)
        {
            // Bulk transfer is enabled when at least one listed project sits on the source side of
            // the requested direction.
            if (ProjectList == null || !ProjectList.Any()) return false;
            switch (parameter)
            {
                case "ToUsb":            
                    return ProjectList.Any(e => e.Location == StorageLocation.InternalMemory);
                //SSD selected as destination, active disk needs to be usb
                case "ToSSD":      
                    return ProjectList.Any(e => e.Location == StorageLocation.ExternalUsb);
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTransferAllProjects(string parameter)
        {
            if (!OnCanTransferAllProjects(parameter)) return;
            var destinationLocation = parameter.Equals("ToUsb") ? StorageLocation.ExternalUsb : StorageLocation.InternalMemory;
            var sourceLocation = parameter.Equals("ToUsb") ? StorageLocation.InternalMemory : StorageLocation.ExternalUsb;

            // The queue is rebuilt from every listed project at the source location, in the list's
            // name order. CheckLocation therefore checks space for all of them together, including
            // any that KeepExistingProjects later drops.
            this._projectsToCopy = new Queue<ProjectInfo>(ProjectList.Where(e=>e.Location==sourceLocation));
            //check if everything is okay (available, space...)
            if (CheckLocation(destinationLocation))
            {
                //check if project already exists in destination path
                var projects =
                    ScanStore.GetProjects().Where(e => e.Location == destinationLocation && this._projectsToCopy.Any(p => p.Name == e.Name)).Select(e => e.Name).
                        ToArray();
                // The array holds the names of destination projects that match a queued name; with
                // queue A, B, C and B already at the destination it is ["B"].
                var existsOnRemovable=projects.Any();
                if (existsOnRemovable)
                {
                    switch (destinationLocation)
                    {
                        case StorageLocation.InternalMemory:
                            // Into internal memory, clashing projects are removed from the queue.
                            // With A, B, C and B existing, A and C are copied after the warning is
                            // acknowledged; if every name clashes, nothing is copied.
                            KeepExistingProjects(projects);
                            if (this._projectsToCopy.Any())
                            {
                                MessageBoxOk("Warning",
                                         string.Format(
                                                 "Some of the projects already exists on the destination drive and will not be overwritten."
                                                 ), MessageBoxImage.Warning, () => TransferOneProject(destinationLocation, false));
                            }
                            else
                            {
                                MessageBoxOk("Warning",
                                         string.Format(
                                                 "All projects already exists on the destination drive and cannot be overwritten."
                                                 ), MessageBoxImage.Warning);
                            }
                            break;
                        case StorageLocation.ExternalUsb:
                            // To USB, the full queue including clashing projects is copied after
                            // confirmation, and the copyAll choice from the second dialog applies
                            // to every project in it.
                            MessageBoxYesNo("Confirmation", "Some of the projects already exists on the destination drive.\nDo you want to continue?",
                                delegate
                                {
                                    //ask for overwriting
                                    MessageBoxYesNo("Confirmation", "Do you want to copy all files of the projects?\n(Press 'No' for copying new files only.)",
                                       delegate { TransferOneProject(StorageLocation.ExternalUsb, true); },
                                       delegate { TransferOneProject(StorageLocation.ExternalUsb, false); });
                                },
                                null);                        
                            break;
                    }

                }
                else
                {
                    // No clashes, so draining of the queue starts, copying new files only.
                    TransferOneProject(destinationLocation, false);
                }

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanTransferLogs()
        {
            // Enabling depends only on the USB drive being available; write access and space are
            // checked when the transfer runs.
            var usb = ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
            if (usb.Available) return true;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTransferLogs()
        {
            // Drive removal is blocked from the start. Each early return below sets it back, and
            // on success the callback pushed with the log panel restores it.
            Environment.CanRemoveExternalDrive = false;
            var usb = ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
            if (!usb.CanWrite)
            {
                MessageBoxOk("Cannot write to destination drive.", "The destination drive is write-protected!", MessageBoxImage.Warning);
                Environment.CanRemoveExternalDrive = true;
                return;
            }

            // Accumulates the byte sizes of all log files reported by ScanControl.
            var reqSpace = 0.0;
            var files = 0;

            foreach (var lfi in ScanControl.GetLogFileInfos())
            {
                reqSpace += lfi.FileSize;
                files++;
            }
            // The folder is created first so that its path root can be matched to a ready drive by
            // the first character, the drive letter; the first match is used.
            Directory.CreateDirectory(Environment.UsbLogFolder);
            var driveName = Path.GetPathRoot(Environment.UsbLogFolder);
            var drive = DriveInfo.GetDrives().Where(e => e.IsReady && e.Name[0] == driveName[0]).ToArray()[0];
            if (drive.TotalFreeSpace < reqSpace)
            {
                // Both sizes are shown in MB rounded to three decimals; for example 5,242,880
                // bytes is shown as 5 MB.
                MessageBoxOk("Warning", "Not enough space on destination drive!\nRequired = {0} MB\nFound = {1} MB", MessageBoxImage.Warning, null,
                    Math.Round(reqSpace / (1024 * 1024), 3), Math.Round(drive.TotalFreeSpace / (1024.0 * 1024), 3));
                Environment.CanRemoveExternalDrive = true;
                return;
            }
            // The log panel is pushed before its transfer starts, so it is on the stack while
            // OnTransferFiles runs.
            var model = new TransferLogVM(Context);
            PanelStack.Push(model, () => Environment.CanRemoveExternalDrive = true);
            model.OnTransferFiles();
        }

        #endregion

        #region Private

        /// <summary>
        /// The USB drive must be present in either direction, since every transfer reads from it or
        /// writes to it. The destination must also be writable, and the summed sizes of all queued
        /// projects, looked up afresh by Id, must fit in its free bytes. Each failure shows its own
        /// message and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckLocation(StorageLocation destinationLocation)
        {
            //can copy to destination?
            var destination = ScanStore.GetDiskInfo(destinationLocation);
            var usb = ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
            if (!usb.Available)
            {
                MessageBoxOk("USB drive missing!", "Please plug in a USB drive!", MessageBoxImage.Warning);
                return false;
            }
            if (!destination.CanWrite)
            {
                MessageBoxOk("Error", "Destination drive is write-protected.", MessageBoxImage.Warning);
                return false;
            }

            long free = 0;
            foreach (var projectInfo in _projectsToCopy)
            {
                free += ScanStore.GetProjectInfo(projectInfo.Id).Size;
            }
            // For example, queued projects of 300 and 500 bytes need at least 800 free bytes; an
            // exact match passes.
            if ((long)destination.BytesFree < free)
            {
                MessageBoxOk("Error", "Insufficient free memory on destination drive!", MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransferOneProject(StorageLocation destinationLocation, bool copyAll)
        {
            // Every call path shown reaches this with a non-empty queue: single transfers enqueue
            // one project, bulk paths are gated by Any checks, and the chained call below happens
            // only while items remain.
            var source = _projectsToCopy.Dequeue();
            Guid cloneId, cloneProjectId;
            ScanStore.CloneProject(source.Id, destinationLocation, copyAll, out cloneId, out cloneProjectId);
            // An empty clone Id means no clone was started. The top panel is popped, the rest of
            // the queue is abandoned, and drive removal is allowed again.
            if (cloneId == Guid.Empty)
            {
                PanelStack.Pop();
                Environment.CanRemoveExternalDrive = true;
                return;
            }
            Environment.CanRemoveExternalDrive = false;

            // The label is "Export Project" when the destination is internal memory and "Import
            // Project" otherwise.
            var direction = destinationLocation == StorageLocation.InternalMemory
                                       ? StringTable.Translate("Export Project")
                                       : StringTable.Translate("Import Project");
            var wmodel = new WaitForScanStoreVM(Context, direction, cloneId, cloneProjectId, source.Name);
            // While projects remain, the wait panel's callback calls this method again for the
            // next one with the same copyAll. The last panel's callback instead re-enables drive
            // removal and reloads the list, so moved projects show their new locations.
            if (this._projectsToCopy.Any())
            {
                PanelStack.Push(wmodel, () => TransferOneProject(destinationLocation, copyAll));
            }
            else
            {
                PanelStack.Push(wmodel, () =>
                {
                    Environment.CanRemoveExternalDrive = true;
                    RetrieveProjectList();
                });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetrieveProjectList()
        {
            // Sorted by name; because the private setter raises nothing, the notification for the
            // new collection is raised here.
            var list = ScanStore.GetProjects().OrderBy(e => e.Name).ToArray();
            this.ProjectList = new ObservableCollection<ProjectInfo>(list);
            OnPropertyChanged("ProjectList");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeepExistingProjects(IEnumerable<string> projectNames)
        {
            // Arrays are used directly and other sequences are materialized once, so the Contains
            // calls below do not re-enumerate them.
            var names=projectNames as string[] ?? projectNames.ToArray();
            var projectsToCopy = new Queue<ProjectInfo>();
            // A new queue is built rather than removing items in place, keeping the original order
            // of projects whose names are not listed; the comparison is by name only.
            foreach (var project in this._projectsToCopy)
            {                
                if (!names.Contains(project.Name))
                {
                    projectsToCopy.Enqueue(project);
                }
            }
            this._projectsToCopy = projectsToCopy;
        }

        #endregion
    }
}
