// Stand-in for the Sync Framework toolkit's SyncCommon attributes (SyncEntityTypeAttribute, SyncScopeAttribute).
// Only the members the project uses; they describe sync tables and scopes and do nothing on their own.
using System;

namespace SyncCommon
{
    /// <summary>Names the server table, the client table and the key fields of a synced entity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SyncEntityTypeAttribute : Attribute
    {
        public string TableGlobalName { get; set; }
        public string TableLocalName { get; set; }
        public string KeyFields { get; set; }
    }

    /// <summary>Marks a class whose collections list the entity sets of one sync scope.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SyncScopeAttribute : Attribute
    {
    }
}
