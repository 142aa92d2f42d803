/*
 * Holds one string column, SyncScopeName, per row.
 */
namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class ScopeInfoView
    {
        public string SyncScopeName { get; set; }
    }
}
