/*
 * Adapts a transactional scan store to IStoreControl. It wraps store transactions in Transaction
 * objects and lists project ids as strings. It also relays the store's DataChanged event, through
 * a handler attached in the constructor, to the callbacks connected with OnDataChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Path = System.IO.Path;

namespace Alrinor.Scanning.BackendAdapter
{
    public class StoreControl : IStoreControl
    {
        /// <summary>
        /// Holds the ids from the latest GetAllProjects call and stays null until the first call.
        /// </summary>
        List<Guid> _allProjectIds;
        readonly ITransactionalStore _store;

        PxxEvent<Notification> _notification = new PxxEvent<Notification>();
        PxxEvent<DataChangedEvent> _dataChanged = new PxxEvent<DataChangedEvent>();

        public StoreControl(ITransactionalStore store)
        {
            _store = store;
            _store.DataChanged += this.Store_DataChanged;
        }       
        
        public void OnNotification(ref Measurement.Subscription<Notification> subscription, EventHandler<Notification> callback)
        {           
            _notification.Connect(ref subscription, callback);
        }

        public void OnDataChanged(ref Measurement.Subscription<DataChangedEvent> subscription, EventHandler<DataChangedEvent> callback)
        {
            _dataChanged.Connect(ref subscription,callback);
        }

        public ITransaction BeginTransaction()
        {
            IScanStoreTransaction transAction = _store.BeginTransaction();
            return new Transaction(transAction);            
        }
       
        public IEnumerable<string> GetAllProjects()
        {
            // Reloads the ids from the store on every call, replacing the cached list; ToList
            // materializes them once, so enumerating the returned Select does not query the store
            // again.
            _allProjectIds = _store.LoadProjectIds().ToList();
            return _allProjectIds.Select(x => x.ToString());
        }
       
        void Store_DataChanged(object sender, DataChangedEvent e)
        {
            _dataChanged.Emit(e);
        }

    }
}
