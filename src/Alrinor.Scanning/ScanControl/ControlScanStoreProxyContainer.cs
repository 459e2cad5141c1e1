/*
 * Sends each IControlScanStore call to every proxy in Proxies, in list order, so one scan reaches
 * several stores. Queries that need a single answer, project info and URIs, ask only the first
 * proxy. An exception from any proxy stops the loop, and the later proxies are not called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl
{
    internal class ControlScanStoreProxyContainer : IControlScanStore
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ControlScanStoreProxyContainer()
        {
            Proxies = new List<IControlScanStore>();
        }

        public List<IControlScanStore> Proxies { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InsertOrUpdate(Setup setup, ActivityGroup activityGroup, bool createSetupThumbnail)
        {
            // Every proxy is called even after one returns false, and an empty list yields true.
            var result = true;
            foreach (var proxy in Proxies)
            {
                if (!proxy.InsertOrUpdate(setup, activityGroup, createSetupThumbnail))
                {
                    result = false;
                }
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSufficientDiskSpace(Guid projectId, Activity[] activities)
        {
            // All stops at the first proxy that reports too little space, and an empty list counts
            // as sufficient.
            return Proxies.All(p => p.HasSufficientDiskSpace(projectId, activities));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProjectInfo GetProjectInfo(Guid projectId)
        {
            // Only the first proxy is asked; an empty list returns null.
            var proxy = Proxies.FirstOrDefault();
            if (proxy != null)
            {
                return proxy.GetProjectInfo(projectId);
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PrepareTaskResult(Result result, params BinaryType[] binaryType)
        {
            string resultUri = null;
            foreach (var proxy in Proxies)
            {
                var uri = proxy.PrepareTaskResult(result, binaryType);
                // The first non-null URI wins. With results null, "a" and "b" the method returns
                // "a", yet all three proxies are still prepared.
                if (resultUri == null)
                {
                    resultUri = uri;
                }
            }
            return resultUri;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteBinaryData(BinaryData blob)
        {
            foreach (var proxy in Proxies)
            {
                // Each proxy reads the stream to its end, so rewinding before each one gives every
                // store the full line; this requires a seekable data stream.
                blob.Data.Position = 0;
                proxy.WriteBinaryData(blob);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinalizeResult(Result result)
        {
            foreach (var proxy in Proxies)
            {
                proxy.FinalizeResult(result);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetUri()
        {
            var proxy = Proxies.FirstOrDefault();
            if (proxy != null)
            {
                return proxy.GetUri();
            }
            return null;
        }
    }
}
