/*
 * Contract that accepts a single string message and returns no result.
 */
using System;

namespace RALVIDOR.SyncService.Base.Interfaces
{
    public interface ISyncQueue
    {
        void AddMessage(String messageParam);
    }
}
