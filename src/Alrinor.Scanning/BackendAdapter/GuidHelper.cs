/*
 * Parses a GUID string with Guid.Parse, which throws on null or malformed input.
 */
using System;

namespace Alrinor.Scanning.BackendAdapter
{
    class GuidHelper
    {
        static public Guid ParseGuid(string value)
        {
            return Guid.Parse(value);
        }
    }
}
