/*
 * Hands out transactions, lists the stored project ids and offers DataChanged for notice of data
 * changes.
 */
using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.Data
{
    public interface ITransactionalStore
    {
        event EventHandler<DataChangedEvent> DataChanged;

        IScanStoreTransaction BeginTransaction();

        IEnumerable<Guid> LoadProjectIds();
    }
}
