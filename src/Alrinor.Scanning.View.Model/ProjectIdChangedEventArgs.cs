/*
 * Event data carrying a project Guid, exposed as NewValue and fixed at construction.
 */
using System;

namespace Alrinor.Scanning.View.Model
{
    public class ProjectIdChangedEventArgs : EventArgs
    {
        public ProjectIdChangedEventArgs(Guid currentProjectId)
        {
            this.NewValue = currentProjectId;
        }

        public Guid NewValue { get; private set; }
    }
}
