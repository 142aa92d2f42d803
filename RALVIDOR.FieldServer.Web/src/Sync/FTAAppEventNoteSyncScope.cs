/*
 * Sync scope type holding a single EventNote collection. It is the scope of
 * FTAAppEventNoteSyncService.
 */
using RALVIDOR.Common.Contract.Apps.FTA.Tables;
using SyncCommon;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Sync
{
  [SyncScope]
  public class FTAAppEventNoteSyncScope
  {
    ICollection<EventNote> eventNotes;
  }
}
