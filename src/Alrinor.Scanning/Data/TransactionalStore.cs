/*
 * Wraps a shared store implementation: each transaction it begins gets OnCommitted as its
 * callback, which raises DataChanged once per change passed in, in their order.
 */
using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Transactions on the shared <see cref="IScanStoreImpl"/>; raises <see cref="DataChanged"/> for each
    /// project a committed transaction changed.
    /// </summary>
    public class TransactionalStore : ITransactionalStore
    {
        private readonly IScanStoreImpl _impl;

        public event EventHandler<DataChangedEvent> DataChanged;

        public TransactionalStore(IScanStoreImpl scanStoreImpl)
        {
            _impl = scanStoreImpl;
        }

        public IScanStoreTransaction BeginTransaction()
        {
            return new ScanStoreTransaction(_impl, this.OnCommitted);
        }

        public IEnumerable<Guid> LoadProjectIds()
        {
            return _impl.LoadProjectIds();
        }

        private void OnCommitted(IEnumerable<DataChangedEvent> changes)
        {
            // Copying the delegate first keeps a concurrent unsubscribe from making it null
            // between the check and the calls; with no subscribers the changes go unreported.
            var handler = this.DataChanged;
            if (handler == null)
            {
                return;
            }
            foreach (DataChangedEvent change in changes)
            {
                handler(this, change);
            }
        }
    }
}
