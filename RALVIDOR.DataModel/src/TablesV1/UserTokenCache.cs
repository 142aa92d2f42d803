/*
 * Stores cached token bytes per web user, keyed by webUserUniqueId, with the time of the last
 * write.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public class UserTokenCache
    {
        public int UserTokenCacheId { get; set; }
        public string webUserUniqueId { get; set; }
        public byte[] cacheBits { get; set; }
        public DateTime LastWrite { get; set; }
    }
}
