/*
 * Gives access to stored project data: a caller opens a transaction for reads and changes, lists
 * projects, and subscribes to notifications and data changes.
 */
using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.BackendAdapter
{
    public interface IStoreControl
    {
        ITransaction BeginTransaction();

        IEnumerable<string> GetAllProjects();

        void OnNotification(ref Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.Measurement.Notification> subscription, EventHandler<Alrinor.Scanning.Measurement.Notification> callback);

        void OnDataChanged(ref Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.Data.DataChangedEvent> subscription, EventHandler<Alrinor.Scanning.Data.DataChangedEvent> callback);
    }
}
