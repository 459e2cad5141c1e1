// Opens a session on the scanner's remote API and prints the id and name of every project.
// Usage: RemoteApiProjects.exe [host] (default localhost; the API listens on 19090).
using System;
using Thrift.Protocol;
using Thrift.Rpc;
using Thrift.Transport;

static class Program
{
    static void Main(string[] args)
    {
        // Opens a socket to the given host, or localhost, on port 19090; the using block closes it
        // after the handles below are released.
        using (var transport = new TSocket(args.Length > 0 ? args[0] : "localhost", 19090))
        {
            transport.Open();
            // One binary protocol over the single socket is shared by four clients; each
            // TMultiplexedProtocol tags its calls with the service name, so the server routes them
            // to the matching service.
            var protocol = new TBinaryProtocol(transport);
            var sessions = new SessionService.Client(new TMultiplexedProtocol(protocol, "SessionService"));
            var store = new StoreControlService.Client(new TMultiplexedProtocol(protocol, "StoreControlService"));
            var enumerators = new EnumeratorService.Client(new TMultiplexedProtocol(protocol, "EnumeratorService"));
            var transactions = new TransactionService.Client(new TMultiplexedProtocol(protocol, "TransactionService"));

            // The session id is passed to every later call; the store control, project enumerator
            // and transaction are server-side handles used under it.
            long session = sessions.Session_New();
            long storeControl = sessions.Session_RetrieveStoreControl(session);
            long projects = store.StoreControl_GetAllProjects(session, storeControl);
            long transaction = store.StoreControl_BeginTransaction(session, storeControl);
            // MoveNext must return true before Current is read; it returns false once the
            // enumerator has passed the last project id.
            while (enumerators.StringEnumerator_MoveNext(session, projects))
            {
                string id = enumerators.StringEnumerator_Current(session, projects);
                Console.WriteLine("{0}  {1}", id, transactions.Transaction_GetProjectName(session, transaction, id));
            }
            // The transaction and enumerator handles are released before the session that owns
            // them.
            transactions.Transaction_Release(session, transaction);
            enumerators.StringEnumerator_Release(session, projects);
            sessions.Session_Release(session);
        }
    }
}
